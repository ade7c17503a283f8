public partial class SoundManager
{
    /// <summary>Sounds of the Five Dragon slot and its room list.</summary>
    public enum Game17Sound
    {
        FIVEDRAGON_CLICK,
        FIVEDRAGON_CLICK_SPIN,
        SevenPoker_CLICK,
    }
}
