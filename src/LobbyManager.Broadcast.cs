using System.Collections.Generic;
using ClientProto;

public partial class LobbyManager
{
    private readonly Queue<string> mBroadcasts = new Queue<string>();
    private int mGame30LotteryNum;

    /// <summary>Broadcasts waiting for the marquee, each led by the game id it is for ("0": every game).</summary>
    public Queue<string> GetBroadCasterQueue()
    {
        return mBroadcasts;
    }

    public int GetGame30LotteryNum()
    {
        return mGame30LotteryNum;
    }

    public void SetGame30LotteryNum(int num)
    {
        mGame30LotteryNum = num;
    }

    private void OnBroadcast(JsonTextMessage message)
    {
        mBroadcasts.Enqueue(message.Parse<SC_CMD_BROADCAST>().body.content);
    }
}
