public partial class SoundManager
{
    /// <summary>Sounds of the domino table (game 5); the root registers them.</summary>
    public enum PointSoundRes
    {
        DOMINO_CLICK,
        DOMINO_TIME_OUT,
        DOMINO_PEEP_CARD,
        DOMINO_CLOSE,
    }
}
