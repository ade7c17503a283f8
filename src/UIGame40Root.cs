/*
 * Drives a lottery game screen. On start it registers for room-status, reconnect and debug-revert
 * events and two socket replies, then parses the room's status JSON into dropdown rows and one
 * instantiated game per row. The lists options, record and allGame stay index-aligned, so the
 * dropdown value, currentItem and a record entry all refer to the same game. Most button handlers
 * forward to the GameIDManager on allGame[currentItem]. Bet results and back-to-lobby replies are
 * re-sent as a debug-revert event so their logic sequence can be checked before they are
 * processed, and the odds and discount helpers read the room whose roomType equals curGameId.
 */
using DG.Tweening;

using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Firebase.Messaging;


public class UIGame40Root : MonoBehaviour
{
    [HideInInspector]
    public enum KeyState
    {
        down,
        up
    }

    [HideInInspector]
    public enum BtnState
    {
        num,
        bet
    }

    /// <summary>
    /// Event ids used both to add and to remove listeners; OnBetRes and OnBackLobby also re-send
    /// socket replies under EVT_DEBUG_REVERT.
    /// </summary>
    const int EVT_ROOM_STATUS = (int)GlobalEvent.RoomStatus;
    const int EVT_DEBUG_REVERT = (int)GlobalEvent.DebugRevert;
    const int EVT_RECONNECT = (int)GlobalEvent.DownLinkReconnect;

    /// <summary>
    /// Command numbers on the "40" socket channel; OnDebugRevert switches on the same values stored
    /// in DebugRevertInfo.cmd.
    /// </summary>
    const int CMD_BET_RES = 1;
    const int CMD_BACK_LOBBY = 12;

    //资源数据
    public Sprite[] betNums;


    /// <summary>
    /// Prefabs picked in CreateGames: a game id above 2 selects AllGame[id] directly, while ids up
    /// to 2 select by row position k-1.
    /// </summary>
    [SerializeField]
    GameObject[] AllGame;


    [Space(10)]
    [Header("Vertical")]
    public GameObject imageMask;
    [SerializeField]
    Text myName;
    [SerializeField]
    Text myCoin;

    [SerializeField]
    Image myHead;

    [SerializeField]
    Button btnBack;

    [SerializeField]
    GameObject keysObj;

    [SerializeField]
    GameObject gamePage;


    /// <summary>
    /// Holds only the most recent instance made in CreateGames; the lasting references are kept in
    /// allGame.
    /// </summary>
    private GameObject gameItem;

    [SerializeField]
    Transform gameMiddle;

    //按钮事件，游戏切换
    [SerializeField]
    Dropdown dropDown;
    //记录当前显示的        
    int currentItem;
    //ALLGame储存相应数量的Game


    List<GameObject> allGame = new List<GameObject>();


    //遮罩
    [SerializeField]
    GameObject imgMask;
    //小游戏页面
    [SerializeField]
    UILotteryPage smallGamePage;


    /// <summary>
    /// Last parsed room status; its roomLists feed the timer, odds and discount lookups, and it is
    /// replaced by each LoadGameStatus and DownLinkReconnect.
    /// </summary>
    LotteryProto.SC_SUBS_GAME_STATUS gameStatus = new LotteryProto.SC_SUBS_GAME_STATUS();

    /// <summary>
    /// Game id per dropdown row, in the same order as options and allGame; the grouped 4D rows all
    /// share the id speace4D, so ids can repeat.
    /// </summary>
    List<int> record = new List<int>();
    List<string> options = new List<string>();

    /// <summary>
    /// Set by SelectGame and by dropdown changes in Update; GetSpecialOdds, GetRoomOdds and
    /// calcDiscount match it against roomType.
    /// </summary>
    [HideInInspector]
    public int curGameId = -1;


    [HideInInspector]
    public KeyState keyData;

    [HideInInspector]
    public BtnState btnData;

    [HideInInspector]
    public int curCountryId;

    /// <summary>
    /// Loaded from PlayerPrefs in Start and used as the record id of every grouped 4D/3D/2D row.
    /// </summary>
    [HideInInspector]
    public int speace4D;

