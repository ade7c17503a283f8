using UnityEngine;

/// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
public partial class UIGame40Root : MonoBehaviour
{
    private int logicSeq;

    public static UIGame40Root Get()
    {
        return FindObjectOfType<UIGame40Root>();
    }

    public int GetLogicSeq()
    {
        return logicSeq;
    }
}
