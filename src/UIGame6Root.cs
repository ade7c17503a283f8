using Game6;
using Game6Proto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game-6 table: the chips in the machine, the cash beside it, the action bar and the game's
/// pages. The bar's clicks become game messages of game "6"; the answers the server pushes under
/// the same sub-commands update the amounts, the cards, the ball, the bar and the pages.
/// </summary>
public class UIGame6Root : MonoBehaviour
{
    /// <summary>A player plays the machine; a watcher only looks on.</summary>
    public enum UserRole
    {
        Player,
        Watcher,
    }

    /// <summary>The chip exchange's direction: cash to chips, or chips back to coins.</summary>
    public enum ChangeType
    {
        ToChip,
        AddCoin,
    }

    /// <summary>The game's sub-commands, sent and answered under the same number; Result is only pushed.</summary>
    public enum SubCmd
    {
        Fold = 1,
        Save = 2,
        FullHouse = 3,
        Refresh = 4,
        Bet = 5,
        CoinIn = 6,
        CoinOut = 7,
        Result = 8,
    }

    private const string GameId = "6";

    [SerializeField] private UIGame6UserBar mUserBar;
    [SerializeField] private Text mCreditText;
    [SerializeField] private Text mCashText;
    [SerializeField] private Text mCardText;
    [SerializeField] private Text mNoticeText;
    [SerializeField] private Image mSportImage;
    [SerializeField] private Text mSportText;
    [SerializeField] private Sprite[] mSportSprites;
    [SerializeField] private Button mRulesButton;
    [SerializeField] private Button mBackButton;

    private int logicSeq;
    private UserRole mRole;
    private int mRatio;
    private int mUnit;
    private long mCredit;
    private bool mInRound;

    public static UIGame6Root Get()
    {
        return FindObjectOfType<UIGame6Root>();
    }

    public int GetLogicSeq()
    {
        return logicSeq;
    }

