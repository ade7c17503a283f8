using UnityEngine;

/// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
public class UIGame30Root : MonoBehaviour
{
    private int logicSeq;
    private int rank;

    public static UIGame30Root Get()
    {
        return FindObjectOfType<UIGame30Root>();
    }

    public int GetLogicSeq()
    {
        return logicSeq;
    }

    /// <summary>The lottery number a game-30 broadcast announced.</summary>
    public void SetRank(int num)
    {
        rank = num;
    }
}
