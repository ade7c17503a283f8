/// <summary>The games of the normal builds: bej their app ids, bgl the live build's, bgi the game ids of each.</summary>
internal static class nc
{
    internal static readonly string[] bej = LoginManager.NORMAL_APP_ID;
    internal static readonly string[] bgl = { LoginManager.NORMAL_APP_LIVE_ID };
    internal static readonly string[][] bgi = { new string[] { "4", "5", "6", "7", "14", "17", "21", "40" } };
}

/// <summary>The games of the skin builds: bej and bgo their app ids, bgi the game ids of each; the first list is also every unknown build's.</summary>
internal static class nd
{
    internal static readonly string[] bej = { };
    internal static readonly string[] bgo = { };
    internal static readonly string[][] bgi = { new string[] { "4", "5", "6", "7", "14", "17", "21", "40" } };
}
