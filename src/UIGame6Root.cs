using UnityEngine;

/// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
public class UIGame6Root : MonoBehaviour
{
    private int logicSeq;

    public static UIGame6Root Get()
    {
        return FindObjectOfType<UIGame6Root>();
    }

    public int GetLogicSeq()
    {
        return logicSeq;
    }
}
