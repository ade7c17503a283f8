using UnityEngine;

/// <summary>
/// One instance of a script for the whole client: the one in the scene, or one made on first use
/// and kept across scene loads.
/// </summary>
public class LMMonoSingleton<T> : MonoBehaviour where T : LMMonoSingleton<T>
{
    private static T instance;

    public static T GetInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<T>();
            if (instance == null)
            {
                GameObject obj = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<T>();
            }
        }
        return instance;
    }

    public static T GetInstanceWithoutCreate()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<T>();
        }
        return instance;
    }
}
