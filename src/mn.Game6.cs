public partial class mn
{
    /// <summary>Closes the page of a prefab path when it is open, else opens it.</summary>
    public static void OpenOrCloseOpenPanel(string path)
    {
        if (mn.bat(path.Substring(path.LastIndexOf('/') + 1)))
        {
            mn.bas(path);
        }
        else
        {
            mn.bax(path, false);
        }
    }
}
