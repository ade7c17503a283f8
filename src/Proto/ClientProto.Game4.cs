using System;

/// <summary>The lobby's messages as the Texas hold'em table (game "4") reads them.</summary>
namespace ClientProto
{
    /// <summary>A player in a room, seated at chair (-1: watching) with jetton on the table.</summary>
    [Serializable]
    public class RoomMember
    {
        public string id;
        public string name;
        public string icon;
        public string ip;
        public int chair = -1;
        public bool bReady;
        public long jetton;
    }

    /// <summary>A room's own settings; fixRoomPrivate is the game's JSON (FixRoomTexasInfo for game 4).</summary>
    [Serializable]
    public class RoomInfo
    {
        public string fixRoomPrivate;
    }

    /// <summary>A Texas table: buy-in range, blinds, seats and the jackpot side bet's three prices.</summary>
    [Serializable]
    public class FixRoomTexasInfo
    {
        public long minGold;
        public long maxGold;
        public int smallBlind;
        public int bigBlind;
        public int maxPlayer;
        public int roomType;
        public int[] jackpotPrices = new int[0];
    }

    public partial class SC_CMD_ROOM_ENTER_body
    {
        public RoomInfo roomInfo;
        public RoomMember[] memberlist = new RoomMember[0];
        public long jackpot;
        public TexaspokerProto.SC_SUBS_GAME_STATUS gameStatus;
    }

    /// <summary>A game message the server sends: its payload is JSON in body.privatedata.</summary>
    [Serializable]
    public partial class SC_CMD_GAME_MESSAGE
    {
        public int cmd;
        public string gameid;
        public int subcmd;
        public CS_CMD_GAME_MESSAGE_body body;
    }

    /// <summary>Takes a seat with coins from the account (cmd 12).</summary>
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

    /// <summary>A seat taken (the answer, or another player's, pushed); result false: the sit-down failed.</summary>
    [Serializable]
    public class SC_CMD_SITDOWN
    {
        public int cmd;
        public SC_CMD_SITDOWN_body body;
    }

    [Serializable]
    public class SC_CMD_SITDOWN_body
    {
        public bool result;
        public string errmsg;
        public int logicSeq;
        public RoomMember member;
    }

    /// <summary>The jackpot's new amount (cmd 14).</summary>
    [Serializable]
    public class SC_CMD_JACKPOT_PUSH
    {
        public int cmd;
        public SC_CMD_JACKPOT_PUSH_body body;
    }

    [Serializable]
    public class SC_CMD_JACKPOT_PUSH_body
    {
        public long coin;
    }

    /// <summary>Asks for the hands the account played in a game (cmd 49).</summary>
    [Serializable]
    public class CS_CMD_QUERY_GAMEHISTORY
    {
        public int cmd;
        public string gameid;
    }

    [Serializable]
    public class SC_CMD_QUERY_GAMEHISTORY
    {
        public int cmd;
        public TexaspokerProto.HistoryInfo body;
    }
}