    [HideInInspector]
    public int mutily;

    /// <summary>
    /// Sequence of the last accepted status or bet result; ProcessNeedRevertGame compares incoming
    /// sequences with it and sets it to -1 when it asks for a revert.
    /// </summary>
    int mLogicSeq;

    /// <summary>
    /// Assigned in Awake, so GetInstance returns null before any instance has awoken and the most
    /// recently awoken one afterwards.
    /// </summary>
    private static UIGame40Root _instance;

    //上期金额
    [SerializeField]
    LastAmountManager lastAmount;

    /// <summary>
    /// currentItem must index allGame, which stays empty until LoadGameStatus has built the games.
    /// </summary>
    public void btnSubPageALLBetVLogic()
    {
        Debug.Log("提交 所有押注");
        allGame[currentItem].GetComponent<GameIDManager>().SubmitAllBets();
    }

    public void SubmitAllBets()
    {
        Debug.Log("提交 所有押注");
        allGame[currentItem].GetComponent<GameIDManager>().SubmitAllBets();
    }


    public void BTN_Play_Enter(int index) //get匹配数字
    {
        allGame[currentItem].GetComponent<GameIDManager>().SetCurrentBet(index);
    }

    public void SetCurrentBet(int ball)
    {
        allGame[currentItem].GetComponent<GameIDManager>().SetCurrentBet(ball);
    }


