using UnityEngine;

/// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
public class UIGame9Root : MonoBehaviour
{
    private int logicSeq;

    public static UIGame9Root Get()
    {
        return FindObjectOfType<UIGame9Root>();
    }

    public int GetLogicSeq()
    {
        return logicSeq;
    }
}
