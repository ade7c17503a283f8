using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
	/// <summary>
	/// The new dragon game's room list: one row a machine of the chosen room type.
	/// </summary>
	internal sealed class UIRoomDragonNewPage : MonoBehaviour
	{
		/// <summary>A machine as the room list gives it: its number, who plays it, its jackpots.</summary>
		[Serializable]
		internal class RoomInfo
		{
			public int roomId;
			public string nickName;
			public long minor;
			public long mini;
		}

		[Serializable]
		class RoomList
		{
			public RoomListBody body;
		}

		[Serializable]
		class RoomListBody
		{
			public RoomInfo[] rooms;
		}

		[SerializeField] Transform mContent;
		[SerializeField] GameObject mItemPrefab;
		[SerializeField] Button mCloseButton;

		void Awake()
		{
			mCloseButton.onClick.AddListener(OnCloseClick);
		}

		/// <summary>Asks the server for the machines of a room type.</summary>
		internal void Open(int roomType)
		{
			LMMonoSingleton<LobbyManager>.GetInstance().RequestRoomList(UIRoomSlotMachine.GameDragonId, roomType, OnRoomList);
		}

		void OnRoomList(JsonTextMessage message)
		{
			RoomInfo[] rooms = message.Parse<RoomList>().body.rooms;
			foreach (Transform row in mContent)
			{
				Destroy(row.gameObject);
			}
			for (int i = 0; i < rooms.Length; i++)
			{
				Instantiate(mItemPrefab, mContent).GetComponent<UIRoomDragonNewPageItem>().UpdateOneTimeDataInfoUI(i, rooms[i]);
			}
		}

		void OnCloseClick()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON_BACK);
			PageManager.ClosePage(gameObject.name);
		}
	}
}
