using UnityEngine;

/// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
public class UIGame10Root : MonoBehaviour
{
    private int logicSeq;

    public static UIGame10Root Get()
    {
        return FindObjectOfType<UIGame10Root>();
    }

    public int GetLogicSeq()
    {
        return logicSeq;
    }
}
