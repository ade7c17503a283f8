public partial class GameManager
{
    /// <summary>Games of other builds: their pages are not opened and their sounds not played.</summary>
    internal string[] strListOtherGame
    {
        get { return m_strListOtherGame; }
    }
}
