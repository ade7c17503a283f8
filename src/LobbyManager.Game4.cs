using ClientProto;

public partial class LobbyManager
{
    /// <summary>The local player's chair in the room entered, or -1 while watching or outside a room.</summary>
    public int GetMyChair()
    {
        if (mRoomEnter == null || mRoomEnter.memberlist == null)
        {
            return -1;
        }
        string id = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id;
        foreach (RoomMember member in mRoomEnter.memberlist)
        {
            if (member.id == id)
            {
                return member.chair;
            }
        }
        return -1;
    }
}
