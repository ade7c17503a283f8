namespace Game17 {
	/// <summary>
	/// Constants of the Five Dragon slot (game 17).
	/// </summary>
	internal static class Game17Global {
		/// <summary>Seconds a slot result takes to show: the count of a jackpot, the pause before the next auto round.</summary>
		internal const float SlotMachineCheckResultOffTime = 1f;

		/// <summary>Sub-commands of game 17's messages; a result comes back under the sub-command of its request.</summary>
		internal enum SubCmd {
			SPIN = 1,
			FREE_GAME = 2,
			GAMBLE = 3,
			REFRESH = 4,
			LEAVE = 5,
			SLOT_INFO = 6,
		}
	}
}
