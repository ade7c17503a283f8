using UnityEngine;

/// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
public class UIGame25Root : MonoBehaviour
{
    private int logicSeq;

    public static UIGame25Root Get()
    {
        return FindObjectOfType<UIGame25Root>();
    }

    public int GetLogicSeq()
    {
        return logicSeq;
    }
}
