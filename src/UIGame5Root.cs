using UnityEngine;

/// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
public class UIGame5Root : MonoBehaviour
{
    private int logicSeq;

    public static UIGame5Root Get()
    {
        return FindObjectOfType<UIGame5Root>();
    }

    public int getLogicSeq()
    {
        return logicSeq;
    }
}
