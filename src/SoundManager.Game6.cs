public partial class SoundManager
{
    /// <summary>Sounds of the game-6 table; each plays the clip of its own name.</summary>
    public enum Game6Sounds
    {
        SevenPoker_CLICK,
        SevenPoker_CLOSE,
        SevenPoker_CHIPS_REDEEM,
        SevenPoker_GAME_BET,
        SevenPoker_GAME_FOLD,
    }
}
