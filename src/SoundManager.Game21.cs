public partial class SoundManager
{
    /// <summary>The sounds of game 21 (BirdsParty).</summary>
    public enum LMString
    {
        BIRDSPARTY_BUTTON_CLICL,
    }
}
