/// <summary>Where the client config comes from, and the scene names the states load.</summary>
public static class GameSetting
{
    /// <summary>true downloads the config from mLoadJsonConfigForServerUrl; false reads the local TextAsset.</summary>
    public static bool mLoadJsonConfigForServer = false;
    public static string mLoadJsonConfigForServerUrl = "http://127.0.0.1:8600/JsonConfig.json";
    /// <summary>Resources path of the local client config.</summary>
    public static string mLoadLocalConfigData = "Config/JsonConfig";
    public const string SCENE_LOGIN = "Login";
    public const string SCENE_LOBBY = "Lobby";
}
