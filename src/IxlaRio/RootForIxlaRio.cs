using UnityEngine;

/// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
public class RootForIxlaRio : MonoBehaviour
{
    private int logicSeq;

    public static RootForIxlaRio Get()
    {
        return FindObjectOfType<RootForIxlaRio>();
    }

    public int GetLogicSeq()
    {
        return logicSeq;
    }
}
