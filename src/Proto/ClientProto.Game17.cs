using System;

/// <summary>The messages of the Five Dragon slot (game 17).</summary>
namespace ClientProto
{
    /// <summary>A slot game's machine as the slot page shows it: its game, players, and the game's own data (JSON).</summary>
    [Serializable]
    public class SoltUnitInfo
    {
        public string gameId;
        public int playerCnt;
        public string privateData;
    }

    /// <summary>The privateData of a Five Dragon machine: its jackpots.</summary>
    [Serializable]
    public class Dragon5SoltInfo
    {
        public long grandJackpot;
        public long majorJackPot;
    }

    /// <summary>A game 17 message from the server: the machines (SLOT_INFO) or a round's result.</summary>
    [Serializable]
    public class SC_GAME17_MESSAGE
    {
        public SC_GAME17_MESSAGE_body body;
    }

    [Serializable]
    public class SC_GAME17_MESSAGE_body
    {
        public SoltUnitInfo[] units;
        public int logicSeq;
        public long win;
        public long coin;
        public int freeCount;
    }

    /// <summary>A Five Dragon room's bets (in tenths) and whether a win may be gambled.</summary>
    public partial class SC_CMD_ROOM_ENTER_body
    {
        public int[] dragonBets;
        public bool dragonRatioGame;
    }
}
