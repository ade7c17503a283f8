namespace Game21
{
    /// <summary>The game's log lines, tagged with the step of a change (1 before, 2 after).</summary>
    internal static class LogFormat
    {
        internal static string Tag(int a_Step, string a_Text)
        {
            return "[Game21 " + a_Step + "] " + a_Text;
        }
    }
}
