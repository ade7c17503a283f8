/// <summary>Why the player came back to the lobby from a game, as the game's root gives it.</summary>
public partial class LobbyManager
{
    private string mBackReason = string.Empty;

    public void SetBackReason(string reason)
    {
        mBackReason = reason;
    }

    public string GetBackReason()
    {
        return mBackReason;
    }
}
