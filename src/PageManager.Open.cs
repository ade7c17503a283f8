using UnityEngine;

public partial class PageManager
{
    /// <summary>The login page the login scene opens.</summary>
    public static string NAME_UI_LOGIN = "Prefabs/UI/LoginPage";

    /// <summary>
    /// Opens the page of a prefab path; with multiple false an open page of that prefab is
    /// returned instead of a second copy.
    /// </summary>
    public static GameObject OpenPage(string path, bool multiple)
    {
        if (!multiple)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            for (int i = 0; i < PageManager.openedPages.Count; i++)
            {
                if (PageManager.openedPages[i] != null && PageManager.openedPages[i].name.Equals(name))
                {
                    return PageManager.openedPages[i];
                }
            }
        }
        return PageManager.InstantiatePage(Resources.Load<GameObject>(path));
    }

    /// <summary>Opens a page of a game's page table; the game's type names the page in the log.</summary>
    public static GameObject OpenGamePageByPath(string path, string gameType)
    {
        Debug.Log("Open " + gameType + " page : " + path);
        return PageManager.OpenPage(path, false);
    }
}