    private void Awake()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body room = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnter();
        mRole = (UserRole)room.role;
        mRatio = room.ratio;
        mUnit = room.unit;
        mCredit = room.credit;
        foreach (SubCmd sub in System.Enum.GetValues(typeof(SubCmd)))
        {
            GameSocketManager.AddMessageHandle(GameId, (int)sub, OnAnswer);
        }
        mRulesButton.onClick.AddListener(() => PageManager.OpenOrCloseOpenPanel(UIGame6Config.S_GAME6_RULERPAGE));
        mBackButton.onClick.AddListener(OnBack);
    }

    private void Start()
    {
        mUserBar.Init(mRole);
        EndRound(false);
        ShowTable();
    }

    private void OnDestroy()
    {
        foreach (SubCmd sub in System.Enum.GetValues(typeof(SubCmd)))
        {
            GameSocketManager.RemoveMessageHandle(GameId, (int)sub, OnAnswer);
        }
    }

    /// <summary>The amounts; for a player also full house and the coin buttons, which follow the round and the chips.</summary>
    private void ShowTable()
    {
        mCreditText.text = UtilityMethodCollection.ToMoneyString((double)mCredit);
        mCashText.text = UtilityMethodCollection.ToMoneyString((double)Cash());
        if (mRole == UserRole.Player)
        {
            mUserBar.ShowFulButton(!mInRound);
            mUserBar.ShowCoinButton(false, true, mInRound ? 3 : mCredit > 0 ? 2 : 1);
        }
    }

    /// <summary>Leaves the table for the lobby; game 6 has no leave message to send.</summary>
    private void OnBack()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON_BACK);
        LMMonoSingleton<LobbyManager>.GetInstance().SetRoomEnter(null);
        ClientStateMachine.ChangeState("CStateHome");
    }

    private long Cash()
    {
        return LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
    }

    private void Send(SubCmd sub, string data)
    {
        PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, GameId, (int)sub, data);
    }

    /// <summary>Sends a bet or fold (the bar passes its sub-command) when the machine holds chips.</summary>
    public bool SendWithChips(int subCmd)
    {
        if (mCredit <= 0)
        {
            return false;
        }
        Send((SubCmd)subCmd, string.Empty);
        return true;
    }

    public void ClickSaveEvent()
    {
        Send(SubCmd.Save, string.Empty);
    }

    public void ClickCashReFerash()
    {
        Send(SubCmd.Refresh, string.Empty);
    }

    /// <summary>Full house is asked on the message page; OK sends it.</summary>
    public void ClickOpenFullHouse()
    {
        OpenMessage(MESSAGE_BOX_TYPE.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_FULLHOUSE_ASK), b =>
        {
            PageManager.ClosePage(UIGame6Config.S_GAME6_TISHIPAGE);
            if (b == GAME_MSGBOX_BTN_TYPE.OK)
            {
                Send(SubCmd.FullHouse, string.Empty);
            }
        });
    }

    /// <summary>The chip exchange: cash into chips (coin in), or the machine's chips out (coin out).</summary>
    public void ClickOpenExChangeEvent(ChangeType type)
    {
        GameObject page = PageManager.OpenPage(UIGame6Config.S_GAME6_CHIPSPAGE, false);
        page.GetComponent<UIGame6ButChipsPage>().OpenBuyChipPage(mRatio, mUnit, type == ChangeType.ToChip ? Cash() : mCredit, type == ChangeType.ToChip ? 1 : 2);
    }

    /// <summary>Coin in of a number of exchange units.</summary>
    public void SendCoinIn(int count)
    {
        Send(SubCmd.CoinIn, count.ToString());
    }

    public void SendCoinOut(int count)
    {
        Send(SubCmd.CoinOut, count.ToString());
    }

    public void ShowInsuffiientText(string text)
    {
        PageManager.OpenPage(UIGame6Config.S_GAME6_TIPSPAGE, false).GetComponent<UIGame6TipsPage>().OpenTipsPage(text);
    }

    /// <summary>The part of a broadcast that is for game 6.</summary>
    public void ShowNotice(string text)
    {
        mNoticeText.text = text;
    }

    private void OpenMessage(MESSAGE_BOX_TYPE type, string text, GameCallback callback)
    {
        GameObject page = PageManager.OpenPage(UIGame6Config.S_GAME6_TISHIPAGE, false);
        page.GetComponent<UIGame6TishiPage>().OpenMessageBox(type, LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_NOTICE_TITLE), text, callback);
    }

    /// <summary>
    /// An answer: a refusal shows its error; otherwise the chips and cash it carries are kept, its
    /// cards shown, and the bar set for the deal (bet and fold slide in a second later), the result
    /// (save after a win) or the end of a round.
    /// </summary>
    private void OnAnswer(JsonTextMessage message)
    {
        SC_GAME6 answer = message.Parse<SC_GAME6>();
        SC_GAME6_body body = answer.body;
        logicSeq = body.logicSeq;
        if (!body.result)
        {
            int key;
            string text = int.TryParse(body.errmsg, out key) ? LMMonoSingleton<LocManager>.GetInstance().GetText((KEY)key) : body.errmsg;
            OpenMessage(MESSAGE_BOX_TYPE.enMessageBoxType_OK, text, b => PageManager.ClosePage(UIGame6Config.S_GAME6_TISHIPAGE));
            return;
        }
        if (body.credit >= 0)
        {
            mCredit = body.credit;
        }
        if (body.cash >= 0)
        {
            LMMonoSingleton<LoginManager>.GetInstance().SetAllCoin(body.cash);
        }
        if (body.cards != null)
        {
            mCardText.text = UIGame6Config.GetPokerString(body.cards);
        }
        switch ((SubCmd)answer.subcmd)
        {
            case SubCmd.Bet:
                mInRound = true;
                if (mRole == UserRole.Player)
                {
                    mUserBar.HideBFButton();
                    mUserBar.ShowBetFoldButtonAfterSendCard();
                }
                break;
            case SubCmd.Result:
                ShowSport(body.sport);
                EndRound(body.win > 0);
                break;
            case SubCmd.Fold:
            case SubCmd.Save:
                EndRound(false);
                break;
        }
        ShowTable();
    }

    /// <summary>Between rounds a player is offered bet, or save after a win, and fold is not; a watcher nothing.</summary>
    private void EndRound(bool won)
    {
        mInRound = false;
        if (mRole != UserRole.Player)
        {
            return;
        }
        mUserBar.HideBFButton();
        if (won)
        {
            mUserBar.ShowSaveButton();
        }
        else
        {
            mUserBar.ShowBFButton();
        }
    }

    /// <summary>The ball of a result: its image and colour by UIGame6Config's blocks, and its number.</summary>
    private void ShowSport(int sport)
    {
        int num;
        int symbol;
        Color color;
        UIGame6Config.GetSportModeImage(sport, out num, out symbol, out color);
        mSportImage.gameObject.SetActive(symbol > 0);
        if (symbol > 0)
        {
            mSportImage.sprite = mSportSprites[symbol - 1];
            mSportImage.color = color;
        }
        mSportText.text = num > 0 ? num.ToString() : string.Empty;
    }
}
