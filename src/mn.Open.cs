using UnityEngine;

public partial class mn
{
    /// <summary>The login page the login scene opens.</summary>
    public static string NAME_UI_LOGIN = "Prefabs/UI/LoginPage";

    /// <summary>
    /// Opens the page of a prefab path; with multiple false an open page of that prefab is
    /// returned instead of a second copy.
    /// </summary>
    public static GameObject bax(string path, bool multiple)
    {
        if (!multiple)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            for (int i = 0; i < mn.openedPages.Count; i++)
            {
                if (mn.openedPages[i] != null && mn.openedPages[i].name.Equals(name))
                {
                    return mn.openedPages[i];
                }
            }
        }
        return mn.bay(Resources.Load<GameObject>(path));
    }

    /// <summary>Opens a page of a game's page table; the game's type names the page in the log.</summary>
    public static GameObject baw(string path, string gameType)
    {
        Debug.Log("Open " + gameType + " page : " + path);
        return mn.bax(path, false);
    }
}
