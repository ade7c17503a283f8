/// <summary>Where the client config comes from, and the scene names the states load.</summary>
public static class GameSetting
{
    /// <summary>true downloads the config from mLoadJsonConfigForServerUrl; false reads the local TextAsset.</summary>
    public static bool mLoadJsonConfigForServer = false;
    public static string mLoadJsonConfigForServerUrl = "http://127.0.0.1:8600/JsonConfig.json";
    /// <summary>Resources path of the local client config.</summary>
    public static string mLoadLocalConfigData = "Config/JsonConfig";
    /// <summary>The lottery's live streams, source 1 and 2: on this machine.</summary>
    public static string[] mLotteryLiveUrls = { "http://127.0.0.1:8600/live/1.m3u8", "http://127.0.0.1:8600/live/2.m3u8" };
    public const string SCENE_LOGIN = "Login";
    public const string SCENE_LOBBY = "Lobby";
}
