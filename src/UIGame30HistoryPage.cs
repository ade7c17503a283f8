using UnityEngine;
using UnityEngine.UI;

/// <summary>The hand history of a game-6 room, filled for the room whose row's history button was pressed.</summary>
public class UIGame30HistoryPage : MonoBehaviour
{
    [SerializeField] private Text mRoomText;

    public void InitHistory(int roomId)
    {
        mRoomText.text = roomId.ToString();
    }
}
