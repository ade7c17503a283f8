using System;

/// <summary>The Big Two table's messages (game "14") that its chat page's move log shows.</summary>
namespace Big2Proto
{
    /// <summary>Sub-command 3: a player (by head icon) plays cards, or passes with none.</summary>
    [Serializable]
    public class SC_SUBS_OUT_CARD
    {
        public int logicSeq;
        public int icon;
        public int[] cards = new int[0];
    }
}
