using UnityEngine;

/// <summary>The revert of a game whose packets came out of sequence: its room is entered again, and the answer brings its state back.</summary>
public static partial class GameSocketManager
{
    static float revertGameTime = -1f;

    /// <summary>Arms the revert for the given time (realtimeSinceStartup).</summary>
    public static void createRevertGameTimer(float time)
    {
        revertGameTime = time;
    }

    /// <summary>Once the armed time has come, asks to enter the current room again; runs every frame.</summary>
    public static void dealRevertGameTimer()
    {
        if (revertGameTime < 0f || Time.realtimeSinceStartup < revertGameTime)
        {
            return;
        }
        revertGameTime = -1f;
        ClientProto.SC_CMD_ROOM_ENTER_body room = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnter();
        if (room != null)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().EnterRoomRequest(room.gameid, room.roomid, -1L);
        }
    }
}
