/// <summary>A game answer on its way to the root's sequence check: its sub-command and its body.</summary>
public class DebugRevertInfo
{
    public int cmd;
    public LotteryProto.SC_SUBS_SEND_BET betBody;
    public LotteryProto.SC_SUBS_ROOM_BACKLOBBY rBody;
}
