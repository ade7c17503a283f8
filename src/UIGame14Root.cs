using UnityEngine;

/// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
public class UIGame14Root : MonoBehaviour
{
    private int logicSeq;

    public static UIGame14Root Get()
    {
        return FindObjectOfType<UIGame14Root>();
    }

    public int getLogicSeq()
    {
        return logicSeq;
    }
}
