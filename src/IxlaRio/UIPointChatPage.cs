/*
 * Runs an in-game chat panel with two tabs. One tab holds emotion and short-message buttons that
 * send a chat and close the page; the other shows a scrolling log of game moves. InitPointChatPage
 * must run first: it picks the tab, keeps a reference to the caller's move list, fills both button
 * grids and slides the panel in. Element 0 of that shared list is a status flag. Setting it to
 * UnDone makes Update rebuild the log text on the next frame, and the rebuild sets it back to
 * Done. Switching tabs also refreshes the sibling page instance through SendMessage.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
    public class UIPointChatPage : MonoBehaviour
    {
        [SerializeField]
        private Image mRootImage;
        [SerializeField]
        private Button mCloseButton;
        [SerializeField]
        private Button mCloseMask;
        //表情的缓存父节点
        [SerializeField]
        private GameObject mEmotionRootObj;
        //单个表情道具
        [SerializeField]
        private GameObject mEmotionPrefabObj;
        //短语的缓存父节点
        [SerializeField]
        private GameObject mShorMsgRootObj;
        //单个短语的道具
        [SerializeField]
        private GameObject mShorMsgPrefabObj;
        [SerializeField]
        private GameObject mChatTransFather;
        [SerializeField]
        private GameObject mGameMoveTransFather;
        [SerializeField]
        private Toggle mTapBarChat;
        [SerializeField]
        private Toggle mTapBarGameMove;
        [SerializeField]
        private Text mGameMoveText;
        [SerializeField]
        private ScrollRect mGameMoveScroll;
        [SerializeField]
        private Sprite[] mEmojItemSprite;
        [SerializeField]
        private GameObject[] selectLine;
        [SerializeField]
        private GameObject mShugang;//数杠
        [SerializeField]
        private GameObject mOnlyChatText;

        public static string[] CARD_TYPE_SHOW = new string[]
       {
            "♦",
            "♥",
            "♣",
            "♠"
       };
        /// <summary>
        /// Lists with at most this many entries are appended incrementally. Longer lists are read
        /// as a wrapped buffer whose entry at this index holds the starting position.
        /// </summary>
        private const int MAX_GAME_MOVE_INDEX = 190;
        /// <summary>
        /// This is the caller's own list, not a copy. Index 0 holds a MOVE_LIST_STATE name, and
        /// moves start at index 1.
        /// </summary>
        private List<string> mOriginalGameMoveList;
        /// <summary>
        /// Kept between rebuilds so that its previous count tells BuildGameMoveText which lines are
        /// already in the text.
        /// </summary>
        private List<string> mShowContentList = new List<string>();
        /// <summary>
        /// How far the text's preferred height exceeds the scroll view's height; it is positive
        /// only when the text is taller.
        /// </summary>
        private float mGameMoveTextHeight;

        /// <summary>
        /// Written into element 0 of the move list as its ToString name and compared as a string.
        /// </summary>
        public enum MOVE_LIST_STATE
        {
            UnDone = 0,
            Done   = 1,
        }

        public void OnClickEmotionItem(GameObject item, string content)
        {
            // An emotion sends with true and plays the close sound. A short message sends with
            // false and plays no sound. Both close the page before sending.
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.PointSoundRes.DOMINO_CLOSE));
            PageManager.ClosePage(PageManager.GetGame5ChatPagePath());
            LobbyManager.GetInstance().SendChatMsg(true, content);
        }

        public void OnClickShortMsgItem(GameObject item, string content)
        {
            PageManager.ClosePage(PageManager.GetGame5ChatPagePath());
            LobbyManager.GetInstance().SendChatMsg(false, content);
        }

        private void OnDestroy()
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

        private void Start()
        {
        }

        private void Update()
        {
            // This reads the list every frame, so it relies on InitPointChatPage having stored it.
            // Each UnDone mark causes one rebuild, because UpdateTapGameMove resets the flag to
            // Done.
            if (mOriginalGameMoveList[0] == MOVE_LIST_STATE.UnDone.ToString())
            {
                UpdateTapGameMove(true);
            }
        }

        //初始化本页面
        public void InitPointChatPage(List<string> gameMoveStrList, bool isShowChat)
        {
            // With chat turned off, the chat tab is forced off and both tab toggles and mShugang
            // are hidden. mOnlyChatText is shown and both selection lines are switched on.
            if (!LoginManager.GetInstance().IsShowChatGame5())
            {
                isShowChat = false;
                mTapBarChat.gameObject.SetActive(false);
                mShugang.SetActive(false);
                selectLine[0].SetActive(true);
                selectLine[1].SetActive(true);
                mOnlyChatText.SetActive(true);
                mTapBarGameMove.gameObject.SetActive(false);
            }
            else
            {
                mShugang.SetActive(true);
                mOnlyChatText.SetActive(false);
                mTapBarGameMove.gameObject.SetActive(true);
            }

            if (isShowChat)
            {
                mTapBarChat.isOn = true;
                mTapBarGameMove.isOn = false;
            }
            else
            {
                mTapBarChat.isOn = false;
                mTapBarGameMove.isOn = true;
            }
            // Keeps the reference so that later changes made by the caller, including the status
            // flag, are seen by Update.
            mOriginalGameMoveList = gameMoveStrList;
            // The first build appends every move after whatever mGameMoveText already shows.
            UpdateTapGameMove(false);

            // Each item gets this page as mFather, plus its data and the sprite set. Short
            // messages below are handled the same way without sprites.
            List<ChatEmojItem> mEmotionItemDataList = LobbyManager.GetInstance().GetChatEmotionItems("4");
            for (int i = 0; i < mEmotionItemDataList.Count; i++)
            {
                GameObject tempEmotionItem = GameObject.Instantiate(mEmotionPrefabObj);
                if (tempEmotionItem != null)
                {
                    tempEmotionItem.transform.SetParent(mEmotionRootObj.transform);
                    tempEmotionItem.transform.localScale = new Vector3(1f, 1f, 1f);
                    tempEmotionItem.transform.localPosition = Vector3.zero;
                    UIPointChatEmotionItem mEmotionItem = tempEmotionItem.GetComponent<UIPointChatEmotionItem>();
                    if (mEmotionItem != null)
                    {
                        mEmotionItem.mFather = this;
                        mEmotionItem.SetItemData(mEmotionItemDataList[i], mEmojItemSprite);
                    }
                }
            }

            //查找本地表情短文本数据
            List<ChatCommonItem> mPointCommonMsgItemList = LobbyManager.GetInstance().GetChatCommonItems("4");
            for (int i = 0; i < mPointCommonMsgItemList.Count; i++)
            {
                GameObject tempShorMsgItem = GameObject.Instantiate(mShorMsgPrefabObj);
                if (tempShorMsgItem != null)
                {
                    tempShorMsgItem.transform.SetParent(mShorMsgRootObj.transform);
                    tempShorMsgItem.transform.localScale = new Vector3(1f, 1f, 1f);
                    tempShorMsgItem.transform.localPosition = Vector3.zero;
                    UIPointChatShortMsgItem mShorMsgItem = tempShorMsgItem.GetComponent<UIPointChatShortMsgItem>();
                    if (mShorMsgItem != null)
                    {
                        mShorMsgItem.mFather = this;
                        mShorMsgItem.SetItemData(mPointCommonMsgItemList[i]);
                    }
                }
            }

            // If the GameObject's name ends in "v" in any case, the panel slides along Y;
            // otherwise it slides along X. Either way it moves to anchor 0 over 0.4 s after a 0.1
            // s delay.
            if (gameObject.name.ToLower().EndsWith("v"))
            {
                mRootImage.rectTransform.DOAnchorPosY(0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(delegate ()
                 {
                 });
            }
            else
            {
                mRootImage.rectTransform.DOAnchorPosX(0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(delegate ()
                {
                });
            }
            // Runs after the toggles are set above, so the visible content matches the chosen tab.
            SetTapContentShow();
        }

        // 添加监听
        private void OnEnable()
        {
            // Listeners are added here and removed in OnDisable, so enabling the page again does
            // not register them twice. Only the chat toggle is observed; SetTapContentShow reads
            // its isOn to handle both states.
            mCloseMask.onClick.AddListener(OnClickCloseButton);
            mCloseButton.onClick.AddListener(OnClickCloseButton);
            mTapBarChat.onValueChanged.AddListener(OnSwitchTapBarChat);
        }

        // 移除监听
        private void OnDisable()
        {
            mCloseMask.onClick.RemoveListener(OnClickCloseButton);
            mCloseButton.onClick.RemoveListener(OnClickCloseButton);
            mTapBarChat.onValueChanged.RemoveListener(OnSwitchTapBarChat);
        }

        private void SetTapContentShow()
        {
            if (mTapBarChat.isOn)
            {
                // panIsCanTouch receives true for the chat tab and false for the move tab.
                RootForIxlaRio.Get().panIsCanTouch(true);
                mChatTransFather.gameObject.SetActive(true);
                mGameMoveTransFather.gameObject.SetActive(false);
                // The selection lines swap only when both tabs are shown. With mOnlyChatText
                // active, they stay as InitPointChatPage set them.
                if (!mOnlyChatText.activeSelf)
                {
                    selectLine[0].SetActive(false);
                    selectLine[1].SetActive(true);
                }
            }
            else
            {
                RootForIxlaRio.Get().panIsCanTouch(false);
                mChatTransFather.gameObject.SetActive(false);
                mGameMoveTransFather.gameObject.SetActive(true);
                // A normalized position of 0 scrolls to the bottom, where the newest moves were
                // appended.
                mGameMoveScroll.verticalNormalizedPosition = 0;
                if (!mOnlyChatText.activeSelf)
                {
                    selectLine[0].SetActive(true);
                    selectLine[1].SetActive(false);
                }
            }
        }

        //关闭页面
        private void OnClickCloseButton()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.PointSoundRes.DOMINO_CLOSE));
            float rootWidth = mRootImage.rectTransform.sizeDelta.x;
            float rootHeight = mRootImage.rectTransform.sizeDelta.y;
            // The page closes only when the slide-out tween completes. The tween lasts 0.4 s when
            // the name ends in "v" and 0.25 s otherwise.
            if (gameObject.name.ToLower().EndsWith("v"))
            {
                mRootImage.rectTransform.DOAnchorPosY(-rootWidth, 0.4f).SetEase(Ease.OutQuad).OnComplete(delegate ()
                {
                    PageManager.ClosePage(PageManager.GetGame5ChatPagePath());
                });
            }
            else
            {
                mRootImage.rectTransform.DOAnchorPosX(-rootHeight, 0.25f).SetEase(Ease.OutQuad).OnComplete(delegate ()
                {
                    PageManager.ClosePage(PageManager.GetGame5ChatPagePath());
                });
            }
        }

        // 切换页签时,同时刷新相邻页面的显示
        public void OnSwitchTapBarChat(bool isShowChat)
        {
            // This expects this page and one other to be children 0 and 1 of the same parent. 1 -
            // index picks the other one, so index 0 gives child 1. SendMessage reaches
            // SetTapContentShow even though it is private.
            int siblingIndex = gameObject.transform.GetSiblingIndex();
            transform.parent.GetChild(1 - siblingIndex).SendMessage("SetTapContentShow");
            SetTapContentShow();
        }

        //UI更新游戏过程记录
        private void FitGameMoveText()
        {
            // The text rect is resized to its preferred height so that every line fits.
            mGameMoveText.GetComponent<RectTransform>().sizeDelta = new Vector2(mGameMoveText.GetComponent<RectTransform>().sizeDelta.x, mGameMoveText.preferredHeight);
            float textHeight = mGameMoveText.preferredHeight;
            float contentTextHeight = mGameMoveScroll.GetComponent<RectTransform>().sizeDelta.y;
            mGameMoveTextHeight = textHeight - contentTextHeight;
            // For example, text 900 high in a 600-high scroll view gets local y 300. The
            // two-argument Vector3 constructor also sets z to 0.
            if (mGameMoveTextHeight > 0)
            {
                mGameMoveText.GetComponent<RectTransform>().localPosition = new Vector3(mGameMoveText.GetComponent<RectTransform>().localPosition.x, mGameMoveTextHeight);
            }
        }

        //自动刷新记录
        private void UpdateTapGameMove(bool isRefresh = true)

        {
            // The flag is set to Done before rebuilding, so Update skips further rebuilds until
            // something marks the list UnDone again.
            mOriginalGameMoveList[0] = MOVE_LIST_STATE.Done.ToString();
            BuildGameMoveText();
            FitGameMoveText();
        }


        private void BuildGameMoveText()
        {
            int lastCount = mShowContentList.Count;
            mShowContentList.Clear();

            int tempLength = 0;
            if (mOriginalGameMoveList.Count <= MAX_GAME_MOVE_INDEX)
            {
                // Starts at 1 to skip the status flag.
                for (int i = 1; i < mOriginalGameMoveList.Count; i++)
                {
                    mShowContentList.Add(mOriginalGameMoveList[i]);
                }
                tempLength = mShowContentList.Count;
            }
            else
            {
                // int.Parse throws FormatException if this entry is not an integer. For example, a
                // value of 50 copies indices 50..190 (141 lines) and then 1..49 (49 lines), giving
                // 190 lines in total. tempLength 190 and lastCount 0 then write all of them.
                int tempIndex = int.Parse(mOriginalGameMoveList[MAX_GAME_MOVE_INDEX]);
                for (int ik = tempIndex; ik <= MAX_GAME_MOVE_INDEX; ik++)
                {
                    mShowContentList.Add(mOriginalGameMoveList[ik]);
                }
                for (int ik = 1; ik < tempIndex; ik++)
                {
                    mShowContentList.Add(mOriginalGameMoveList[ik]);
                }
                lastCount = 0;
                tempLength = MAX_GAME_MOVE_INDEX;
            }

            string tempStr = string.Empty;
            // Only lines not written before are taken. For example, with lastCount 5 and a list of
            // 8 entries, the show list holds 7, so jk runs over 5 and 6, which are the moves at
            // list indices 6 and 7.
            for (int jk = lastCount; jk < tempLength; jk++)
            {
                tempStr = tempStr + mShowContentList[jk] + "\n";
            }


            // A short list appends its new lines, while a wrapped list replaces the whole text.
            if (mOriginalGameMoveList.Count <= MAX_GAME_MOVE_INDEX)
                mGameMoveText.text += tempStr;
            else
                mGameMoveText.text = tempStr;
        }
    }
}
