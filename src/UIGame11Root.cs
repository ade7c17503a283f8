using UnityEngine;

/// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
public class UIGame11Root : MonoBehaviour
{
    private int logicSeq;

    public static UIGame11Root Get()
    {
        return FindObjectOfType<UIGame11Root>();
    }

    public int GetLogicSeq()
    {
        return logicSeq;
    }
}
