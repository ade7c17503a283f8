using System;

namespace ClientProto
{
    /// <summary>What a table game's room-enter answer carries: the room's settings, its seated members and, for domino, its table.</summary>
    public partial class SC_CMD_ROOM_ENTER_body
    {
        public RoomInfo roomInfo;
        public RoomMember[] memberlist;
        public DominoProto.roomInfoRspBody dominoRoom;
    }

    [Serializable]
    public class RoomInfo
    {
        public string fixRoomPrivate;
    }

    /// <summary>A player seated in the room, with the coins he took to the table.</summary>
    [Serializable]
    public class RoomMember
    {
        public string id;
        public string name;
        public int chair;
        public long jetton;
    }

    /// <summary>A game message from the server: its payload is JSON in body.privatedata.</summary>
    [Serializable]
    public partial class SC_CMD_GAME_MESSAGE
    {
        public CS_CMD_GAME_MESSAGE_body body;
    }

    /// <summary>Sitting down at a chair of the room with coins taken to the table.</summary>
    [Serializable]
    public class CS_CMD_SITDOWN
    {
        public int cmd;
        public CS_CMD_SITDOWN_body body;
    }

    [Serializable]
    public class CS_CMD_SITDOWN_body
    {
        public string gameid;
        public string roomid;
        public int chair;
        public long takeCoin;
    }

    /// <summary>A player sat down (the player himself, or another the server tells of).</summary>
    [Serializable]
    public class SC_CMD_SITDOWN
    {
        public SC_CMD_SITDOWN_body body;
    }

    [Serializable]
    public class SC_CMD_SITDOWN_body
    {
        public bool result;
        public string errmsg;
        public RoomMember member;
    }
}
