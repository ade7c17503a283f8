using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The type of a room, as the server sends it with the room.</summary>
public enum E_RoomType
{
    enRoomType_Smallest,
    enRoomType_Small,
    enRoomType_Medium,
    enRoomType_Large,
    enRoomType_VIP,
}

/// <summary>A game's room list: one row a room the server answers with; a row's Join enters it.</summary>
public class UIIxlaRioHallPage : MonoBehaviour
{
    [Serializable]
    public class HallPageRoomInfo
    {
        public string roomId;
        public int serverType;
        public int curPlayerCount;
        public int maxPlayerCount;
        public long smallBlind;
        public long minCoin;
        public long maxCoin;
        public bool isFastTable;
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
        public HallPageRoomInfo[] rooms;
    }

    [SerializeField] private Transform mContent;
    [SerializeField] private GameObject mItemPrefab;
    [SerializeField] private Button mCloseButton;

    private void Awake()
    {
        mCloseButton.onClick.AddListener(OnCloseClick);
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
            row.name = list.rooms[i].roomId;
            row.GetComponent<UIIxlaRioHallPageItem>().SetRoomItemShow(list.gameid, list.rooms[i]);
        }
    }

    private void OnCloseClick()
    {
        PageManager.ClosePage(gameObject.name);
    }
}
