public partial class PageManager
{
    /// <summary>Closes the page of a prefab path when it is open, else opens it.</summary>
    public static void OpenOrCloseOpenPanel(string path)
    {
        if (PageManager.IsPageOpen(path.Substring(path.LastIndexOf('/') + 1)))
        {
            PageManager.ClosePage(path);
        }
        else
        {
            PageManager.OpenPage(path, false);
        }
    }
}
