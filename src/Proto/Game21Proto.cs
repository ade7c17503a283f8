using System;

/// <summary>Game 21's (BirdsParty) JSON messages: the room's table and the game messages' bodies.</summary>
namespace Game21Proto
{
    /// <summary>The table of a game-21 room, in the room-enter answer.</summary>
    [Serializable]
    public class RoomInfo
    {
        public int[] bets;
        public long chipsRate;
        public int level;
        public int maxLevel;
    }

    /// <summary>The bet the player picked (privatedata of the bet message).</summary>
    [Serializable]
    public class CS_BET
    {
        public int bet;
    }

    [Serializable]
    public class SC_SPIN_RESULT
    {
        public SC_SPIN_RESULT_body body;
    }

    /// <summary>A spin's result: the win in chips, the balance in coins, and the free game's state.</summary>
    [Serializable]
    public class SC_SPIN_RESULT_body
    {
        public int logicSeq;
        public long periodeId;
        public long win;
        public long coin;
        public int freeTrigger;
        public int freeCur;
        public int freeTotal;
        public long freeWin;
    }

    [Serializable]
    public class SC_LEVEL
    {
        public SC_LEVEL_body body;
    }

    /// <summary>The level reached; state is a Game21ViewState (2: the free game).</summary>
    [Serializable]
    public class SC_LEVEL_body
    {
        public int logicSeq;
        public int state;
        public int level;
        public int maxLevel;
    }
}
