using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Game 6's room list: one row a room the server answers with; a row's Join enters it.</summary>
public class UIRoomFivePage : MonoBehaviour
{
    /// <summary>A hand of a room's history: c the hand's code (6 to 12), t its side (1 small, 2 left out, else big).</summary>
    [Serializable]
    public class HandInfo
    {
        public int t;
        public int c;
    }

    [Serializable]
    public class RoomInfo
    {
        public int roomId;
        public string controlSeatName;
        public long jackpot;
        public HandInfo[] gameHistory;
    }

    [Serializable]
    private class RoomList
    {
        public RoomListBody body;
    }

    [Serializable]
    private class RoomListBody
    {
        public string gameid;
        public RoomInfo[] rooms;
    }

    [SerializeField] private Transform mContent;
    [SerializeField] private GameObject mItemPrefab;
    [SerializeField] private Button mCloseButton;

    private void Awake()
    {
        mCloseButton.onClick.AddListener(() => PageManager.ClosePage(gameObject.name));
    }

    /// <summary>Asks the server for the rooms of a game; roomType -10 asks for every type.</summary>
    public void Open(string gameId, int roomType)
    {
        LMMonoSingleton<LobbyManager>.GetInstance().RequestRoomList(gameId, roomType, OnRoomList);
    }

    private void OnRoomList(JsonTextMessage message)
    {
        RoomListBody list = message.Parse<RoomList>().body;
        foreach (Transform row in mContent)
        {
            Destroy(row.gameObject);
        }
        for (int i = 0; i < list.rooms.Length; i++)
        {
            GameObject row = Instantiate(mItemPrefab, mContent);
            row.name = list.rooms[i].roomId.ToString();
            row.GetComponent<UIRoomFivePageItem>().BindData(int.Parse(list.gameid), list.rooms[i]);
        }
    }
}