    /// <summary>
    /// Does nothing when no room-enter reply is cached. Otherwise it rebuilds rows and games from
    /// the status JSON, then gives each game the country, unique id and date plus the timing of its
    /// own room.
    /// </summary>
    private void LoadGameStatus()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body sc = LobbyManager.GetInstance().GetRoomEnter();
        if (sc != null)
        {
            if (sc.isReconnect)
            {
                GameObject tipsObj = PageManager.OpenPage(PageManager.GetTipsPagePath(), false);
                if (tipsObj != null)
                {
                    UITipsPage tips = tipsObj.GetComponent<UITipsPage>();
                    if (tips != null)
                    {
                        tips.ShowUITips(LocManager.GetInstance().GetText(KEY.KEY_GAME4_REVERT_OVER), 1f);
                    }
                }
            }

            // fixRoomPrivate is a JSON string; its logicSeq becomes the baseline that later bet
            // results are checked against.
            gameStatus = JsonUtility.FromJson<LotteryProto.SC_SUBS_GAME_STATUS>(sc.roomInfo.fixRoomPrivate);
            mLogicSeq = gameStatus.logicSeq;
            curCountryId = gameStatus.countryType;

            myCoin.text = UtilityMethodCollection.ToMoneyString((double)LoginManager.GetInstance().GetAccountBaseInfo().coin);

            myName.text = LoginManager.GetInstance().GetAccountBaseInfo().name;

            // A reload replaces the rows and games instead of adding them again; the game shown stays shown.
            bool shown = currentItem < allGame.Count && allGame[currentItem].activeSelf;
            // Destroy removes the old games only at the end of the frame, so the lists are cleared
            // right away to keep old and new entries from mixing.
            foreach (GameObject old in allGame)
            {
                Destroy(old);
            }
            allGame.Clear();
            options.Clear();
            record.Clear();
            // The dropdown's own list is cleared too, otherwise AddOptions below would append to
            // the previous rows.
            dropDown.options.Clear();

            // The quick bet row (id 14) is always added first, so index 0 is that game; upPanel
            // and the room-type fan-out below depend on allGame[0].
            AddGameOption(14);

            //逻辑判断是否加数据，

            for (int a = 0; a < gameStatus.roomLists.Length; a++)
            {
                // One call per room; ids 0 to 2 all fold into the single 4D/3D/2D group inside
                // AddGameOption.
                AddGameOption(gameStatus.roomLists[a].roomType);

            }


            // The games are built from record after every option has been added.
            CreateGames();
            //下拉框增加内容

            dropDown.AddOptions(options);
            // The same index is shown again; if the rebuilt list is shorter, nothing is shown.
            // Example: index 3 was visible and five games exist now, so index 3 becomes visible
            // again.
            if (shown && currentItem < allGame.Count)
            {
                allGame[currentItem].SetActive(true);
            }

            // Each game gets the timing of the first room whose roomType equals its curRoomType;
            // games with no matching room get only Live_NextLogic.
            for (int j = 0; j < allGame.Count; j++)
            {
                //要提前保存GameID的其他数据，例如country等数据
                allGame[j].GetComponent<GameIDManager>().Live_NextLogic(gameStatus.countryType, gameStatus.gameUniqueId, gameStatus.dateStr);
                for (int a = 0; a < gameStatus.roomLists.Length; a++)
                {
                    if (allGame[j].GetComponent<GameIDManager>().curRoomType == gameStatus.roomLists[a].roomType)
                    {
                        allGame[j].GetComponent<GameIDManager>().LiveGameTime(gameStatus.roomLists[a]);



                        // Rooms of types 8 to 12 also pass their timing to allGame[0], so the
                        // quick bet game receives one LiveGameTime call per such room.
                        if (gameStatus.roomLists[a].roomType == 10 || gameStatus.roomLists[a].roomType == 8 || gameStatus.roomLists[a].roomType == 9 || gameStatus.roomLists[a].roomType == 11 || gameStatus.roomLists[a].roomType == 12)
                        {
                            allGame[0].GetComponent<GameIDManager>().LiveGameTime(gameStatus.roomLists[a]);
                        }

                        break;
                    }
                }
            }

        }


    }

    /// <summary>
    /// Listeners and socket handlers are registered before LoadGameStatus, so events that arrive
    /// once the games exist are not missed.
    /// </summary>
    void Start()
    {
        //遮罩关闭
        imageMask.GetComponent<Button>().onClick.AddListener(closeImg);

        GameManager.GetInstance().curFunction = GameFunction.enFunc_Lottery;

        // PlayerPrefs.GetInt returns 0 when the key is absent, which matches neither 1 nor 2 in
        // AddGameOption.
        speace4D = PlayerPrefs.GetInt("Special4D");

        GlobalEventNotify.GetInstance().AddListener(EVT_ROOM_STATUS, onRoomStatus);

        GlobalEventNotify.GetInstance().AddListener(EVT_DEBUG_REVERT, OnDebugRevert);

        GlobalEventNotify.GetInstance().AddListener(EVT_RECONNECT, DownLinkReconnect);
        // Both replies go through OnBetRes and OnBackLobby, which re-send them as EVT_DEBUG_REVERT
        // for the sequence check.
        GameSocketManager.AddMessageHandle("40", CMD_BET_RES, OnBetRes);
        GameSocketManager.AddMessageHandle("40", CMD_BACK_LOBBY, OnBackLobby);
        LoadGameStatus();
    }
    //遮罩关闭事件
    private void closeImg()
    {
        // Runs on each click of the mask's own button and tells the current game that the mask was
        // closed.
        imageMask.SetActive(false);
        allGame[currentItem].GetComponent<GameIDManager>().OnMaskClosed();
    }

    /// <summary>
    /// Shows the mask, seeds System.Random from the first four bytes of a new Guid so every call
    /// gets a fresh seed, and passes r.Next(0, 9), a value from 0 to 8 since the upper bound is
    /// exclusive, to BetHash.
    /// </summary>
    public void RandomBet()
    {
        imageMask.gameObject.SetActive(true);
        var guidbyte = System.Guid.NewGuid().ToByteArray();

        // 使用这个Guid的byte[]来产生一个随机数种子
        int seed = BitConverter.ToInt32(guidbyte, 0);
        System.Random r = new System.Random(seed);
        int id;
        id = r.Next(0, 9);
        allGame[currentItem].GetComponent<GameIDManager>().BetHash(id);
    }

    void Update()
    {
        // The dropdown is polled every frame; a change is detected as dropDown.value differing
        // from currentItem.
        if (currentItem != dropDown.value)
        //监听到dropDown发生变化
        {
            // The old game is hidden and its bet cancelled when the new row has another id, or
            // when the current id is speace4D. Example: rows 1 and 2 both hold speace4D; moving
            // from 1 to 2 fails the first test but passes the second, so row 1 is still hidden.
            if (curGameId != record[dropDown.value] || curGameId == speace4D)
            {
                allGame[currentItem].SetActive(false);
                allGame[currentItem].GetComponent<GameIDManager>().CancelCurrentBet();
                downPanel();
            }

            //此时说明选择的游戏不一样

            currentItem = dropDown.value;
            curGameId = record[dropDown.value];
            allGame[currentItem].SetActive(true);

        }


    }
    /// <summary>
    /// These two only forward to the keypad component on keysObj.
    /// </summary>
    public void deleteFrequencyNum()
    {
        keysObj.GetComponent<UIGame40Keys>().deleteFrequencyNum();
    }

    public void clearFrequencyNum()
    {
        keysObj.GetComponent<UIGame40Keys>().clearFrequencyNum();
    }
    void OnDestroy()
    {
        // Event listeners are removed only when the notifier already exists, checked without
        // creating it; the socket handlers and mask listener are removed in every case.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstance().RemoveListener(EVT_ROOM_STATUS, onRoomStatus);

            GlobalEventNotify.GetInstance().RemoveListener(EVT_DEBUG_REVERT, OnDebugRevert);

            GlobalEventNotify.GetInstance().RemoveListener(EVT_RECONNECT, DownLinkReconnect);

        }
        GameSocketManager.RemoveMessageHandle("40", CMD_BET_RES, OnBetRes);
        GameSocketManager.RemoveMessageHandle("40", CMD_BACK_LOBBY, OnBackLobby);
        imageMask.GetComponent<Button>().onClick.RemoveListener(closeImg);

    }
    void OnEnable()
    {
        // Paired with OnDisable, so the back button has exactly one listener while this object is
        // enabled.
        btnBack.GetComponent<Button>().onClick.AddListener(onClickBack);
    }

    void OnDisable()
    {
        btnBack.GetComponent<Button>().onClick.RemoveListener(onClickBack);
    }

    public void upPanel()
    {
        // keyData keeps the tween from restarting when the keypad is already up. It slides to y 40
        // over 0.5 s, and only the quick bet game at index 0 also shows imgMask and passes true to
        // Create_FrequencyNum.
        if (keyData != KeyState.up)
        {
            keyData = KeyState.up;
            keysObj.GetComponent<RectTransform>().DOAnchorPosY(40, 0.5f); //设置动画40的位置
            if (currentItem == 0)
            {
                imgMask.gameObject.SetActive(true);
                keysObj.GetComponent<UIGame40Keys>().Create_FrequencyNum(true);
            }
            else
            {
                keysObj.GetComponent<UIGame40Keys>().Create_FrequencyNum(false);
            }

        }
    }

    public void downPanel()
    {
        // Same guard as upPanel, sliding the keypad to y -195 over 0.5 s.
        if (keyData != KeyState.down)
        {
            keyData = KeyState.down;
            keysObj.GetComponent<RectTransform>().DOAnchorPosY(-195, 0.5f);
        }
    }


    private void onClickBack()
    {
        // Cancels the bet and lowers the keypad before switching pages, so no pending bet or
        // raised keypad is left when the game is opened again.
        allGame[currentItem].SetActive(false);
        allGame[currentItem].GetComponent<GameIDManager>().CancelCurrentBet();
        downPanel();
        smallGamePage.gameObject.SetActive(true);
        gamePage.SetActive(false);
    }

    public void SelectGame(int index)
    {
        // An index below 3 stands for the grouped 4D rows: it looks up speace4D, with row 1 as a
        // fallback, while larger values are used as the game id itself.
        if (index < 3)
        {
            currentItem = 1;
            curGameId = speace4D;
        }
        else
        {
            curGameId = index;
        }
        // The first row with a matching id sets both dropDown.value and currentItem, so Update
        // sees no change. Example: record [14, 1, 1, 1, 5] and SelectGame(5) picks row 4; with no
        // match currentItem keeps its earlier value.
        for (int i = 0; i < record.Count; i++)
        {
            if (curGameId == record[i])
            {
                dropDown.value = i;
                currentItem = i;
                break;
            }
        }
        allGame[currentItem].SetActive(true);
        gamePage.SetActive(true);
    }

    private void ProcessBackLobby(LotteryProto.SC_SUBS_ROOM_BACKLOBBY operation)
    {
        // A failed reply is only logged; nothing else changes.
        if (operation.result == false)
        {
            Debug.LogError("当前无法退出退出房间" + operation.ToString());
            return;
        }

        // Only acts when the leaving player is the local account; a jetton at or below -999999999
        // leaves the coin unchanged.
        if (LoginManager.GetInstance().mAccountBaseInfo.id.CompareTo(operation.levelPlayerId) == 0)
        {
            if (operation.jetton > -999999999)
            {
                LoginManager.GetInstance().SetAllCoin(operation.jetton);
            }
            LobbyManager.GetInstance().SetRoomEnter(null);

            // The state changes only when the last state is CStateGame. An empty or "0" reason
            // leaves the back reason empty, numeric text is read as a KEY and localised, and any
            // other text is stored as it came.
            if (ClientStateMachine.GetLastState() == "CStateGame")
            {//状态已经是Game，所以直接退出
                ClientStateMachine.ChangeState("CStateHome", false);
                LobbyManager.GetInstance().SetBackReason(string.Empty);
                if (!string.IsNullOrEmpty(operation.reason) && operation.reason != "0")
                {
                    int reasonIndex = 0;
                    bool isNum = Int32.TryParse(operation.reason, out reasonIndex);
                    if (isNum)
                    {
                        LobbyManager.GetInstance().SetBackReason(LocManager.GetInstance().GetText((KEY)reasonIndex));
                    }
                    else
                    {
                        LobbyManager.GetInstance().SetBackReason(operation.reason);
                    }
                }
                Debug.LogError("backReason444:" + LobbyManager.GetInstance().GetBackReason() + ":");
            }
        }

    }

    private void ProcessBetResult(LotteryProto.SC_SUBS_SEND_BET pin)
    {
        // On success the pending bet is cleared and the bet list page is filled from the reply; on
        // failure the error text is shown as a tip.
        if (pin.isOk)
        {
            allGame[currentItem].GetComponent<GameIDManager>().CancelCurrentBet();
            var uigame = PageManager.OpenPage(PageManager.LotteryBetListName, false);
            if (uigame != null)
            {
                var comp = uigame.GetComponent<UILotteryDetailsPage>();
                if (comp != null)
                {
                    comp.setUIData(pin);
                }
            }
        }
        else
        {
            Debug.LogError("当前接收的错误信息为：" + pin.error);
            UIGame40Root.GetInstance().ShowTips(pin.error);
        }
    }

    void DownLinkReconnect(int operation, object orgData)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body sc = LobbyManager.GetInstance().GetRoomEnter();
        if (sc == null)
        {
            return;
        }
        var roomInfo = sc.roomInfo;

        // gameStatus is overwritten even when the reload is skipped below.
        gameStatus = JsonUtility.FromJson<LotteryProto.SC_SUBS_GAME_STATUS>(roomInfo.fixRoomPrivate);
        // A reconnect whose non-zero sequence equals mLogicSeq skips the rebuild. Example:
        // mLogicSeq 7 and status 7 returns here; status 8 rebuilds every game.
        if (sc.isReconnect && gameStatus.logicSeq != 0 && gameStatus.logicSeq == mLogicSeq)
        {
            return;
        }

        Debug.Log("断线重连+++++++++++++");
        LoadGameStatus();
    }

    /// <summary>
    /// Forwards to the current game's AutoBet, exactly as AutoBet below does.
    /// </summary>
    public void BTN_Play_Shift(bool toggle)
    {
        allGame[currentItem].GetComponent<GameIDManager>().AutoBet(toggle);
    }

    public void AutoBet(bool xz)
    {
        allGame[currentItem].GetComponent<GameIDManager>().AutoBet(xz);
    }


    private void CreateGames()
    {
        // One instance per record entry keeps allGame aligned with the dropdown rows. Example:
        // record [14, 1, 1, 1, 5] uses prefabs 14, 0, 1, 2 and 5.
        for (int k = 0; k < record.Count; k++)
        {
            if (record[k] <= 2)
            {
                gameItem = Instantiate(AllGame[k - 1], gameMiddle);
            }
            else
            {
                gameItem = Instantiate(AllGame[record[k]], gameMiddle);
            }
            // Every instance gets the same local position and unit scale under gameMiddle.
            gameItem.GetComponent<RectTransform>().localPosition = new Vector2(-1.5f, -45f);
            gameItem.transform.localScale = new Vector3(1f, 1f, 1f);
            
            allGame.Add(gameItem);
            // Each game starts hidden; Update, SelectGame or LoadGameStatus makes one visible.
            gameItem.SetActive(false);
            if (gameItem.GetComponent<GameIDManager>() != null)
            {
                gameItem.GetComponent<GameIDManager>().setMultpleChoiceInterface(record[k]);
            }
        }
    }


    void onRoomStatus(int operation, object orgData)
    {
        // Every room-status event rebuilds all rows and games from the cached room-enter reply.
        LoadGameStatus();
    }

    public void ShowTips(string msg)
    {
        GameObject tipsObj = PageManager.OpenPage(PageManager.GetTipsPagePath(), false);
        if (tipsObj != null)
        {
            UITipsPage tips = tipsObj.GetComponent<UITipsPage>();
            if (tips != null)
            {
                tips.ShowUITips(msg, 1f);
            }
        }
    }

    /// <summary>
    /// Ids 3 to 14 get a fixed label and one row. Ids 0 to 2 and unknown ids leave the name blank,
    /// which adds the 4D group: "4D/3D/2D" only when speace4D is 1 or 2, then the two KOMBINASI
    /// rows, all recorded as speace4D.
    /// </summary>
    private void AddGameOption(int id)
    {
        string name = " ";
        switch (id)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
            case 3:
                name = "COLOK JITU";
                break;
            case 4:
                name = "COLOK BEBAS";
                break;
            case 5:
                name = "COLOK BEBAS 2D";
                break;
            case 6:
                name = "COLOK NAGA";
                break;
            case 7:
                name = "SHIO";
                break;
            case 8:
                name = "TENGAH TEPI";
                break;
            case 9:
                name = "DASAR";
                break;
            case 10:
                name = "50-50";
                break;
            case 11:
                name = "SILANG HOMO";
                break;
            case 12:
                name = "KEMBANG KEMPIS";
                break;
            case 13:
                name = "KOMBINASI";
                break;
            case 14:
                {
                    name = "QUICK BET";
                    break;
                }
        }
        if (name == " " || (id == 1 && id == 2))
        {
            // Once the group exists, later blank-name ids add nothing, so the group appears once
            // however many such rooms arrive.
            if (options.Contains("4D/3D/2D KOMBINASI"))
            {
                return;
            }
            else
            {
                if (speace4D == 1)
                {
                    options.Add("4D/3D/2D");
                    record.Add(speace4D);
                    Debug.Log("11111111111");
                }
                else if (speace4D == 2)
                {
                    options.Add("4D/3D/2D");
                    record.Add(speace4D);
                    Debug.Log("222222222222");
                }
                options.Add("4D/3D/2D KOMBINASI");
                options.Add("2D KOMBINASI");
                record.Add(speace4D);
                record.Add(speace4D);
            }
        }
        else if (name != " ")
        {
            options.Add(name);
            record.Add(id);
        }
    }

    /// <summary>
    /// Narrows by room, then by betType, then by the specalNum string, and the first match at each
    /// level wins. Odds are stored scaled by 10000, so 25000 yields 2.5; a missing betType or
    /// number also returns 0.
    /// </summary>
    public double GetSpecialOdds(int post, string calid)
    {
        double money = 0;
        for (int i = 0; i < gameStatus.roomLists.Length; i++)
        {
            // The current game id is matched against roomType. If nothing matches, 0 is returned.
            if (curGameId == gameStatus.roomLists[i].roomType)
            {
                for (int j = 0; j < gameStatus.roomLists[i].specailOdds.Length; j++)
                {
                    if (post == gameStatus.roomLists[i].specailOdds[j].betType)
                    {
                        for (int y = 0; y < gameStatus.roomLists[i].specailOdds[j].detail.Length; y++)
                        {
                            if (calid == gameStatus.roomLists[i].specailOdds[j].detail[y].specalNum)
                            {
                                money = gameStatus.roomLists[i].specailOdds[j].detail[y].odds / 10000f;
                                break;
                            }
                        }

                        break;
                    }
                }
                break;
            }
        }
        return money;
    }

    private bool ProcessNeedRevertGame(int seq)
    {
        Debug.LogError("ISEQ:" + seq + ":" + mLogicSeq);
        // Accepts a sequence equal to mLogicSeq or one or two above it. Example: with mLogicSeq 5,
        // values 5, 6 and 7 are stored, while 4 or 8 resets mLogicSeq to -1 and schedules a revert
        // 2 s of real time ahead.
        if (mLogicSeq != seq && mLogicSeq != seq - 1 && mLogicSeq != seq - 2)
        {
            Debug.LogError("ProcessNeedRevertGame:" + seq + ":" + mLogicSeq);
            mLogicSeq = -1;
            GameSocketManager.createRevertGameTimer(Time.realtimeSinceStartup + 2.0f);
            GameSocketManager.dealRevertGameTimer();
            return true;
        }
        mLogicSeq = seq;
        return false;
    }

    /// <summary>
    /// Returns the instance stored in Awake.
    /// </summary>
    public static UIGame40Root GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Returns 0 for a non-positive coin or bet and when no room matches. The loop does not break,
    /// so the last matching room wins. Example with disc_normal 500 and betNum 100: a non-negative
    /// multiplier gives 5, and multiplier -2 gives (-200 + 100) × 0.05 = -5.
    /// </summary>
    public double calcDiscount(int coinNum, int betNum, int multiplier = 1)
    {
        if (coinNum <= 0 || betNum <= 0)
        {
            Debug.Log("钱数或者类型不正确");
            return 0;
        }
        double totalDissNum = 0;

        for (int i = 0; i < gameStatus.roomLists.Length; i++)
        {
            if (curGameId == gameStatus.roomLists[i].roomType)
            {
                if (multiplier < 0)
                {
                    totalDissNum = (betNum * multiplier + betNum) * (gameStatus.roomLists[i].disc.disc_normal / 10000f);
                }
                else
                {
                    totalDissNum = betNum * (gameStatus.roomLists[i].disc.disc_normal / 10000f);
                }
            }
        }
        return totalDissNum;
    }

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Computed in int arithmetic, then widened to double. With a negative step, base = BetMon ×
    /// step + BetMon and the result is base × (1 - multiplier): BetMon 100, step -2, multiplier 3
    /// gives -100 - (-300) = 200. Otherwise 100 with multiplier 3 gives -200.
    /// </summary>
    public double calcBet(int BetMon, int bwhite_stepMon, int multiplier)
    {
        if (BetMon <= 0)
        {
            return 0;
        }

        double total = 0;
        if (bwhite_stepMon < 0)
        {
            total = BetMon * bwhite_stepMon + BetMon - (BetMon * bwhite_stepMon + BetMon) * multiplier;
        }
        else
        {
            total = BetMon - BetMon * multiplier;
        }

        return total;
    }

    /// <summary>
    /// Same routing as SetNumOrBet: btnData picks between SetNum and SetBetCount, and ShowChips
    /// switches it to bet.
    /// </summary>
    public void BTN_Play_Shift(int index) //get匹配数字
    {
        if (btnData == BtnState.num)
        {
            allGame[currentItem].GetComponent<GameIDManager>().SetNum(index);
        }
        else
        {
            allGame[currentItem].GetComponent<GameIDManager>().SetBetCount(index);
        }
    }

    public void SetNumOrBet(int index)
    {
        if (btnData == BtnState.num)
        {
            allGame[currentItem].GetComponent<GameIDManager>().SetNum(index);
        }
        else
        {
            allGame[currentItem].GetComponent<GameIDManager>().SetBetCount(index);
        }
    }

    /// <summary>
    /// Searches the given roomType and returns a new empty roomOdds, not null, when no room or bet
    /// type matches.
    /// </summary>
    public LotteryProto.roomOdds GetOdds(int betType, int roomType) //传入小游戏类型
    {
        LotteryProto.roomOdds info = new LotteryProto.roomOdds();
        for (int i = 0; i < gameStatus.roomLists.Length; i++)
        {
            if (roomType == gameStatus.roomLists[i].roomType)
            {
                for (int j = 0; j < gameStatus.roomLists[i].odds.Length; j++)
                {
                    if (betType == gameStatus.roomLists[i].odds[j].betType)
                    {
                        info = gameStatus.roomLists[i].odds[j];
                        break;
                    }
                }
                break;
            }
        }
        return info;
    }

    /// <summary>
    /// Same lookup as GetOdds, but the room is chosen by curGameId.
    /// </summary>
    public LotteryProto.roomOdds GetRoomOdds(int betType)
    {
        LotteryProto.roomOdds info = new LotteryProto.roomOdds();
        for (int i = 0; i < gameStatus.roomLists.Length; i++)
        {
            if (curGameId == gameStatus.roomLists[i].roomType)
            {
                for (int j = 0; j < gameStatus.roomLists[i].odds.Length; j++)
                {
                    if (betType == gameStatus.roomLists[i].odds[j].betType)
                    {
                        info = gameStatus.roomLists[i].odds[j];
                        break;
                    }
                }
                break;
            }
        }
        return info;
    }

    public void setBetHash()
    {
        allGame[currentItem].GetComponent<GameIDManager>().setBetHash();
    }


    void OnDebugRevert(int operation, object orgData)
    {
        // The explicit cast throws if the event carries any other type.
        DebugRevertInfo dbInf = (DebugRevertInfo)orgData;
        bool needRevert = false;

        Debug.Log("显示当前的CMD" + dbInf.cmd);
        // The first pass checks the sequence of bet results only; back-to-lobby replies skip the
        // check.
        switch ((int)dbInf.cmd)
        {
            case CMD_BET_RES:
                needRevert = ProcessNeedRevertGame(dbInf.betBody.logicSeq);
                break;
            case CMD_BACK_LOBBY:
                break;
        }
        // When a revert was requested, the message is dropped and the game waits for the revert
        // instead.
        if (needRevert)
        {
            return;
        }


        switch ((int)dbInf.cmd)
        {
            case CMD_BET_RES:
                ProcessBetResult(dbInf.betBody);
                break;
            case CMD_BACK_LOBBY:
                ProcessBackLobby(dbInf.rBody);
                break;
        }
    }

    public int GetLogicSeq()
    {
        return mLogicSeq;
    }

    // 游戏消息：押注结果与返回大厅，经过序号检查后交给 OnDebugRevert
    void OnBetRes(JsonTextMessage m)
    {
        DebugRevertInfo info = new DebugRevertInfo();
        info.cmd = CMD_BET_RES;
        info.betBody = m.Parse<LotteryProto.SC_SEND_BET>().body;
        // The reply is not processed here; OnDebugRevert handles it when the event is raised.
        GlobalEventNotify.GetInstance().Notify(EVT_DEBUG_REVERT, info);
    }

    void OnBackLobby(JsonTextMessage m)
    {
        DebugRevertInfo info = new DebugRevertInfo();
        info.cmd = CMD_BACK_LOBBY;
        info.rBody = m.Parse<LotteryProto.SC_ROOM_BACKLOBBY>().body;
        GlobalEventNotify.GetInstance().Notify(EVT_DEBUG_REVERT, info);
    }

    // 选项面板：选中后键盘输入金额，取消或下注成功后清空金额并降下键盘
    public void ShowChips()
    {
        btnData = BtnState.bet;
    }

    public void ResetChips()
    {
        // Clears the keypad's numbers, then lowers the panel.
        clearFrequencyNum();
        downPanel();
    }

    public void CloseLastAmount()
    {
        lastAmount.gameObject.SetActive(false);
    }

    public void PlayBaibeiCoin(int coin)
    {
        // Shows the formatted amount as a one-second tip through ShowTips.
        ShowTips(UtilityMethodCollection.ToMoneyString((double)coin));
    }
}
