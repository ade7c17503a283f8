using System;

/// <summary>The roulette table's (game 7) messages: the game message's privatedata and body.</summary>
namespace Game7Proto
{
    /// <summary>
    /// Sub-commands: the client's requests (an answer comes back with the same one) and the
    /// table's pushes.
    /// </summary>
    public enum SubCmd
    {
        Bet = 1,
        Leave = 2,
        History = 3,
        Statistics = 4,
        StartBet = 101,
        StopBet = 102,
        Result = 103,
    }

    /// <summary>Confirmed bets: the chips on each cell (cell index as the table counts it).</summary>
    [Serializable]
    public class CS_BET
    {
        public int[] cells;
        public long[] chips;
    }

    [Serializable]
    public class SC_GAME7
    {
        public int subcmd;
        public SC_GAME7_body body;
    }

    /// <summary>
    /// Every answer and push: logicSeq (pushes); result, errmsg (Bet, Leave); cells, chips, coin
    /// (Bet: what the table took); number, win, coin (Result); numbers (History); hot, cold
    /// (Statistics).
    /// </summary>
    [Serializable]
    public class SC_GAME7_body
    {
        public int logicSeq;
        public bool result;
        public string errmsg;
        public int[] cells;
        public long[] chips;
        public long coin;
        public int number;
        public long win;
        public int[] numbers;
        public int[] hot;
        public int[] cold;
    }
}
