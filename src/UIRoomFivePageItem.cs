/*
 * Drives one row of the room list. BindData copies a RoomInfo into the labels, picks a play or
 * view button and formats the history. It also stores the game and room ids that the click
 * handlers send later. Start hooks the join and history buttons, and OnDestroy unhooks them.
 */
using UnityEngine;
using UnityEngine.UI;
using Game6;

public class UIRoomFivePageItem : MonoBehaviour
{
    [SerializeField]
    private Text mNoText;
    [SerializeField]
    private Text mNameText;
    [SerializeField]
    private Text mHistoryText;
    [SerializeField]
    private Text mMoneyText;
    [SerializeField]
    private Button mJoinButton;

    [SerializeField]
    private Sprite mBtnRedSprite;
    [SerializeField]
    private Sprite mBtnGraySprite;

    private int mGameId;
    private int mRoomId;
    private int mCurTextCount;

    public UIRoomFivePage.RoomInfo RoomInfo { get; set; }
    public int[] FlyPosIds { get; private set; }

    //卡牌类型标示
    private string[] cardType = new string[]
                    {
                    "FUL","FUL",
                    "4K","STR",
                    "5K",
                    "ROYAL","HROYAL"
                    };

    private void Start()
    {
        //注册点击事件
        registerEvents();
    }

    void OnDestroy()
    {
        // Listeners are removed before the fields are cleared, because UnRegEvents dereferences
        // mJoinButton and mHistoryText.
        UnRegEvents();

        mNoText = null;
        mNameText = null;
        mJoinButton = null;

        FlyPosIds = null;
    }

    /// <summary>
    /// 虚化
    /// </summary>
    public void SetItemHide(bool isshow)
    {
        // The argument sets the Bkg image's enabled flag directly, so true shows it. OnhideBtn
        // does the same, and IsItemShow reads the flag back.
        Image imgBkg = transform.Find("Bkg").GetComponent<Image>();
        imgBkg.enabled = isshow;
    }

    public bool IsItemShow()
    {
        Image imgBkg = transform.Find("Bkg").GetComponent<Image>();
        return imgBkg.enabled;
    }

    /// <summary>
    /// 注册点击事件
    /// </summary>
    private void registerEvents()
    {
        mJoinButton.onClick.AddListener(OnJoinButtonHandler);
        // The history click target is the Button on mHistoryText's parent, not on the text itself.
        mHistoryText.transform.parent.GetComponent<Button>().onClick.AddListener(OnHistButtonHandleButton);
    }

    private void OnEnable()
    {
    }

    public void OnhideBtn(bool showBackground)
    {
        Image bkgImage = transform.Find("Bkg").GetComponent<Image>();
        bkgImage.enabled = showBackground;
    }
    public void BindData(int gameId, UIRoomFivePage.RoomInfo fiveInfo)
    {
        mCurTextCount = 0;
        mGameId = gameId;
        mRoomId = fiveInfo.roomId;
        mNoText.text = fiveInfo.roomId.ToString();
        // An empty controlSeatName shows the localized play label on the red sprite. Otherwise the
        // row shows the view label on the gray sprite along with the seat name.
        if (string.IsNullOrEmpty(fiveInfo.controlSeatName))
        {
            mJoinButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_PLAY);//字典表配置
            mJoinButton.GetComponent<Image>().sprite = mBtnRedSprite;
            mNameText.text = string.Empty;
        }
        else
        {
            mJoinButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_VIEW);//字典表配置
            mJoinButton.GetComponent<Image>().sprite = mBtnGraySprite;
            mNameText.text = fiveInfo.controlSeatName;
        }
        mMoneyText.text = UtilityMethodCollection.ToMoneyString((double)fiveInfo.jackpot);
        //重新格式化history row
        string bigText = string.Empty;
        string smallText = string.Empty;
        string tmp = string.Empty;
        // gameHistory must be non-null. Entries with t of 2 are skipped, t of 1 goes to the small
        // half and any other t to the big half. A c of 9 or more is wrapped in red. For example,
        // {t 0, c 9} and {t 1, c 7} give "<color=#FF0000FF>STR </color> / FUL ".
        if (fiveInfo.gameHistory.Length > 0)
        {
            for (int i = 0; i < fiveInfo.gameHistory.Length; i++)
            {
                if (fiveInfo.gameHistory[i].t == 2)
                {
                    continue;
                }

                // cardType is indexed by c minus 6, so only c from 6 to 12 is valid (6 and 7 give
                // FUL, 12 gives HROYAL). Any other c throws IndexOutOfRangeException.
                tmp = cardType[((fiveInfo.gameHistory[i].c - 6))] + " ";
                if (fiveInfo.gameHistory[i].t == 1)//small
                {
                    if (fiveInfo.gameHistory[i].c >= 9)
                    {
                        smallText += "<color=#FF0000FF>" + tmp + "</color>";
                    }
                    else
                    {
                        smallText += tmp;
                    }
                }
                else
                {
                    if (fiveInfo.gameHistory[i].c >= 9)
                    {
                        bigText += "<color=#FF0000FF>" + tmp + "</color>";
                    }
                    else
                    {
                        bigText += tmp;
                    }
                }
            }
        }


        mHistoryText.text = bigText + " / " + smallText;

        RoomInfo = fiveInfo;
    }
    private void OnHistButtonHandleButton()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game6Sounds.SevenPoker_CLICK));//播放按钮点击声音

        string historyPage = UIGame6Config.S_GAME6_HISTORYPAGE;
        // The page name is the path after its last '/', such as "Game6HistoryPage". OpenPage is
        // called only when IsPageOpen reports that name, and the page then loads this row's room
        // history.
        GameObject obj = PageManager.IsPageOpen(historyPage.Substring(historyPage.LastIndexOf('/') + 1)) ? PageManager.OpenPage(historyPage, false) : null;
        if (obj != null)
        {
            UIGame30HistoryPage game30HistoryPage = obj.GetComponent<UIGame30HistoryPage>();
            if (game30HistoryPage != null)
            {
                game30HistoryPage.InitHistory(mRoomId);
            }
        }

    }
    private void OnJoinButtonHandler()
    {
        Debug.Log("enter room : " + this.name);
        //播放操作按钮声音
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game6Sounds.SevenPoker_CLICK));//播放按钮点击声音

        // Uses the ids stored by BindData, so a row must be bound before its join button is
        // clicked. The ids are sent as strings.
        LMMonoSingleton<LobbyManager>.GetInstance().EnterRoomRequest(mGameId.ToString(), mRoomId.ToString(), -1L);

    }

    /// <summary>
    /// 解绑事件
    /// </summary>
    private void UnRegEvents()
    {
        mJoinButton.onClick.RemoveListener(OnJoinButtonHandler);
        mHistoryText.transform.parent.GetComponent<Button>().onClick.RemoveListener(OnHistButtonHandleButton);
    }
}
