using ClientProto;
using UnityEngine;

/// <summary>The lobby's state: the room the player entered.</summary>
public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    private SC_CMD_ROOM_ENTER_body mRoomEnter;

    public void Init()
    {
        mRoomEnter = null;
        GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_ROOM_ENTER, OnRoomEnter);
        GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_CHANGE_PROFILE, OnChangeProfile);
        GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_CHANGE_PASSWORD, OnChangePassword);
        GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_RECONNECT_LOGIN, OnReconnectLogin);
        GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_BROADCAST, OnBroadcast);
        GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_CHAT, OnChatMessage);
    }

    /// <summary>The body of the last room-enter answer, or null outside a room.</summary>
    public SC_CMD_ROOM_ENTER_body GetRoomEnter()
    {
        return mRoomEnter;
    }

    public void SetRoomEnter(SC_CMD_ROOM_ENTER_body body)
    {
        mRoomEnter = body;
    }

    /// <summary>Asks to enter a room of a game; takeCoin -1 takes what the room asks for.</summary>
    public void EnterRoomRequest(string gameId, string roomId, long takeCoin)
    {
        PageManager.OpenPage(PageManager.WaitTipsPagePath, false);
        CS_CMD_ROOM_ENTER request = new CS_CMD_ROOM_ENTER();
        request.cmd = (int)CommandId.CMD_ROOM_ENTER;
        request.body = new CS_CMD_ROOM_ENTER_body();
        request.body.gameid = gameId;
        request.body.roomid = roomId;
        request.body.takeCoin = takeCoin;
        GameSocketManager.Send(JsonUtility.ToJson(request), false);
    }

    /// <summary>The game of the room the player is in, or empty outside a room.</summary>
    public string GetCurrentGameId()
    {
        return mRoomEnter != null ? mRoomEnter.gameid : string.Empty;
    }

    /// <summary>Asks for the rooms of a game (roomType -10: every type); the answer goes to the handler.</summary>
    public void RequestRoomList(string gameId, int roomType, GameSocketManager.JsonTextStringMsg handler)
    {
        GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_ROOM_LIST, handler);
        CS_CMD_ROOM_LIST request = new CS_CMD_ROOM_LIST();
        request.cmd = (int)CommandId.CMD_ROOM_LIST;
        request.body = new CS_CMD_ROOM_LIST_body();
        request.body.gameid = gameId;
        request.body.roomType = roomType;
        GameSocketManager.Send(JsonUtility.ToJson(request), false);
    }

    /// <summary>Asks to rename the account, keeping its avatar.</summary>
    public void RequestChangeProfile(string name)
    {
        SendProfile(name, LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().icon);
    }

    /// <summary>Asks to change the account's avatar, keeping its name.</summary>
    public void RequestChangeProfileIndex(string icon)
    {
        SendProfile(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().name, icon);
    }

    private void SendProfile(string name, string icon)
    {
        CS_CMD_CHANGE_PROFILE request = new CS_CMD_CHANGE_PROFILE();
        request.cmd = (int)CommandId.CMD_CHANGE_PROFILE;
        request.body = new CS_CMD_CHANGE_PROFILE_body();
        request.body.name = name;
        request.body.icon = icon;
        GameSocketManager.Send(JsonUtility.ToJson(request), false);
    }

    public void RequestChangePassword(string oldPassword, string newPassword)
    {
        CS_CMD_CHANGE_PASSWORD request = new CS_CMD_CHANGE_PASSWORD();
        request.cmd = (int)CommandId.CMD_CHANGE_PASSWORD;
        request.body = new CS_CMD_CHANGE_PASSWORD_body();
        request.body.oldPassword = oldPassword;
        request.body.newPassword = newPassword;
        GameSocketManager.Send(JsonUtility.ToJson(request), false);
    }

    /// <summary>The account takes the name and avatar the server kept, and the pages that show them are told.</summary>
    private void OnChangeProfile(JsonTextMessage message)
    {
        SC_CMD_CHANGE_PROFILE_body body = message.Parse<SC_CMD_CHANGE_PROFILE>().body;
        if (!body.result)
        {
            GameManager.ShowInfoBox(body.errmsg, GameManager.ENMESSAGETYPE.enType_Box, string.Empty);
            return;
        }
        AccountBaseInfo account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        account.name = body.name;
        account.icon = body.icon;
        GlobalEventNotify.GetInstance().Notify((int)GlobalEvent.OnProfileChange, null);
        GlobalEventNotify.GetInstance().Notify((int)GlobalEvent.SC_LOGINSUCC, null);
    }

    private void OnChangePassword(JsonTextMessage message)
    {
        SC_CMD_CHANGE_PASSWORD_body body = message.Parse<SC_CMD_CHANGE_PASSWORD>().body;
        GameManager.ShowInfoBox(body.result ? ((int)KEY.KEY_PROFILE_PASSWORD_CHANGED).ToString() : body.errmsg, GameManager.ENMESSAGETYPE.enType_Box, string.Empty);
    }

    /// <summary>A reconnect login the server took keeps the player where he is; otherwise the wait for it ends at login.</summary>
    private void OnReconnectLogin(JsonTextMessage message)
    {
        if (message.Parse<SC_CMD_RECONNECT_LOGIN>().body.result)
        {
            GameSocketManager.ClearNeedReConnect();
            GlobalEventNotify.GetInstance().Notify((int)GlobalEvent.DownLinkReconnect, null);
        }
    }

    /// <summary>An entered room is kept (its game's root is told of its new status) and its game's scene loaded; a refusal shows the server's error.</summary>
    private void OnRoomEnter(JsonTextMessage message)
    {
        PageManager.ClosePage(PageManager.WaitTipsPagePath);
        SC_CMD_ROOM_ENTER response = message.Parse<SC_CMD_ROOM_ENTER>();
        if (response.body.result)
        {
            SetRoomEnter(response.body);
            GlobalEventNotify.GetInstance().Notify((int)GlobalEvent.RoomStatus, null);
            ClientStateMachine.ChangeState("CStateGame");
        }
        else
        {
            GameManager.ShowInfoBox(response.body.errmsg, GameManager.ENMESSAGETYPE.enType_Box, string.Empty);
        }
    }
}
