using UnityEngine;

/// <summary>Flags kept across starts in PlayerPrefs.</summary>
public static class LocalSave
{
    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
