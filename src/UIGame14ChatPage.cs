/*
 * Shows a chat panel and a scrollable history of game moves in two copies: a landscape one, whose
 * fields have no S suffix, and a portrait one, whose fields end in S. SetOpenData stores the
 * caller's move queue and resets the pooled rows. It then builds emotion and short-message buttons
 * into both copies, slides both panels in and picks the starting tab. Every tenth frame, Update
 * copies the queue into mShowContentList if it changed, and UpdateView and UpdateViewS place the
 * visible entries onto small pools of row items. Closing slides both panels out, and the page is
 * then closed through PageManager.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both layouts share one selected tab, one history list and one set of click handlers. A change to
/// a landscape element usually needs the matching S element changed too.
/// </summary>
public class UIGame14ChatPage : MonoBehaviour
{
    public static int MAX_LENGTH = 90;

    [SerializeField]
    Image mRootImage;
    [SerializeField]
    Button mCloseButton;
    [SerializeField]
    Button mCloseMask;
    [SerializeField]
    GameObject mEmotionRootObj;
    [SerializeField]
    GameObject mEmotionPrefabObj;
    [SerializeField]
    GameObject mShorMsgRootObj;
    [SerializeField]
    GameObject mShorMsgPrefabObj;

    [SerializeField]
    GameObject mChatTransFather;
    [SerializeField]
    GameObject mGameMoveTransFather;

    [SerializeField]
    Button mTapBarChat;
    [SerializeField]
    Button mTapBarGameMove;
    [SerializeField]
    Text mGameMoveText;
    [SerializeField]
    ScrollRect mGameMoveScroll;
    [SerializeField]
    private GameObject mHisObj;
    [SerializeField]
    private GameObject mPlayerRootObj;
    /// <summary>
    /// Pooled landscape text rows. A row counts as free while its GameObject is inactive. Its
    /// mCurNum is compared with a history index to find the row already showing that entry.
    /// </summary>
    [SerializeField]
    private UIBig2GameMoveItem[] objItem;
    [SerializeField]
    private UIBig2CardItem[] cardItem;
    [SerializeField]
    private Scrollbar sBar;

    [SerializeField]
    Sprite[] mEmojItemSprite;

    [SerializeField]
    Image mRootImageS;
    [SerializeField]
    Button mCloseButtonS;
    [SerializeField]
    Button mCloseMaskS;
    [SerializeField]
    GameObject mEmotionRootObjS;
    [SerializeField]
    GameObject mShorMsgRootObjS;

    [SerializeField]
    GameObject mChatTransFatherS;
    [SerializeField]
    GameObject mGameMoveTransFatherS;

    [SerializeField]
    Button mTapBarChatS;
    [SerializeField]
    Button mTapBarGameMoveS;
    [SerializeField]
    Text mGameMoveTextS;
    [SerializeField]
    ScrollRect mGameMoveScrollS;
    [SerializeField]
    private GameObject mHisObjS;
    [SerializeField]
    private GameObject mPlayerRootObjS;
    [SerializeField]
    private UIBig2GameMoveItem[] objItemS;
    [SerializeField]
    private UIBig2CardItem[] cardItemS;
    [SerializeField]
    private Scrollbar sBarS;

    /// <summary>
    /// Holds the selected tab, true for chat. SetOpenData sets it first, and the two tab handlers
    /// overwrite it.
    /// </summary>
    bool chatBtn;

    /// <summary>
    /// Stored by reference from SetOpenData. UpdateMsg compares against it every tenth frame, so
    /// entries the caller enqueues later appear without another SetOpenData call.
    /// </summary>
    Queue<string> mOriginalGameMoveList;

    float lastStartIndex;

    /// <summary>
    /// 显示记录
    /// </summary>
    List<string> mShowContentList = new List<string>();

    [SerializeField]
    GameObject horizontalRoot;

    [SerializeField]
    GameObject verticalRoot;

    public enum ViewEventType
    {
        UnDone,
        Done
    }

    /// <summary>
    /// Row offsets are written here by every History*Row method. Landscape rows step 70 units and
    /// portrait rows step 110, so this holds whichever layout placed a row last.
    /// </summary>
    private float startIdx = -70;
    private float maxHight = 400;

    private void OnDisable()
    {
        // Each listener added in OnEnable is removed here, so disabling and re-enabling the page
        // does not stack duplicate handlers. The close button and the mask both close the page.
        mCloseMask.onClick.RemoveListener(BackOnClick);
        mCloseButton.onClick.RemoveListener(BackOnClick);
        mTapBarChat.onClick.RemoveListener(TapBarChatOnClick);
        mTapBarGameMove.onClick.RemoveListener(TapBarGameMoveOnClick);

        mCloseMaskS.onClick.RemoveListener(BackOnClick);
        mCloseButtonS.onClick.RemoveListener(BackOnClick);
        mTapBarChatS.onClick.RemoveListener(TapBarChatOnClick);
        mTapBarGameMoveS.onClick.RemoveListener(TapBarGameMoveOnClick);
    }

    void ClearRef()
    {
        // Runs from OnDestroy and drops the listed serialized references to buttons, images and
        // roots in both layouts.
        mRootImage = null;
        mCloseButton = null;
        mCloseMask = null;
        mEmotionRootObj = null;
        mEmotionPrefabObj = null;
        mShorMsgRootObj = null;
        mShorMsgPrefabObj = null;
        mTapBarChat = null;
        mTapBarGameMove = null;
        mGameMoveText = null;

        mRootImageS = null;
        mCloseButtonS = null;
        mCloseMaskS = null;
        mEmotionRootObjS = null;
        mShorMsgRootObjS = null;
        mTapBarChatS = null;
        mTapBarGameMoveS = null;
        mGameMoveTextS = null;
    }

    void Start()
    {
    }

    /// <summary>
    /// Draws one card entry in the landscape pool. If an active row already shows this index,
    /// nothing changes. Otherwise the first inactive row is used, and if every row is active the
    /// entry is skipped on this pass. The item argument is overwritten before use.
    /// </summary>
    private void HistoryCardRow(UIBig2CardItem item, int index, string card)
    {
        bool have = false;
        item = null;
        for (int i = 0; i < cardItem.Length; i++)
        {
            if (cardItem[i].gameObject.activeSelf && cardItem[i].mCurNum == index)
            {
                have = true;
                break;
            }
        }
        if (!have)
        {
            for (int i = 0; i < cardItem.Length; i++)
            {
                if (!cardItem[i].gameObject.activeSelf)
                {
                    item = cardItem[i];
                    break;
                }
            }
            // Entries equal to "0", empty or null get no row, but the chosen row stays free for
            // the next entry.
            if (item != null && card != "0" && card != string.Empty && card != null)
            {
                item.gameObject.SetActive(true);
                // Landscape rows step 70 units down from the top. For example, index 4 goes to y =
                // -280, and maxHight becomes 380.
                startIdx = index * -70;
                maxHight = startIdx * -1 + 100;
                item.SetItem(card, index);
                item.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, startIdx);
            }
        }
    }

    /// <summary>
    /// The history work runs once every ten frames. The orientation check runs every frame.
    /// </summary>
    void Update()
    {
        if (Time.frameCount % 10 == 0)
        {
            UpdateMsg();
            UpdateView();
            UpdateViewS();
        }
        // Both layouts stay active and keep being updated. The one that does not match the screen
        // is flattened by setting its y scale to 0.
        if (Screen.width > Screen.height)
        {
            horizontalRoot.transform.localScale = new Vector3(1, 1, 1);
            verticalRoot.transform.localScale = new Vector3(1, 0, 1);
        }
        else
        {
            horizontalRoot.transform.localScale = new Vector3(1, 0, 1);
            verticalRoot.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    void OnDestroy()
    {
        ClearRef();
    }


    #region 打牌记录数据
    /// <summary>
    /// Called from UpdateViewS for entries without "?". It uses UpdateItem, while the card version
    /// uses SetItem.
    /// </summary>
    private void HistoryTextRowS(UIBig2GameMoveItem item, int index, string card)
    {
        bool have = false;
        item = null;
        // This is the portrait text-row version of HistoryCardRow. Rows are 110 units apart, so
        // index 3 sits at y = -330 with maxHight 430, shifted 150 units left.
        for (int i = 0; i < objItemS.Length; i++)
        {
            if (objItemS[i].gameObject.activeSelf && objItemS[i].mCurNum == index)
            {
                have = true;
                break;
            }
        }
        if (!have)
        {
            for (int i = 0; i < objItemS.Length; i++)
            {
                if (!objItemS[i].gameObject.activeSelf)
                {
                    item = objItemS[i];
                    break;
                }
            }
            // As in the other row methods, "0", empty and null entries leave the chosen row
            // inactive.
            if (item != null && card != "0" && card != string.Empty && card != null)
            {
                item.gameObject.SetActive(true);
                startIdx = index * -110;
                maxHight = startIdx * -1 + 100;
                item.UpdateItem(card, index);
                item.GetComponent<RectTransform>().anchoredPosition = new Vector2(-150, startIdx);
            }
        }
    }
    #endregion

    private void BackOnClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game4Sounds.BigTwo_Close));
        // Both panels slide out, the landscape one in 0.25 seconds and the portrait one over 2
        // seconds. Each tween calls OnPageHideComplete when it completes.
        mRootImage.rectTransform.DOLocalMoveX(-800, 0.25f).SetEase(Ease.OutQuad).OnComplete(OnPageHideComplete);
        mRootImageS.rectTransform.DOLocalMoveX(2015.25f, 2f).SetEase(Ease.OutQuad).OnComplete(OnPageHideComplete);
    }

    /// <summary>
    /// 快捷表情接口
    /// </summary>
    public void SetOpenData(Queue<string> _gameMoveList, bool isChat)
    {
        // Without a successful login, the chat tab is hidden in both layouts and the page opens on
        // the game-move tab, whatever isChat says.
        if (!LMMonoSingleton<LoginManager>.GetInstance().LoginSucceed())
        {
            isChat = false;
            mTapBarChat.gameObject.SetActive(false);
            mTapBarChatS.gameObject.SetActive(false);
        }
        chatBtn = isChat;
        mOriginalGameMoveList = _gameMoveList;
        // The same i indexes all four pools, so cardItem, objItemS and cardItemS must each hold at
        // least objItem.Length items. Clearing them frees every row for the first placement pass.
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].gameObject.SetActive(false);
            cardItem[i].gameObject.SetActive(false);
            objItemS[i].gameObject.SetActive(false);
            cardItemS[i].gameObject.SetActive(false);
        }

        // Passing false skips the comparison and always copies, so the history list matches the
        // new queue before anything is drawn.
        UpdateMsg(false);


        // Each emotion from the "4" list becomes two buttons, one per layout. The portrait copy is
        // scaled by 2. Both copies share the prefab and sprite array and get this page as mFather.
        var emotionList = LMMonoSingleton<LobbyManager>.GetInstance().GetChatEmotionItems("4");
        for (int i = 0; i < emotionList.Count; i++)
        {
            var emoGo = GameObject.Instantiate(mEmotionPrefabObj);
            var emoGoS = GameObject.Instantiate(mEmotionPrefabObj);
            if (emoGo != null)
            {
                emoGo.transform.SetParent(mEmotionRootObj.transform);
                emoGo.transform.localScale = new Vector3(1f, 1f, 1f);
                emoGo.transform.localPosition = Vector3.zero;
                UIGame14ChatEmotionItem emoItem = emoGo.GetComponent<UIGame14ChatEmotionItem>();
                if (emoItem != null)
                {
                    emoItem.mFather = this;
                    emoItem.SetItem(emotionList[i], mEmojItemSprite);
                }
                emoGoS.transform.SetParent(mEmotionRootObjS.transform);
                emoGoS.transform.localScale = new Vector3(2f, 2f, 1f);
                emoGoS.transform.localPosition = Vector3.zero;
                UIGame14ChatEmotionItem emoItemS = emoGoS.GetComponent<UIGame14ChatEmotionItem>();
                if (emoItemS != null)
                {
                    emoItemS.mFather = this;
                    emoItemS.SetItem(emotionList[i], mEmojItemSprite);
                }
            }
        }
        // Short messages follow the same pattern: one landscape and one portrait instance per
        // entry, with the portrait one at double scale.
        var shortMsgList = LMMonoSingleton<LobbyManager>.GetInstance().GetChatCommonItems("4");
        for (int i = 0; i < shortMsgList.Count; i++)
        {
            var msgGo = GameObject.Instantiate(mShorMsgPrefabObj);
            if (msgGo != null)
            {
                msgGo.transform.SetParent(mShorMsgRootObj.transform);
                msgGo.transform.localScale = new Vector3(1f, 1f, 1f);
                msgGo.transform.localPosition = Vector3.zero;
                UIGame14ChatShortMsgItem shortItem = msgGo.GetComponent<UIGame14ChatShortMsgItem>();
                if (shortItem != null)
                {
                    shortItem.mFather = this;
                    shortItem.SetItemInfo(shortMsgList[i]);
                }
            }
            var msgGoS = GameObject.Instantiate(mShorMsgPrefabObj);
            if (msgGoS != null)
            {
                msgGoS.transform.SetParent(mShorMsgRootObjS.transform);
                msgGoS.transform.localScale = new Vector3(2f, 2f, 1f);
                msgGoS.transform.localPosition = Vector3.zero;
                UIGame14ChatShortMsgItem shortItemS = msgGoS.GetComponent<UIGame14ChatShortMsgItem>();
                if (shortItemS != null)
                {
                    shortItemS.mFather = this;
                    shortItemS.SetItemInfo(shortMsgList[i]);
                }
            }
        }

        // The landscape panel reaches its position after a 0.1-second delay and 0.4 seconds of
        // easing. The portrait one takes 2 seconds after the same delay.
        mRootImage.rectTransform.DOLocalMoveX(-337, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(OnPageShowComplete);

        mRootImageS.rectTransform.DOLocalMoveX(1256.5f, 2f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(OnPageShowComplete);

        // Opening a tab also sets its checkmarks and calls ClearPageState through OnPageToggle.
        if (chatBtn)
        {
            TapBarChatOnClick();
        }
        else
        {
            TapBarGameMoveOnClick();
        }
        // BottomContent is called by name through Invoke, so renaming that method silently stops
        // this call. It scrolls both histories to their newest rows.
        Invoke("BottomContent", 0.2f);
    }

    private void UpdateMsg(bool checkIndex = true)
    {
        // When checkIndex is true, the copy is rebuilt only if the entry counts differ or an
        // entry differs. Otherwise the method returns and the existing rows are kept.
        if (checkIndex)
        {
            bool newRecord = false;
            if (mShowContentList.Count == mOriginalGameMoveList.Count)
            {
                for (int i = 0; i < mShowContentList.Count; i++)
                {

                    if (mShowContentList[i] != mOriginalGameMoveList.ToArray()[i])
                    {
                        newRecord = true;
                        break;
                    }
                }
            }
            else
            {
                newRecord = true;
            }
            if (!newRecord)
            {
                return;
            }
        }

        // AddRange copies the queue from its head, oldest entry first, so index 0 of the history
        // is the earliest entry enqueued.
        mShowContentList.Clear();
        mShowContentList.AddRange(mOriginalGameMoveList);
    }

    /// <summary>
    /// This is the OnComplete target of both close tweens in BackOnClick.
    /// </summary>
    static void OnPageHideComplete()
    {
        PageManager.ClosePage(PageManager.Game14ChatPageName);
    }

    /// <summary>
    /// 当前页面打开状态，修改客户端是否允许显示气泡
    /// </summary>
    private void OnPageToggle(bool isOpenChat)
    {
        // ClearPageState receives the field, not the parameter. Both callers set chatBtn first and
        // pass it, so the two values match.
        UIGame14Root.Get().ClearPageState(chatBtn);
        // Each tab button needs a child named "Checkmark". In each layout, exactly one of the two
        // tabs shows its checkmark.
        mTapBarChat.transform.Find("Checkmark").gameObject.SetActive(isOpenChat);
        mTapBarChatS.transform.Find("Checkmark").gameObject.SetActive(isOpenChat);
        mTapBarGameMove.transform.Find("Checkmark").gameObject.SetActive(!isOpenChat);
        mTapBarGameMoveS.transform.Find("Checkmark").gameObject.SetActive(!isOpenChat);
    }

    /// <summary>
    /// This is the portrait version of HistoryCardRow. Rows are 110 units apart and shifted 310
    /// units left, so index 2 lands at (-310, -220).
    /// </summary>
    private void HistoryCardRowS(UIBig2CardItem item, int index, string card)
    {
        bool have = false;
        item = null;
        for (int i = 0; i < cardItemS.Length; i++)
        {
            if (cardItemS[i].gameObject.activeSelf && cardItemS[i].mCurNum == index)
            {
                have = true;
                break;
            }
        }
        if (!have)
        {
            for (int i = 0; i < cardItemS.Length; i++)
            {
                if (!cardItemS[i].gameObject.activeSelf)
                {
                    item = cardItemS[i];
                    break;
                }
            }
            if (item != null && card != "0" && card != string.Empty && card != null)
            {
                item.gameObject.SetActive(true);
                startIdx = index * -110;
                maxHight = startIdx * -1 + 100;
                item.SetItem(card, index);
                item.GetComponent<RectTransform>().anchoredPosition = new Vector2(-310, startIdx);
            }
        }
    }

    private static void OnPageShowComplete()
    {
    }

    private void OnEnable()
    {
        mCloseMask.onClick.AddListener(BackOnClick);
        mCloseButton.onClick.AddListener(BackOnClick);
        mTapBarChat.onClick.AddListener(TapBarChatOnClick);
        mTapBarGameMove.onClick.AddListener(TapBarGameMoveOnClick);

        mCloseMaskS.onClick.AddListener(BackOnClick);
        mCloseButtonS.onClick.AddListener(BackOnClick);
        mTapBarChatS.onClick.AddListener(TapBarChatOnClick);
        mTapBarGameMoveS.onClick.AddListener(TapBarGameMoveOnClick);
    }

    /// <summary>
    /// Closes the page and sends the id through SendChatMsg with false. It differs from
    /// OpenEmoJItem only by that flag and the missing close sound.
    /// </summary>
    public void OpenCommonEmoJItem(GameObject go, string id)
    {
        PageManager.ClosePage(PageManager.Game14ChatPageName);
        LMMonoSingleton<LobbyManager>.GetInstance().SendChatMsg(false, id);
    }

    public void UpdateView()
    {
        // The content root's y position is used as the scroll offset, and negative values count as
        // 0.
        float scrollY = mPlayerRootObj.transform.localPosition.y;
        // The float is cast to int before the integer division. For example, scrollY 215.5 gives
        // 215 / 70 = 3, so entries 3 through 16 are in the window.
        int startIndex = (int)(scrollY < 0 ? 0 : scrollY) / 70;
        int endIndex = startIndex + 14;

        // Only the first out-of-window row in each pool is released per call, so stale rows free
        // up one per ten frames. Only the first 10 items of each pool are checked, so each pool
        // needs at least 10.
        for (int i = 0; i < 10; i++)
        {
            int index = objItem[i].mCurNum;
            if (index < startIndex || index >= endIndex)
            {
                objItem[i].gameObject.SetActive(false);
                break;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            int index = cardItem[i].mCurNum;
            if (index < startIndex || index >= endIndex)
            {
                cardItem[i].gameObject.SetActive(false);
                break;
            }
        }

        // Once the history reaches 100 entries, every row in both pools is released on each pass
        // and placed again by the loop below.
        if (mShowContentList.Count >= 100)
        {
            for (int i = 0; i < 10; i++)
            {
                cardItem[i].gameObject.SetActive(false);
                objItem[i].gameObject.SetActive(false);
            }
        }

        UIBig2GameMoveItem text = null;
        UIBig2CardItem card = null;
        string moveItem = null;
        // Entries containing "?" are drawn as card rows, and all others as text rows. The window
        // holds 14 entries, but each pool has 10 rows, so entries beyond the free rows wait for
        // later passes.
        for (int i = (startIndex < 0 ? 0 : startIndex); i < mShowContentList.Count && i < endIndex; i++)
        {
            moveItem = mShowContentList[i];
            if (moveItem.Contains("?"))
            {
                HistoryCardRow(card, i, moveItem);
            }
            else
            {
                HistoryTextRow(text, i, moveItem);
            }
        }
        // The content height is at least 563. For example, 5 entries give 360, which stays at 563.
        // 10 entries give 10 * 70 + 10 = 710, which is at least 563, so the height is 710.
        mPlayerRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(300, (mShowContentList.Count * 70 + 10 < 563) ? 563 : mShowContentList.Count * 70 + 10);
    }

    public void UpdateViewS()
    {
        float scrollY = mPlayerRootObjS.transform.localPosition.y;
        // Portrait rows are 110 units tall. For example, scrollY 500 gives 500 / 110 = 4, so the
        // window covers entries 4 through 17.
        int startIndex = (int)(scrollY < 0 ? 0 : scrollY) / 110;
        int endIndex = startIndex + 14;

        for (int i = 0; i < 10; i++)
        {
            int index = objItemS[i].mCurNum;
            if (index < startIndex || index >= endIndex)
            {
                objItemS[i].gameObject.SetActive(false);
                break;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            int index = cardItemS[i].mCurNum;
            if (index < startIndex || index >= endIndex)
            {
                cardItemS[i].gameObject.SetActive(false);
                break;
            }
        }

        // The same 100-entry rule as in UpdateView applies to the portrait pools.
        if (mShowContentList.Count >= 100)
        {
            for (int i = 0; i < 10; i++)
            {
                cardItemS[i].gameObject.SetActive(false);
                objItemS[i].gameObject.SetActive(false);
            }
        }

        UIBig2GameMoveItem text = null;
        UIBig2CardItem card = null;
        string moveItem = null;
        for (int i = (startIndex < 0 ? 0 : startIndex); i < mShowContentList.Count && i < endIndex; i++)
        {
            moveItem = mShowContentList[i];
            if (moveItem.Contains("?"))
            {
                HistoryCardRowS(card, i, moveItem);
            }
            else
            {
                HistoryTextRowS(text, i, moveItem);
            }
        }
        // For example, 12 entries give 12 * 110 + 10 = 1330, which is at least 920, so the height
        // is 1330.
        mPlayerRootObjS.GetComponent<RectTransform>().sizeDelta = new Vector2(300, (mShowContentList.Count * 110 + 10 < 920) ? 920 : mShowContentList.Count * 110 + 10);
    }

    /// <summary>
    /// Plays the close sound, closes the page and sends the id through SendChatMsg with true.
    /// </summary>
    public void OpenEmoJItem(GameObject go, string itemId)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game4Sounds.BigTwo_Close));

        PageManager.ClosePage(PageManager.Game14ChatPageName);
        LMMonoSingleton<LobbyManager>.GetInstance().SendChatMsg(true, itemId);
    }

    /// <summary>
    /// Public so it can be called from outside as well as from the tab button. Unlike the chat tab,
    /// it resets both history scrolls.
    /// </summary>
    public void TapBarGameMoveOnClick()
    {
        chatBtn = false;
        mChatTransFather.gameObject.SetActive(false);
        mGameMoveTransFather.gameObject.SetActive(true);
        // For a vertical ScrollRect, a normalized position of 0 is the bottom, so the newest
        // entries show.
        mGameMoveScroll.verticalNormalizedPosition = 0;
        mChatTransFatherS.gameObject.SetActive(false);
        mGameMoveTransFatherS.gameObject.SetActive(true);
        mGameMoveScrollS.verticalNormalizedPosition = 0;
        OnPageToggle(chatBtn);
    }

    /// <summary>
    /// 游戏内交互
    /// </summary>
    private void TapBarChatOnClick()
    {
        chatBtn = true;
        mChatTransFather.gameObject.SetActive(true);
        mGameMoveTransFather.gameObject.SetActive(false);

        mChatTransFatherS.gameObject.SetActive(true);
        mGameMoveTransFatherS.gameObject.SetActive(false);

        OnPageToggle(chatBtn);
    }

    private void BottomContent()
    {
        int count = mShowContentList.Count;
        // The landscape view shows 560 units. For example, 10 entries give 700 - 560 = 140, and 8
        // or fewer entries stay at 0.
        mPlayerRootObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, count * 70 > 560 ? count * 70 - 560 : 0);
        // In portrait, the last rows fill the 920-unit view the same way. For example, 10
        // entries give 1100 - 920 = 180, and 8 or fewer stay at 0.
        mPlayerRootObjS.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, count * 110 > 920 ? count * 110 - 920 : 0);
    }

    #region 旧页面

    /// <summary>
    /// This is the landscape text-row version of HistoryCardRow. It uses UpdateItem and puts rows
    /// 60 units right of the card column.
    /// </summary>
    private void HistoryTextRow(UIBig2GameMoveItem item, int index, string card)
    {
        bool have = false;
        item = null;
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].gameObject.activeSelf && objItem[i].mCurNum == index)
            {
                have = true;
                break;
            }
        }
        if (!have)
        {
            for (int i = 0; i < objItem.Length; i++)
            {
                if (!objItem[i].gameObject.activeSelf)
                {
                    item = objItem[i];
                    break;
                }
            }
            if (item != null && card != "0" && card != string.Empty && card != null)
            {
                item.gameObject.SetActive(true);
                // Index 5, for example, goes to y = -350, with maxHight 450.
                startIdx = index * -70;
                maxHight = startIdx * -1 + 100;

                item.UpdateItem(card, index);
                item.GetComponent<RectTransform>().anchoredPosition = new Vector2(60, startIdx);
            }
        }
    }
    #endregion

}
