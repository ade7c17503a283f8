using System;

/// <summary>The domino game's messages (game "5"), carried as JSON in a game message's privatedata.</summary>
namespace DominoProto
{
	/// <summary>A seat's bet as the server numbers it.</summary>
	public enum TPBetState
	{
		enTPBetState_NONE = 0,
		enTPBetState_FOLD = 1,
		enTPBetState_CALL = 2,
		enTPBetState_CHECK = 3,
		enTPBetState_RAISE = 4,
		enTPBetState_ALLIN = 5,
		enTPBetState_BET = 6,
		enTPBetState_SMALLBLIND = 7,
		enTPBetState_BIGBLIND = 8,
	}

	/// <summary>The room's fixed settings, the JSON of roomInfo.fixRoomPrivate.</summary>
	[Serializable]
	public class FixRoomTexasInfo
	{
		public long minGold;
		public long maxGold;
	}

	/// <summary>The table of the room entered: seats, dealer, stake, turn time (ms) and jackpot tiers.</summary>
	[Serializable]
	public class roomInfoRspBody
	{
		public int maxPlayer;
		public int button;
		public long baseBet;
		public int turnTime;
		public int[] jackpotTiers;
	}

	/// <summary>A seat's turn: whose it is, how long is left of how long, and what a call and a raise cost.</summary>
	[Serializable]
	public class ChairStatus
	{
		public int chair;
		public int betState;
		public int leftTime;
		public int totalTime;
		public long callValue;
		public long raiseValue;
		public int logicSeq;
	}

	/// <summary>A seat in a status snapshot: who sits there, his stack, bet and tiles.</summary>
	[Serializable]
	public class hisMemberInfo
	{
		public bool bIsSet;
		public int iChairId;
		public string name;
		public long jetton;
		public long totalBet;
		public int betState;
		public int[] handCards;
	}

	/// <summary>The table as it stands (entering again, reconnecting): seats, dealer, pots, whose turn.</summary>
	[Serializable]
	public class SC_SUBS_GAME_STATUS
	{
		public int button;
		public long[] potList;
		public hisMemberInfo[] memberList;
		public ChairStatus curOp;
		public int buyJackpot;
		public int logicSeq;
	}

	/// <summary>A hand starts: the dealer and the seats in it.</summary>
	[Serializable]
	public class SC_SUBS_GAME_START
	{
		public int button;
		public int[] chairList;
		public int logicSeq;
	}

	/// <summary>Tiles dealt: how many to each of the seats, the player's own tiles and their points.</summary>
	[Serializable]
	public class SC_SUBS_SEND_HAND_CARD
	{
		public int[] chairList;
		public int cardCount;
		public int[] cardList;
		public int[] points;
		public int logicSeq;
	}

	/// <summary>A bet the player makes.</summary>
	[Serializable]
	public class CS_SUBS_SEND_BET
	{
		public int betState;
		public long bet;
	}

	/// <summary>A bet made at the table: the seat's stack left and what it has bet in the hand.</summary>
	[Serializable]
	public class SC_SUBS_SEND_BET
	{
		public int chair;
		public int betState;
		public long jetton;
		public long totalBet;
		public bool isFirstBet;
		public int logicSeq;
	}

	/// <summary>The pots after a betting round; the bets in front of the seats go into them.</summary>
	[Serializable]
	public class SC_SUBS_UPDATE_POTLIST
	{
		public long[] potList;
		public int logicSeq;
	}

	/// <summary>The request to turn the last tile (sub-command 16); it has no fields.</summary>
	[Serializable]
	public class CS_SUBS_SHOW_LAST_CARD
	{
	}

	/// <summary>A seat's tiles turned up with their point.</summary>
	[Serializable]
	public class SC_SUBS_SHOW_LAST_CARD
	{
		public int chair;
		public int[] cardList;
		public int point;
		public int logicSeq;
	}

	/// <summary>A seat at the end of a hand: its tiles, point, stack and win.</summary>
	[Serializable]
	public class CmpPlayer
	{
		public int chair;
		public int[] cardList;
		public int point;
		public long jetton;
		public long win;
	}

	/// <summary>What a pot gave a seat.</summary>
	[Serializable]
	public class PotCmpRes
	{
		public long win;
	}

	/// <summary>The end of a hand: the seats' tiles and the winner, who takes the pot.</summary>
	[Serializable]
	public class SC_SUBS_GAME_RESULT
	{
		public CmpPlayer[] players;
		public int winChair;
		public int logicSeq;
	}

	/// <summary>A player stood up from his seat with what he had left.</summary>
	[Serializable]
	public class SC_SUBS_PLAYER_STANDUP
	{
		public int chair;
		public long jetton;
		public int logicSeq;
	}

	[Serializable]
	public class CS_SUBS_BUY_JACKPOT
	{
		public int jackpotVal;
	}

	/// <summary>The answer to a jackpot side bet: the tier now bought (0: none).</summary>
	[Serializable]
	public class SC_SUBS_BUY_JACKPOT
	{
		public bool result;
		public int jackpotVal;
	}

	/// <summary>The jackpot won at the table.</summary>
	[Serializable]
	public class SC_SUBS_JACKPOT_WIN
	{
		public int winJetton;
	}
}
