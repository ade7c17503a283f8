/// <summary>Game types and the PlayerPrefs keys the client keeps.</summary>
public static class GameConst
{
    /// <summary>Game types by game id; the lottery, and games with a new layout, have ids of their own.</summary>
    internal enum GameType
    {
        Texas = 4,
        Domino = 5,
        PellaFen = 6,
        Roulette = 7,
        Big2 = 14,
        FiveDragon = 17,
        BirdsParty = 21,
        Lottery = 40,
        FiveDragonNew = 1017,
    }

    /// <summary>Effects muted (1) or not (0).</summary>
    public const string KEY_SOUND_EFFECT_MUTE = "SoundEffectMute";
    /// <summary>Music muted (1) or not (0).</summary>
    public const string KEY_SOUND_MUSIC_MUTE = "SoundMusicMute";
    /// <summary>The account last registered or logged in with.</summary>
    public const string KEY_LOGIN_USER_NAME = "LoginUserName";
    public const string KEY_LOGIN_PASSWORD = "LoginPassword";
    /// <summary>Whether sound was left on (1) or off (0).</summary>
    public const string PlayerPrefsKey_SoundEnable = "SoundEnable";
    /// <summary>The language chosen on the login page.</summary>
    public const string KEY_LAG = "Language";
    /// <summary>Whether the game runs at the fixed speed (1) or the normal one (0).</summary>
    public const string GAME_FIX_SPEED_KEY = "GameFixSpeed";
    /// <summary>The logo address of the login answer.</summary>
    public const string KEY_LOGO_URL = "LogoUrl";
    /// <summary>Whether the account plays with chips (COIN_MODE_CHIPS) or coins (COIN_MODE_COINS).</summary>
    public const string KEY_COIN_MODE = "CoinMode";
    public const int COIN_MODE_CHIPS = 1;
    public const int COIN_MODE_COINS = 0;

    /// <summary>The name of a game by its id, or the id when the game is unknown.</summary>
    public static string GetGameName(string gameId)
    {
        int id;
        if (int.TryParse(gameId, out id) && System.Enum.IsDefined(typeof(GameType), id))
        {
            return ((GameType)id).ToString();
        }
        return gameId;
    }
}
