using System;
using System.Collections.Generic;

/// <summary>The Texas hold'em table's messages (game "4"), the JSON each game message carries in privatedata.</summary>
namespace TexaspokerProto
{
    /// <summary>A seat's action in a betting round, as betType numbers it (0: none yet).</summary>
    public enum BetState
    {
        enTPBetState_NONE,
        enTPBetState_FOLD,
        enTPBetState_CALL,
        enTPBetState_CHECK,
        enTPBetState_BET,
        enTPBetState_RAISE,
        enTPBetState_ALLIN,
        enTPBetState_SMALLBLIND,
        enTPBetState_BIGBLIND,
    }

    /// <summary>One seat in a status snapshot or at the start of a hand.</summary>
    [Serializable]
    public class ChairStatus
    {
        public int charId;
        public long iTurnJetton;
        public int betType;
        public bool isPlaying;
        public long totalJetton;
        public int[] holeCards = new int[0];
        public int lastTurnBuyJackpot;
        public int thisTurnBuyJackpot;
        public long allPacketJetton;
    }

    /// <summary>Sub-command 13: the whole table, on entry and on reconnect.</summary>
    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public int logicSeq;
        public int gameStatus;
        public int gamePlayingStatus;
        public long gameUniqueId;
        public int button;
        public long[] potList = new long[0];
        public int[] publicCardList = new int[0];
        public ChairStatus[] chairStatusList = new ChairStatus[0];
        public int leftSendCardTime;
        public int leftCheckCardTime;
        public SC_SUBS_NOTICE_BET noticeBet;
        public int curOpChair = -1;
        public int curOpRemainSec;
        public int curOpAllSce;
        public long myAllPackageMoney = -1;
    }

    /// <summary>Sub-command 7: a hand starts; the seats in it with their blinds and stacks.</summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public long gameUniqueId;
        public int button;
        public ChairStatus[] chairStatusList = new ChairStatus[0];
    }

    /// <summary>Sub-command 11: the local player's hole cards.</summary>
    [Serializable]
    public class SC_SUBS_SEND_HAND_CARD
    {
        public int logicSeq;
        public int[] cardList = new int[0];
    }

    /// <summary>Sub-command 1: cards added to the board.</summary>
    [Serializable]
    public class SC_SUBS_SEND_PUBLIC_CARD
    {
        public int logicSeq;
        public int[] cardList = new int[0];
    }

    /// <summary>Sub-command 3: a seat's turn to act, with its timer and the amount to call.</summary>
    [Serializable]
    public class SC_SUBS_NOTICE_BET
    {
        public int logicSeq;
        public int chair;
        public int remainSec;
        public int allSec;
        public long callJetton;
        public long minRaise;
    }

    /// <summary>Sub-command 2 (client to server): the local player's action.</summary>
    [Serializable]
    public class CS_SUBS_BET
    {
        public int betType;
        public long jetton;
    }

    /// <summary>Sub-command 2: a seat acted; jetton is what it put in, totalJetton its stack after.</summary>
    [Serializable]
    public class SC_SUBS_BET_RESULT
    {
        public int logicSeq;
        public int chair;
        public int betType;
        public long jetton;
        public long totalJetton;
    }

    /// <summary>Sub-command 4: a betting round ends.</summary>
    [Serializable]
    public class SC_SUBS_TURN_END
    {
        public int logicSeq;
    }

    /// <summary>Sub-command 12: the pots after a round.</summary>
    [Serializable]
    public class SC_SUBS_UPDATE_POTLIST
    {
        public int logicSeq;
        public long[] potList = new long[0];
    }

    /// <summary>A player's hand at the showdown and the stack it ends with.</summary>
    [Serializable]
    public class CmpPlayer
    {
        public string playerid;
        public int[] handCards = new int[0];
        public long totalJetton;
        public long winJetton;
    }

    /// <summary>One pot and the players it goes to.</summary>
    [Serializable]
    public class PotCmpRes
    {
        public long potJetton;
        public string[] winners = new string[0];
    }

    /// <summary>The jackpot a player won with the hand.</summary>
    [Serializable]
    public class JackpotRes
    {
        public string playerid;
        public long winJetton;
    }

    /// <summary>Sub-command 5: the showdown.</summary>
    [Serializable]
    public class SC_SUBS_GAME_RESULT
    {
        public int logicSeq;
        public CmpPlayer[] players = new CmpPlayer[0];
        public PotCmpRes[] potList = new PotCmpRes[0];
        public JackpotRes jackpotRes;
    }

    /// <summary>Sub-command 14: a seat is left (client to server: the local player stands up).</summary>
    [Serializable]
    public class SC_SUBS_PLAYER_STANDUP
    {
        public int logicSeq;
        public int chair;
        public string playerid;
        public long turnJetton;
    }

    /// <summary>Sub-command 15: while others act, what the local player may choose in advance.</summary>
    [Serializable]
    public class SC_SUBS_PRE_SELECTION
    {
        public int logicSeq;
        public long callJetton;
    }

    /// <summary>Sub-command 16 (client to server): coins added to the local stack.</summary>
    [Serializable]
    public class CS_SUBS_ADD_CHIPS
    {
        public long jetton;
    }

    /// <summary>Sub-command 16: a seat added coins to its stack.</summary>
    [Serializable]
    public class SC_SUBS_ADD_CHIPS
    {
        public int logicSeq;
        public int chair;
        public long addJetton;
        public long totalJetton;
    }

    [Serializable]
    public class CS_SUBS_BUY_JACKPOT
    {
        public int jackpotVal;
    }

    /// <summary>Sub-command 6: the answer to a jackpot side bet; jackpotVal is the tier bought (0: none).</summary>
    [Serializable]
    public class SC_SUBS_BUY_JACKPOT
    {
        public bool result;
        public int jackpotVal;
    }

    /// <summary>A seat of a played hand.</summary>
    [Serializable]
    public class hisMemberInfo
    {
        public int iChairId;
        public bool bIsSet;
        public string name;
        public string icon;
        public int[] handCards = new int[0];
        public long winJetton;
    }

    /// <summary>A played hand as the history lists it.</summary>
    [Serializable]
    public class GameHistory
    {
        public long uniqueId;
        public int time;
        public int roomId;
        public int roomType;
        public int mxPlayer;
        public int selfChair;
        public int smallBlindCount;
        public int bigBlindCount;
        public int JackPot;
        public int Button;
        public int[] publicCardList = new int[0];
        public hisMemberInfo[] memList = new hisMemberInfo[0];
    }

    /// <summary>The body of the history answer (cmd 49): each hand a GameHistory as JSON, oldest first.</summary>
    [Serializable]
    public class HistoryInfo
    {
        public List<string> Historys = new List<string>();
    }
}
