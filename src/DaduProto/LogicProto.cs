/*
 * Declares serializable message classes for a table game, made only of public fields with no
 * behavior. Several nest others: SC_SUBS_GAME_STATUS holds ChairStatus and HistoryRound arrays
 * plus a whole SC_SUBS_COMP_CARDS_RES, and FixRoomTexasInfo wraps an SC_SUBS_GAME_STATUS. Every
 * SC_SUBS_ class except SC_SUBS_IS_ONLINE carries a logicSeq field.
 */
using System;

namespace DaduProto
{
	/// <summary>
	/// Like every class here, this one is marked [Serializable] and has only public fields, so a
	/// serializer can write and read it without custom code.
	/// </summary>
	[Serializable]
	public class SC_SUBS_GAME_START
	{
		/// <summary>
		/// Holds ChairStatus entries, the same type SC_SUBS_GAME_STATUS uses for chairStatusList.
		/// </summary>
		public ChairStatus[] playerIdList;

		public int gameUniqueId;

		public int button;

		public int waitTime;

		public HistoryRound[] shortHistory;

		public int logicSeq;
	}

	/// <summary>
	/// Element type of SC_SUBS_GAME_STOP_BET.chairBetSure.
	/// </summary>
	[Serializable]
	public class betSure
	{
		public int charId;

		public long bet;

		public long totalJetton;

		public long allPacketJetton;
	}

	// 游戏状态变化：下注中->停止下注
	[Serializable]
	public class SC_SUBS_GAME_STOP_BET
	{
		public TableStatus gameStatus;

		/// <summary>
		/// Typed as string here and in SC_SUBS_GAME_DEALING, while SC_SUBS_GAME_START and
		/// SC_SUBS_GAME_STATUS carry gameUniqueId as int.
		/// </summary>
		public string gameUniqueId;

		public betSure[] chairBetSure;

		public int waitTime;

		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_GAME_DEALING
	{
		public TableStatus gameStatus;

		public string gameUniqueId;

		public int waitTime;

		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_WILL_LOBBY
	{
		public int iCharId;

		public bool willLobby;

		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_WILL_STANDUP
	{
		public int iCharId;

		public bool willStandUp;

		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_WILL_SAME_GAME
	{
		public int iCharId;

		public bool willSameGame;

		public int logicSeq;
	}

	// 单个玩家下注
	[Serializable]
	public class CS_SUBS_SEND_BET
	{
		public int betCount;
	}

	// 返回玩家下注
	[Serializable]
	public class SC_SUBS_SEND_BET
	{
		public int iCharId;

		public int betCount;

		public long totalJetton;

		public long allPacketJetton;

		public int logicSeq;
	}

	[Serializable]
	public class CS_SUBS_ADD_CHIPS
	{
		public long addToJetton;
	}

	[Serializable]
	public class SC_SUBS_ADD_CHIPS
	{
		public int iCharId;

		public long bet;

		public long addToJetton;

		public long allPacketJetton;

		public int logicSeq;
	}

	/// <summary>
	/// Element type of SC_SUBS_COMP_CARDS_RES.AllPlayerCmpRes.
	/// </summary>
	[Serializable]
	public class CmpPlayer
	{
		public int CharId;

		public string playerid;

		public string nickName;

		public long bet;

		public long winJetton;

		public long feeJetton;

		public int cardType;

		public int[] holeCards;

		public long totalJetton;

		public long allPacketJetton;
	}

	// 给每人发手牌
	[Serializable]
	public class SC_SUBS_SEND_HAND_CARD
	{
		public int charId;

		public int[] cardList;

		public int logicSeq;
	}

	// 结算
	[Serializable]
	public class SC_SUBS_COMP_CARDS_RES
	{
		public CmpPlayer[] AllPlayerCmpRes;

		public int logicSeq;
	}

	// 桌椅状态：更新所有玩家的头像，金币等数据
	[Serializable]
	public class ChairStatus
	{
		public int charId;

		public string playerid;

		public string playerNickName;

		public bool bIsSet;

		public long bet;

		public long jetton;

		public long allPacketJetton;

		public bool isPlaying;

		public int[] cardList;

		public bool willStandUp;

		public bool willLobby;

		public bool willSameGame;

		public bool isBandarSit;
	}

	[Serializable]
	public class SC_SUBS_GAME_STATUS
	{
		public int gameUniqueId;

		/// <summary>
		/// A plain int here, while SC_SUBS_GAME_STOP_BET and SC_SUBS_GAME_DEALING carry gameStatus
		/// as TableStatus.
		/// </summary>
		public int gameStatus;

		public int logicSeq;

		public int button;

		public ChairStatus[] chairStatusList;

		public int curOpRemainSec;

		public int curOpAllSce;

		public HistoryRound[] shortHistory;

		public string vedioAddress;

		/// <summary>
		/// The result message is nested whole, so one status message also carries a complete
		/// comparison result.
		/// </summary>
		public SC_SUBS_COMP_CARDS_RES lastResult;
	}

	[Serializable]
	public class FixRoomTexasInfo
	{
		public int minGold;

		public int maxGold;

		public int bandarBuyIn;

		public SC_SUBS_GAME_STATUS gameStatus;
	}

	/// <summary>
	/// Element type of GameHistory.memList; bet is an int here, while betSure, CmpPlayer,
	/// ChairStatus and SC_SUBS_ADD_CHIPS carry bet as long.
	/// </summary>
	[Serializable]
	public class hisMemberInfo
	{
		public string name;

		public int iChairId;

		public int bet;

		public long winJetton;

		public long feeJetton;

		public long totalJetton;
	}

	// 广播牌局记录包
	[Serializable]
	public class GameHistory
	{
		public int uniqueId;

		public int roomType;

		public int roomId;

		public int mxPlayer;

		public int time;

		public int Button;

		public int[] dice;

		public hisMemberInfo[] memList;

		public bool isVoid;
	}

	[Serializable]
	public class CS_SUBS_IS_ONLINE
	{
		public int uniqueId;
	}

	[Serializable]
	public class SC_SUBS_IS_ONLINE
	{
		public int uniqueId;
	}
}
