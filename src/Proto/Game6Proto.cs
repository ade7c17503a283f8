using System;

/// <summary>The game-6 table's answers: a game message {cmd:10, gameid:"6", subcmd, body}.</summary>
namespace Game6Proto
{
    [Serializable]
    public class SC_GAME6
    {
        public int subcmd;
        public SC_GAME6_body body;
    }

    /// <summary>An answer: a refusal (result false, errmsg a text key or a text), else what changed; credit or cash -1 is not given.</summary>
    [Serializable]
    public class SC_GAME6_body
    {
        public bool result = true;
        public string errmsg;
        public int logicSeq;
        public long credit = -1;
        public long cash = -1;
        public long win;
        public string[] cards;
        public int sport;
    }
}
