public sealed partial class LoginManager
{
    private long mPackageBringInMoney;

    /// <summary>The coins the player has brought to the table (its stack), as the table's status tells them.</summary>
    public void SetPackageBringInMoney(long money)
    {
        mPackageBringInMoney = money;
    }
}
