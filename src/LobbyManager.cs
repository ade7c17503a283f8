using ClientProto;
using UnityEngine;

/// <summary>The lobby's state: the room the player entered.</summary>
public class LobbyManager : LMMonoSingleton<LobbyManager>
{
    private SC_CMD_ROOM_ENTER_body mRoomEnter;

    public void Init()
    {
        mRoomEnter = null;
        GameSocketManager.AddListenerJsonTextMessageHandle(matchid.CMD_ROOM_ENTER, OnRoomEnter);
    }

    /// <summary>The body of the last room-enter answer, or null outside a room.</summary>
    public SC_CMD_ROOM_ENTER_body bjy()
    {
        return mRoomEnter;
    }

    public void bjz(SC_CMD_ROOM_ENTER_body body)
    {
        mRoomEnter = body;
    }

    /// <summary>Asks to enter a room of a game; takeCoin -1 takes what the room asks for.</summary>
    public void EnterRoomRequest(string gameId, string roomId, long takeCoin)
    {
        mn.bax(mn.sn, false);
        CS_CMD_ROOM_ENTER request = new CS_CMD_ROOM_ENTER();
        request.cmd = (int)matchid.CMD_ROOM_ENTER;
        request.body = new CS_CMD_ROOM_ENTER_body();
        request.body.gameid = gameId;
        request.body.roomid = roomId;
        request.body.takeCoin = takeCoin;
        GameSocketManager.Send(JsonUtility.ToJson(request), false);
    }

    /// <summary>An entered room is kept and its game's scene loaded; a refusal shows the server's error.</summary>
    private void OnRoomEnter(JsonTextMessage message)
    {
        mn.bas(mn.sn);
        SC_CMD_ROOM_ENTER response = message.Parse<SC_CMD_ROOM_ENTER>();
        if (response.body.result)
        {
            bjz(response.body);
            ClientStateMachine.ChangeState("CStateGame");
        }
        else
        {
            GameManager.ShowInfoBox(response.body.errmsg, GameManager.ENMESSAGETYPE.enType_Box, string.Empty);
        }
    }
}
