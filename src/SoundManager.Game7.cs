public partial class SoundManager
{
    /// <summary>Sounds of the roulette table (game 7).</summary>
    public enum Game7Sounds
    {
        ROULETTE_CLICK2,
        ROULETTE_CHIPS,
    }
}
