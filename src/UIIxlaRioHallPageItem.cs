/*
 * Shows one room entry in the hall list. SetRoomItemShow stores the room info, keeps its ids and
 * fills every text, and RefreshShowMembercount later rewrites the player count from that stored
 * info. A click plays the common button sound and asks LobbyManager to enter the stored room.
 * OnEnable attaches the click listener and OnDisable removes it, so the listener exists only while
 * the item is active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.EventSystems;

/// <summary>
/// 房间页面item脚本
/// </summary>
public class UIIxlaRioHallPageItem : MonoBehaviour
{
    /// <summary>
    /// Both ids stay empty until SetRoomItemShow runs, so a click before then sends empty ids.
    /// </summary>
    private string mGameID = string.Empty;
    private string mRoomID = string.Empty;
    private E_RoomType mRoomtype = E_RoomType.enRoomType_Smallest;
    [SerializeField]
    private Button mRoomPageItemButton;
    [SerializeField]
    private Text mIndexText;
    [SerializeField]
    private Text mTableMemberCountText;
    [SerializeField]
    private Text mBlindText;
    [SerializeField]
    private Text mMinMaxText;
    [SerializeField]
    private GameObject mFastImg;

    /// <summary>
    /// RefreshShowMembercount reads its counts from this stored info and takes no new values
    /// itself.
    /// </summary>
    public UIIxlaRioHallPage.HallPageRoomInfo mFixRoomInfo;

    private void Btn_MouseLClick()
    {
        SoundManager.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
        LobbyManager.GetInstance().EnterRoomRequest(mGameID, mRoomID, -1L);
    }

    void Start()
    {
    }

    /// <summary>
    /// When Unity destroys an active object, it calls OnDisable before OnDestroy, so the listener
    /// is removed before these references are cleared.
    /// </summary>
    private void OnDestroy()
    {
        mRoomPageItemButton = null;
        mIndexText = null;
        mTableMemberCountText = null;
        mBlindText = null;
        mMinMaxText = null;
    }

    /// <summary>
    /// 设置房间item的显示
    /// </summary>
	public void SetRoomItemShow(string gameID, UIIxlaRioHallPage.HallPageRoomInfo mFixRoomInfo)
    {
        this.mFixRoomInfo = mFixRoomInfo;
        mGameID = gameID;
        mRoomID = mFixRoomInfo.roomId;

        mRoomtype = (E_RoomType)mFixRoomInfo.serverType;

        // int.Parse throws if roomId is not an integer. The value is shown with zero padding to
        // three digits, for example 7 becomes "007", 42 becomes "042" and 123 stays "123".
        int tempid = int.Parse(mRoomID);

        string tempStr = string.Empty;
        if (tempid < 10)
        {
            tempStr = "00" + tempid.ToString();
        }
        else if (tempid >= 10 && tempid < 100)
        {
            tempStr = "0" + tempid.ToString();
        }
        else
        {
            tempStr = tempid.ToString();
        }
        mIndexText.text = tempStr;

        mTableMemberCountText.text = mFixRoomInfo.curPlayerCount + "/" + mFixRoomInfo.maxPlayerCount;

        mBlindText.text = UtilityMethodCollection.ToMoneyString((double)mFixRoomInfo.smallBlind);

        long tempMin = mFixRoomInfo.minCoin;
        long tempMax = mFixRoomInfo.maxCoin;
        mMinMaxText.text = UtilityMethodCollection.ToMoneyString((double)tempMin) + "/" + UtilityMethodCollection.ToMoneyString((double)tempMax);
        // Both branches set the state, so a later call for a room that is not fast hides an image
        // that an earlier call showed.
        if (mFixRoomInfo.isFastTable)
        {
            mFastImg.gameObject.SetActive(true);
        }
        else
        {
            mFastImg.gameObject.SetActive(false);
        }
    }

    private void OnDisable()
    {
        mRoomPageItemButton.onClick.RemoveListener(this.Btn_MouseLClick);
    }

    /// <summary>
    /// 刷新房间人数
    /// </summary>
    public void RefreshShowMembercount()
    {
        mTableMemberCountText.text = mFixRoomInfo.curPlayerCount + "/" + mFixRoomInfo.maxPlayerCount;
    }

    /// <summary>
    /// This is paired with the RemoveListener call in OnDisable, so repeated enable and disable
    /// cycles never stack duplicate handlers.
    /// </summary>
    private void OnEnable()
    {
        mRoomPageItemButton.onClick.AddListener(this.Btn_MouseLClick);
    }
}
