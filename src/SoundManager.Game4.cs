public partial class SoundManager
{
    /// <summary>Sounds of the Texas hold'em table (game 4) and of the game-14 chat page.</summary>
    public enum Game4Sounds
    {
        Texas_card_dealer,
        Texas_gold,
        Texas_player_sit,
        topDownHuaChang,
        BigTwo_Close,
    }
}
