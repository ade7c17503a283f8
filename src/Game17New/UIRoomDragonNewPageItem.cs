/*
 * Shows one row of a room list: the room number, the owner nickname, two money amounts and a
 * PLAY/VIEW button that sends an enter-room request for that room. UpdateOneTimeDataInfoUI fills
 * the row and uses the GameObject's name to hold the last index drawn, so a call with the same
 * index changes nothing. Start wires the button to Enter, and OnDestroy unhooks it and clears the
 * serialized references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game17New
{
	/// <summary>
	/// UIRoomPage item.
	/// </summary>
	internal sealed class UIRoomDragonNewPageItem : MonoBehaviour
	{
		/// <summary>
		/// The index.
		/// </summary>
		int _index = -1;

		/// <summary>
		/// Gets the index.
		/// </summary>
		/// <value>The index.</value>
		public int index
		{
			get
			{
				return _index;
			}
			set
			{
				_index = value;
			}

		}

		[SerializeField] UnityEngine.UI.Text m_NumText;

		[SerializeField] UnityEngine.UI.Text m_NickNameText;

		[SerializeField] UnityEngine.UI.Text m_PlayBtnText;

		[SerializeField] UnityEngine.UI.Text m_MinorText;

		[SerializeField] UnityEngine.UI.Text m_MiniText;

		[SerializeField] Image m_BkgImage;

		[SerializeField] UnityEngine.UI.Image m_PlayBtnOnImage;
		[SerializeField] Color m_ButtonPlayColor = Color.black;
		[SerializeField] Color m_ButtonViewColor = Color.white;

		[SerializeField] Button m_PlayButton;

		[SerializeField] GameObject m_MinorRoot;

		[SerializeField] GameObject m_MiniRoot;

		int _roomId;

		/// <summary>
		/// this function is called only one time after the initial data loading is complete.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="roomInfo"></param>
		internal bool UpdateOneTimeDataInfoUI(int index, UIRoomDragonNewPage.RoomInfo roomInfo)
		{
			base.gameObject.SetActive(true);
			// The object's name holds the last index shown. A match returns false without
			// redrawing, so a row is refreshed only when its index changes. The object is still
			// activated in either case.
			if (this.gameObject.name.CompareTo(index.ToString()) == 0)
			{
				return false;
			}
			this.name = index.ToString();
			// The background is on only for even indexes (rows 0, 2, 4), which gives alternating
			// row stripes.
			m_BkgImage.enabled = index % 2 == 0;
			m_NumText.text = roomInfo.roomId.ToString();
			m_NickNameText.text = roomInfo.nickName;
			m_MinorText.text = UtilityMethodCollection.ToMoneyString((double)roomInfo.minor);
			m_MiniText.text = UtilityMethodCollection.ToMoneyString((double)roomInfo.mini);
			// A room with no nickname counts as free: the button shows PLAY with the play colour
			// and the on-image. Otherwise it shows VIEW.
			SetPlayBtnState(string.IsNullOrEmpty(roomInfo.nickName));
			_roomId = roomInfo.roomId;
			this._index = index;
			return true;
		}

		private void SetPlayBtnState(bool isFreeRoom)
		{
			m_PlayBtnOnImage.enabled = isFreeRoom;
			m_PlayBtnText.text = isFreeRoom ? "PLAY" : "VIEW";
			m_PlayBtnText.color = isFreeRoom ? m_ButtonPlayColor : m_ButtonViewColor;
		}

		UnityEngine.UI.Image[] CopyChildImage(GameObject go, int count)
		{
			UnityEngine.UI.Image[] ary = new UnityEngine.UI.Image[count];
			for (int i = 0; i < count; i++)
			{
				GameObject copy = GameObject.Instantiate(go, go.transform.parent);
				copy.transform.localScale = Vector3.one;
				copy.transform.localPosition = Vector3.zero;
				copy.SetActive(true);
				ary[i] = copy.GetComponent<Image>();
			}
			return ary;
		}

		void SetChildSprites(GameObject go, Sprite[] sprites)
		{
			UnityEngine.UI.Image[] images = go.GetComponentsInChildren<Image>(true);
			if (sprites == null)
			{
				for (int i = 0; i < images.Length; i++)
				{
					images[i].gameObject.SetActive(false);
				}
				return;
			}
			if (images.Length < sprites.Length)
			{
				// When there are fewer child images than sprites, the first image is cloned to
				// make up the difference. For example, 2 images and 5 sprites produce 3 clones
				// under the same parent. At least one child image must already exist.
				UnityEngine.UI.Image[] copies = CopyChildImage(images[0].gameObject, sprites.Length - images.Length);
				UnityEngine.UI.Image[] all = new UnityEngine.UI.Image[sprites.Length];
				images.CopyTo(all, 0);
				copies.CopyTo(all, images.Length);
				images = all;
			}
			// Images past the sprite count are hidden, so reused children don't keep showing old
			// sprites.
			for (int i = 0; i < images.Length; i++)
			{
				if (i < sprites.Length)
				{
					images[i].sprite = sprites[i];
					images[i].gameObject.SetActive(true);
				}
				else
				{
					images[i].gameObject.SetActive(false);
				}
			}
		}

		private void Start()
		{
			if (m_PlayButton != null)
			{
				m_PlayButton.onClick.AddListener(Enter);
			}
		}

		void Enter()
		{
			Debug.Log("enter room : " + this.name);
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game17Sound.SevenPoker_CLICK));
			// Uses the room id saved by the last UpdateOneTimeDataInfoUI call that returned true.
			LMMonoSingleton<LobbyManager>.GetInstance().EnterRoomRequest(UIRoomSlotMachine.GameDragonId, this._roomId.ToString(), -1L);
		}

		#region Unity functions
		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		private void OnDestroy()
		{
			if (m_PlayButton != null)
			{
				m_PlayButton.onClick.RemoveListener(Enter);
				m_PlayButton = null;
			}
			m_NumText = null;
			m_PlayBtnText = null;
			m_BkgImage = null;
			m_PlayBtnOnImage = null;
			m_MinorRoot = null;
			m_MiniRoot = null;
			m_PlayButton = null;
		}
		#endregion
	}
}
