public partial class SoundManager
{
    /// <summary>Sounds of the roulette table (game 7).</summary>
    public enum bt
    {
        ROULETTE_CLICK2,
        ROULETTE_CHIPS,
    }
}
