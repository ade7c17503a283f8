/*
 * Shows past game records. OpenThisView hides both panels, subscribes to the GameHistory event,
 * opens a wait page and sends a history query over the socket. When the reply arrives,
 * HandleQueryHistoryEvent stores the record JSON strings in reverse order, fills one list item per
 * record and renders record 0. Clicking an item highlights it and renders that record instead.
 * Rendering rotates the seat widgets so the player's own chair lands in the first open slot, then
 * numbers the seats and passes each member's data to its widget.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIHistoryPage : MonoBehaviour
{
    [SerializeField]
    private Button mBackButton;//返回按钮
    [SerializeField]
    private Image[] mPublicPokerArray;
    [SerializeField]
    private Text mRoomInfoIDText;
    [SerializeField]
    private Text mRoomInfoValueText;
    [SerializeField]
    private Text mGameUniqueId;//唯一匹配ID

    [SerializeField]
    private UIGame4Player[] mGame4PlayerAray;
    [SerializeField]
    private UIHistoryPageItem[] mHistoryPageItemArray;
    [SerializeField]
    private GameObject mLeftRoot;
    [SerializeField]
    private GameObject mRightRoot;
    [SerializeField]
    private Text mJackpotValue;
    [SerializeField]
    private Text[] mTableNum;
    /// <summary>
    /// Pairs with OnEnable, so button and item click handlers are removed each time the page is
    /// disabled and never stack across enable cycles.
    /// </summary>
    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnBackBtnClick);
        for (int i = 0; i < mHistoryPageItemArray.Length; i++)
        {
            EventTriggerListener.GetListener(mHistoryPageItemArray[i].gameObject).onClick -= HistoryPageItemArrayOnClick;
        }
    }
    
    private void OnEnable()
    {
        mBackButton.onClick.AddListener(OnBackBtnClick);
        for (int i = 0; i < mHistoryPageItemArray.Length; i++)
        {
            EventTriggerListener.GetListener(mHistoryPageItemArray[i].gameObject).onClick += HistoryPageItemArrayOnClick;
        }
    }

    private void OnDestroy()
    {
        // The event listener is removed only when a notifier instance already exists, so teardown
        // does not go through GetInstance.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveListener((int)GlobalEvent.GameHistory, HandleQueryHistoryEvent);
        }
        mBackButton = null;
        mPublicPokerArray = null;
        mRoomInfoIDText = null;
        mRoomInfoValueText = null;
        mGame4PlayerAray = null;
        mHistoryPageItemArray = null;
        mLeftRoot = null;
        mRightRoot = null;
        mJackpotValue = null;
    }

    /// <summary>
    /// Record JSON strings in reverse of their order in info.Historys; index i here matches
    /// mHistoryPageItemArray[i].
    /// </summary>
    private List<string> mHistoryList = new List<string>();
    /// <summary>
    /// Reply to the query sent in OpenThisView. If no records come back, the items keep their old
    /// state and both panels stay hidden as OpenThisView left them.
    /// </summary>
    private void HandleQueryHistoryEvent(int event_id, object param)
    {
        Debug.Log("HandleQueryHistoryEvent:" + Time.realtimeSinceStartup);
        TexaspokerProto.HistoryInfo info = (TexaspokerProto.HistoryInfo)param;
        mHistoryList.Clear();
        if (info.Historys != null)
        {
            // Walking backwards makes the last received record entry 0, which is the one rendered
            // first.
            for (int i = info.Historys.Count - 1; i >= 0; i--)
            {
                mHistoryList.Add(info.Historys[i]);
            }
        }
        if (mHistoryList.Count > 0)
        {
            // Items beyond the record count are hidden; records beyond the item count get no item.
            for (int i = 0; i < mHistoryPageItemArray.Length; i++)
            {
                if (i < mHistoryList.Count)
                {
                    mHistoryPageItemArray[i].gameObject.SetActive(true);
                    mHistoryPageItemArray[i].UpdateUI(mHistoryList[i]);
                }
                else
                {
                    mHistoryPageItemArray[i].gameObject.SetActive(false);
                }
            }
            UpdateWithHistoryItem(0);
            mLeftRoot.SetActive(true);
            mRightRoot.SetActive(true);
        }
    }

    /// <summary>
    /// Returns how far to rotate the seat list so selfChair ends up at list position 0. With
    /// maxPlayer 6 and selfChair 2 it returns 4, so the list is built from open slots 4,5,0,1,2,3
    /// and chair 2 maps to the first one. Chair 0 needs no rotation.
    /// </summary>
    private int GetPrePlayer(int selfChair, int maxPlayer)
    {
        if (selfChair == 0)
        {
            return 0;
        }
        return maxPlayer - selfChair;
    }
   
    /// <summary>
    /// Shows or hides each seat widget from row maxPlayerIndex of UIGame4Root.mSetOpenSet: a 0
    /// hides the slot and any other value shows it. maxPlayerIndex must be a valid row of that
    /// table.
    /// </summary>
    private void SetWindowTotalPlayerLayout(int maxPlayerIndex)
    {
        for (int i = 0; i < mGame4PlayerAray.Length; i++)
        {
            if (UIGame4Root.mSetOpenSet[maxPlayerIndex, i] == 0)
            {
                mGame4PlayerAray[i].gameObject.SetActive(false);
            }
            else
            {
                mGame4PlayerAray[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shortens a value to one decimal with a k, m or b suffix: 1500 gives 1.5k and 2345678 gives
    /// 2.3m. Values below 1000, including negatives, are printed as they are.
    /// </summary>
    private string FormatValue(int value)
    {
        string str = string.Empty;
        if (value < 1000)
        {
            str = value.ToString();
        }
        else if (value >= 1000 && value < 1000000)
        {
            str = Math.Round((float)(value / 1000f), 1).ToString() + "k";
        }
        else if (value >= 1000000 && value < 1000000000)
        {
            str = Math.Round((float)(value / 1000000f), 1).ToString() + "m";

        }
        else if (value >= 1000000000)
        {
            str = Math.Round((float)(value / 1000000000f), 1).ToString() + "b";

        }
        return str;
    }

    void Start()
    {
        Debug.Log("historyInStart:" + Time.realtimeSinceStartup);
    }

    private void OnBackBtnClick()
    {
        Debug.Log("关闭历史");
        SoundManager.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON_BACK);
        PageManager.ClosePage(PageManager.HistoryPagePath);
    }

    /// <summary>
    /// The clicked item's index comes from its GameObject name, so each item must be named with its
    /// array index ("0", "1", ...); int.Parse throws on any other name. Every item is deselected
    /// before the clicked one is selected.
    /// </summary>
    void HistoryPageItemArrayOnClick(GameObject go, UnityEngine.EventSystems.PointerEventData ped)
    {
        int index = int.Parse(go.name);
        for (int i = 0; i < mHistoryPageItemArray.Length; i++)
        {
            mHistoryPageItemArray[i].UpdateToNYesClick();
        }
        mHistoryPageItemArray[index].UpdateToYesClick();
        UpdateWithHistoryItem(index);
    }

    /// <summary>
    /// Any room type outside the five listed cases returns an empty string.
    /// </summary>
    private string RoomType2String(E_RoomType roomType)
    {
        string ret = string.Empty;
        switch (roomType)
        {
            case E_RoomType.enRoomType_Smallest:
                ret = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_ROOMLIST_TAP_SAMLLEST);
                break;
            case E_RoomType.enRoomType_Small:
                ret = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_ROOMLIST_TAP_SAMLL);
                break;
            case E_RoomType.enRoomType_Medium:
                ret = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_ROOMLIST_TAP_MEDIUM);
                break;
            case E_RoomType.enRoomType_Large:
                ret = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_ROOMLIST_TAP_LARGE);
                break;

            case E_RoomType.enRoomType_VIP:
                ret = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_ROOMLIST_TAP_VIP);
                break;
        }
        return ret;
    }

    public void OpenThisView()
    {
        Debug.Log("openhistoryIn:" + Time.realtimeSinceStartup);
        mLeftRoot.SetActive(false);
        mRightRoot.SetActive(false);
        //重新设置一次监听
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveListener((int)GlobalEvent.GameHistory, HandleQueryHistoryEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddListener((int)GlobalEvent.GameHistory, HandleQueryHistoryEvent);
        // The query is sent right after the wait page opens; the answer comes back later as the
        // GameHistory event.
        PageManager.OpenPage(PageManager.WaitTipsPagePath, false);

        ClientProto.CS_CMD_QUERY_GAMEHISTORY myself = new ClientProto.CS_CMD_QUERY_GAMEHISTORY();
        myself.cmd = 49;
        myself.gameid = "4";
        string str_json = JsonUtility.ToJson(myself);
        GameSocketManager.Send(str_json, false);
    }

    private void UpdateWithHistoryData(TexaspokerProto.GameHistory data)
    {
        mGameUniqueId.text = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME4_HISTORY_ROOMID_PRE) + data.uniqueId;
        int roomId = data.roomId;
        int roomType = data.roomType;//房间场次类型     
        int maxPlayer = data.mxPlayer; 
        int number = roomId;
        string roomIdStr = string.Empty;
        // Pads the room id to three digits: 7 becomes "007" and 42 becomes "042", while 100 or
        // more is used unchanged.
        if (number < 10)
        {
            roomIdStr = "00" + number.ToString();
        }
        else if (number >= 10 && number < 100)
        {
            roomIdStr = "0" + number.ToString();
        }
        else
        {
            roomIdStr = number.ToString();
        }
        mRoomInfoIDText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME4_TABLE) + RoomType2String((E_RoomType)roomType) + " " + roomIdStr;
        mRoomInfoValueText.text = FormatValue(data.smallBlindCount) + "/" + FormatValue(data.bigBlindCount);

        // The jackpot label appears only when a positive jackpot amount was bought.
        if (data.JackPot > 0)
        {
            mJackpotValue.gameObject.SetActive(true);
            mJackpotValue.text = "Bought Jackpot : " + data.JackPot;
        }
        else
        {
            mJackpotValue.gameObject.SetActive(false);
        }
        //显示公共牌
        for (int i = 0; i < mPublicPokerArray.Length; i++)
        {
            mPublicPokerArray[i].gameObject.SetActive(false);
        }

        // All card slots were hidden first, so a record with fewer cards does not keep cards from
        // the previous one. publicCardList must not be longer than mPublicPokerArray.
        int[] publicCardList = data.publicCardList;
        for (int i = 0; i < publicCardList.Length; i++)
        {
            mPublicPokerArray[i].gameObject.SetActive(true);
            mPublicPokerArray[i].sprite = TransTexasSprite.TransTypeSprite(publicCardList[i]);
        }

        //设置窗口人数
        List<UIGame4Player> History4PlayerArray = new List<UIGame4Player>();
        // Widgets are listed from open slot preCount up to maxPlayer-1 and then from 0 to
        // preCount-1. With maxPlayer 4 and selfChair 1, preCount is 3 and the list holds open
        // slots 3,0,1,2, so chair 1 maps to slot 0.
        int preCount = GetPrePlayer(data.selfChair, maxPlayer);
        Debug.LogError("IFrs:" + preCount + ":" + data.selfChair + ":" + data.mxPlayer);
        SetWindowTotalPlayerLayout(maxPlayer);
        History4PlayerArray.Clear();
        for (int i = preCount; i < maxPlayer; i++)
        {
            History4PlayerArray.Add(GetHistory4Player(i, maxPlayer));
        }
        for (int i = 0; i < preCount; i++)
        {
            History4PlayerArray.Add(GetHistory4Player(i, maxPlayer));
        }

        // For each list position j, finds that widget's index k in mGame4PlayerAray and shows j+1
        // on mTableNum[k], so mTableNum is indexed like mGame4PlayerAray. A widget that is not
        // found (k stays -1) gets no number.
        for (int i = 0; i < mTableNum.Length; i++)
        {
            mTableNum[i].gameObject.SetActive(false);
        }
        for (int j = 0; j < History4PlayerArray.Count; j++)
        {
            int k = -1;
            for (int i = 0; i < mGame4PlayerAray.Length; i++)
            {
                if (History4PlayerArray[j] == mGame4PlayerAray[i])
                {
                    k = i;
                    break;
                }
            }
            if (k >= 0)
            {
                mTableNum[k].gameObject.SetActive(true);
                mTableNum[k].text = (j + 1).ToString();
            }
        }

        int selfChair = data.selfChair;
        TexaspokerProto.hisMemberInfo[] selfMembers = data.memList;
        if (selfMembers != null)
        {

            // Each member is drawn on the widget at list position iChairId, so iChairId must be
            // below maxPlayer. The second argument is true only for the member whose chair equals
            // data.Button.
            for (int i = 0; i < selfMembers.Length; i++)
            {
                Debug.LogError("memList:" + i + ":" + selfMembers[i].iChairId + ":" + History4PlayerArray.Count);
                Debug.LogError("memList:" + History4PlayerArray[selfMembers[i].iChairId] + ":" + selfMembers.Length);
                History4PlayerArray[selfMembers[i].iChairId].CmdPlayHistory(selfMembers[i], selfMembers[i].iChairId == data.Button);
            }
        }
    }

    /// <summary>
    /// Returns the iChairID-th slot, counting from 0, whose value is 1 in row MaxPlayer of
    /// mSetOpenSet. For a row 1,0,1,1, chair 1 gives slot 2. If there are not enough open slots, it
    /// logs an error and returns null.
    /// </summary>
    public UIGame4Player GetHistory4Player(int iChairID, int MaxPlayer)
    {
        int j = 0;
        for (int i = 0; i < mGame4PlayerAray.Length; i++)
        {
            if (UIGame4Root.mSetOpenSet[MaxPlayer, i] == 1)
            {
                if (iChairID == j)
                {
                    return mGame4PlayerAray[i];
                }
                j += 1;
            }
        }
        Debug.LogError("收到比实际大的iChairId:" + iChairID + " MaxPlayer:" + MaxPlayer);
        return null;
    }

    /// <summary>
    /// index must lie inside mHistoryList. A record whose JSON parses to null is not rendered.
    /// </summary>
    private void UpdateWithHistoryItem(int index)
    {
        if (mHistoryList != null && mHistoryList.Count > 0)
        {
            string history = mHistoryList[index];
            TexaspokerProto.GameHistory data = JsonUtility.FromJson<TexaspokerProto.GameHistory>(history);
            if (data != null)
            {
                UpdateWithHistoryData(data);
            }
        }
    }
}
