/// <summary>The games of the normal builds: AppIds their app ids, LiveAppIds the live build's, GameLists the game ids of each.</summary>
internal static class NormalBuildGames
{
    internal static readonly string[] AppIds = LoginManager.NORMAL_APP_ID;
    internal static readonly string[] LiveAppIds = { LoginManager.NORMAL_APP_LIVE_ID };
    internal static readonly string[][] GameLists = { new string[] { "4", "5", "6", "7", "14", "17", "21", "40" } };
}

/// <summary>The games of the skin builds: AppIds and OtherAppIds their app ids, GameLists the game ids of each; the first list is also every unknown build's.</summary>
internal static class SkinBuildGames
{
    internal static readonly string[] AppIds = { };
    internal static readonly string[] OtherAppIds = { };
    internal static readonly string[][] GameLists = { new string[] { "4", "5", "6", "7", "14", "17", "21", "40" } };
}
