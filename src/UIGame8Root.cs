using UnityEngine;

/// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
public class UIGame8Root : MonoBehaviour
{
    private int logicSeq;

    [SerializeField]
    private GameObject liveOffRoom;

    public static UIGame8Root Get()
    {
        return FindObjectOfType<UIGame8Root>();
    }

    public int getLogicSeq()
    {
        return logicSeq;
    }

    /// <summary>Shows the notice that the room's live stream is off the air.</summary>
    public void ShowLiveOffRoom()
    {
        liveOffRoom.SetActive(true);
    }
}
