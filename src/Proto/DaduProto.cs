using System;

/// <summary>The dice game's types that its messages (DaduProto/LogicProto.cs) carry.</summary>
namespace DaduProto
{
	/// <summary>The table's status as the status messages send it (a number): betting, betting stopped, dealing.</summary>
	public enum TableStatus
	{
		Bet,
		StopBet,
		Dealing,
	}

	/// <summary>A round of the short history the table sends; the client reads none of its fields.</summary>
	[Serializable]
	public class HistoryRound
	{
	}
}
