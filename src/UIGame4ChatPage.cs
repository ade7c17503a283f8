/*
 * A Unity panel with two tabs: a chat tab of emote and quick-phrase buttons, and a tab that lists
 * game moves. An outside caller runs SetData, which picks the tab and stores the caller's move
 * list. It also renders that list, creates one item per emote and quick phrase from LobbyManager,
 * and slides the panel in. Update then re-renders the move text every 10th frame when the list has
 * changed. Clicking an item or closing the panel closes the page through PageManager, and
 * switching tabs refreshes this panel and its sibling object.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;
/// <summary>
/// 游戏中聊天页面、
/// </summary>
public class UIGame4ChatPage : MonoBehaviour {
    /// <summary>
    /// Panel body that slides in and out; it moves vertically when the object's name ends in "v",
    /// and horizontally otherwise.
    /// </summary>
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
    Toggle mTapBarChat;//聊天

    [SerializeField]
    Toggle mTapBarGameMove;//当局动态

    [SerializeField]
    Text mGameMoveText;

    [SerializeField]
    ScrollRect mGameMoveScroll;

    /// <summary>
    /// Holds the caller's list by reference, so changes made to that list after SetData are picked
    /// up by the polling in Update.
    /// </summary>
    List<string> mOriginalGameMoveList;

    ///8个表情的文件名
    [SerializeField]
    Sprite[] mEmojItemSprite;

    /// <summary>
    /// Snapshot of the source list as of the last rebuild; UpdateGameMove compares against it to
    /// detect changes.
    /// </summary>
    List<string> mShowContentList = new List<string>();

    private void UpdateGameMove(bool checkChanged = true)
    {
        // When checkChanged is true, the text is rebuilt only if the shown list differs from the source
        // list in count or in any entry, so the polling in Update costs a comparison rather than a
        // string rebuild.
        if (checkChanged)
        {
            bool changed = false;
            if (mShowContentList.Count == mOriginalGameMoveList.Count)
            {
                for (int i = 0; i < mShowContentList.Count; ++i)
                {
                    if (mShowContentList[i] != mOriginalGameMoveList[i])
                    {
                        changed = true; break;
                    }
                }
            }
            else
            {
                changed = true;
            }
            if (!changed) { return; }
        }

        // Copying the entries, rather than sharing the list, is what lets later edits to the
        // source show up as differences.
        mShowContentList.Clear();
        mShowContentList.AddRange(mOriginalGameMoveList);

        string text = string.Empty;
        // Only the newest MAX_LENGTH entries are shown: with 200 entries start is 20 and entries
        // 20 to 199 are joined, while with 50 entries start is 0.
        int start = mShowContentList.Count > MAX_LENGTH ? mShowContentList.Count - MAX_LENGTH : 0;
        for (int i = start; i < mShowContentList.Count; ++i)
        {
            text += mShowContentList[i] + "\n";
        }
        mGameMoveText.text = text;
        // Sets the text height to its preferredHeight and keeps its width, so the scroll content
        // fits all the lines.
        mGameMoveText.GetComponent<RectTransform>().sizeDelta = new Vector2(mGameMoveText.GetComponent<RectTransform>().sizeDelta.x, mGameMoveText.preferredHeight);
    }


    void OnEnable()
    {
        // Listeners are added on enable and removed in OnDisable, so disabling and enabling the
        // panel again does not register them twice.
        mCloseMask.onClick.AddListener(onClickCloseButton);
        mCloseButton.onClick.AddListener(onClickCloseButton);

        mTapBarChat.onValueChanged.AddListener(TapBarChatValueChanged);
    }

    void OnDestroy()
    {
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
    }

    public static string[] CARD_TYPE_SHOW = new string[] { "♦", "♥", "♣", "♠" };
    /// <summary>
    /// Caps how many move lines UpdateGameMove joins into the text.
    /// </summary>
    public static int MAX_LENGTH = 180;

    /// <summary>
    /// Quick phrases are sent with isEmoj false and emotes with true; the panel is closed before
    /// the message is sent.
    /// </summary>
    public void OnClickConstantItem(GameObject sender, string msg)
    {
        SoundManager.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
        PageManager.ClosePage(PageManager.GetGame4ChatPagePath());
        LobbyManager.GetInstance().SendChatMsg(false, msg);
    }


    //此方法由外界调用
    public void SetData(List<string> msgList, bool isChatTrue)
    {
        //未登陆情况下逻辑
        if (!LoginManager.GetInstance().LoginSucceed())
        {
            // Without a login, the chat tab is hidden and the move tab is forced on.
            isChatTrue = false;
            mTapBarChat.gameObject.SetActive(false);
        }
        if (isChatTrue)//赋值给聊天
        {
            mTapBarChat.isOn = true;
            mTapBarGameMove.isOn = false;
        }
        else//赋值给动态信息
        {
            mTapBarChat.isOn = false;
            mTapBarGameMove.isOn = true;

        }


        mOriginalGameMoveList = msgList;
        // Passing false forces a rebuild and fills the snapshot, so the first poll in Update finds
        // nothing changed.
        UpdateGameMove(false);
        //表情相关
        List<ChatEmojItem> temp1 = LobbyManager.GetInstance().GetChatEmotionItems("4");
        for (int i = 0; i < temp1.Count; i++)
        {
            GameObject mInstance1 = GameObject.Instantiate(mEmotionPrefabObj);
            if (mInstance1 != null)
            {
                mInstance1.transform.SetParent(mEmotionRootObj.transform);
                mInstance1.transform.localScale = new Vector3(1, 1, 1);
                mInstance1.transform.localPosition = Vector3.zero;

                UIGame4ChatEmotionItem mUiEmopj = mInstance1.GetComponent<UIGame4ChatEmotionItem>();
                if (mUiEmopj != null)
                {
                    // mFather gives each spawned item a way back to this page; the emote items
                    // also get the shared sprite array.
                    mUiEmopj.mFather = this;
                    mUiEmopj.SetData(temp1[i], mEmojItemSprite);
                }
            }
        }

        //简短语句相关
        List<ChatCommonItem> temp2 = LobbyManager.GetInstance().GetChatCommonItems("4");
        for (int i = 0; i < temp2.Count; i++)
        {
            GameObject mInstance1 = GameObject.Instantiate(mShorMsgPrefabObj);
            if (mInstance1 != null)
            {
                mInstance1.transform.SetParent(mShorMsgRootObj.transform);
                mInstance1.transform.localScale = new Vector3(1, 1, 1);
                mInstance1.transform.localPosition = Vector3.zero;

                UIGame4ChatShortMsgItem mUiEmopj = mInstance1.GetComponent<UIGame4ChatShortMsgItem>();
                if (mUiEmopj != null)
                {
                    mUiEmopj.mFather = this;
                    mUiEmopj.SetData(temp2[i]);
                }
            }
        }
        // The name test ignores case. Vertical panels slide to y 244 and horizontal ones to x
        // -358, both over 0.4 s after a 0.1 s delay.
        if (gameObject.name.ToLower().EndsWith("v"))
        {
            mRootImage.rectTransform.DOAnchorPosY(244, 0.4f).SetDelay(0.1f).SetEase(Ease.OutExpo).OnComplete(() => { });
        }
        else
        {
            mRootImage.rectTransform.DOAnchorPosX(-358, 0.4f).SetDelay(0.1f).SetEase(Ease.OutExpo).OnComplete(() => { });
        }

        // Runs after the toggle states are set, so the matching content root is shown.
        SetTapContentShow();
    }

    public void OnClickEmoItem(GameObject sender, string msg)
    {
        // Emotes are sent with the first argument true, and the page is closed before sending.
        PageManager.ClosePage(PageManager.GetGame4ChatPagePath());
        LobbyManager.GetInstance().SendChatMsg(true, msg);
    }

    void OnDisable()
    {
        mCloseMask.onClick.RemoveListener(onClickCloseButton);
        mCloseButton.onClick.RemoveListener(onClickCloseButton);
        mTapBarChat.onValueChanged.RemoveListener(TapBarChatValueChanged);
    }

    void onClickCloseButton()
    {
        SoundManager.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
        // The close slide mirrors the opening (y -244, or x -778 in 0.25 s). The page closes only
        // in OnComplete, so the slide finishes first.
        if (gameObject.name.ToLower().EndsWith("v"))
        {
            mRootImage.rectTransform.DOAnchorPosY(-244, 0.4f).SetEase(Ease.OutExpo).OnComplete(() =>
            {
                PageManager.ClosePage(PageManager.GetGame4ChatPagePath());
            });
        }
        else
        {
            mRootImage.rectTransform.DOAnchorPosX(-778, 0.25f).SetEase(Ease.OutExpo).OnComplete(() => { PageManager.ClosePage(PageManager.GetGame4ChatPagePath()); });
        }
    }

    /// <summary>
    /// Also called by name through SendMessage from the sibling's TapBarChatValueChanged, so
    /// renaming it would silently stop that refresh.
    /// </summary>
    internal void SetTapContentShow()
    {
        if (mTapBarChat.isOn)
        {
            // The button on UIGame4Root is shown only while the chat tab is active.
            UIGame4Root.Get().ShowMengmonTowerButton(true);
            mChatTransFather.gameObject.SetActive(true);
            mGameMoveTransFather.gameObject.SetActive(false);
        }
        else
        {
            UIGame4Root.Get().ShowMengmonTowerButton(false);
            mChatTransFather.gameObject.SetActive(false);
            mGameMoveTransFather.gameObject.SetActive(true);
            // A normalized position of 0 scrolls to the bottom, where the newest move lines are.
            mGameMoveScroll.verticalNormalizedPosition = 0;
        }
    }

    public void TapBarChatValueChanged(bool isOn)
    {
        int siblingIndex = (this.gameObject.transform.GetSiblingIndex());
        // Index 1 - siblingIndex assumes the parent holds exactly two children with this object at index
        // 0 or 1; the other one is told to refresh its tab content as well.
        this.gameObject.transform.parent.GetChild(1 - siblingIndex).SendMessage("SetTapContentShow");
        SetTapContentShow();

    }

    void Start()
    {

    }
    void Update()
    {
        // Polls every 10th frame for changes to the move list passed in through SetData;
        // mOriginalGameMoveList stays null until SetData runs, so the comparison in UpdateGameMove
        // needs SetData to have been called first.
        if (Time.frameCount % 10 == 0)
        {
            UpdateGameMove(true);
        }
    }
}
