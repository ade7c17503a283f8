using UnityEngine;

/// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
public class UIGame30Root : MonoBehaviour
{
    private int logicSeq;

    public static UIGame30Root Get()
    {
        return FindObjectOfType<UIGame30Root>();
    }

    public int GetLogicSeq()
    {
        return logicSeq;
    }
}
