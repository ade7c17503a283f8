using System;
using System.Collections;
using System.Collections.Generic;
using ClientProto;
using DominoProto;
using IxlaRio;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Sub-commands of the domino game's messages (game "5").</summary>
public enum DOMINO_CMD_GAMEPLAYER_MSG
{
    DOMINO_GAME_STATUS = 1,
    DOMINO_GAME_START = 2,
    DOMINO_SEND_CARD = 3,
    DOMINO_NOTICE_BET = 4,
    DOMINO_SEND_BET = 5,
    DOMINO_UPDATE_POT = 6,
    DOMINO_GAME_RESULT = 7,
    DOMINO_STAND_UP = 8,
    DOMINO_BUY_JACKPOT = 9,
    DOMINO_JACKPOT_WIN = 10,
    DOMINO_SHOW_LAST_CARD = 16,
}

/// <summary>
/// The root of the domino table (scene "5"): builds the 3D table and the seats from the room
/// entered, and hands the game's messages to the table (Point3DController) and to the seats
/// (UIPointPlayer). Chairs are the server's; the table is turned so that the player's chair is
/// item 0, the seat slot named "PlayerInfo_0 (0)".
/// </summary>
public class RootForIxlaRio : MonoBehaviour
{
    /// <summary>For each table size (row), which of the seven seat slots are open (1).</summary>
    internal static int[,] mSetOpenSet = new int[8, 7]
    {
        { 0, 0, 0, 0, 0, 0, 0 },
        { 1, 0, 0, 0, 0, 0, 0 },
        { 1, 0, 0, 1, 0, 0, 0 },
        { 1, 0, 1, 0, 1, 0, 0 },
        { 1, 1, 0, 1, 0, 1, 0 },
        { 1, 1, 1, 0, 1, 1, 0 },
        { 1, 1, 1, 1, 1, 1, 0 },
        { 1, 1, 1, 1, 1, 1, 1 },
    };

    /// <summary>Seconds between the deals to two seats.</summary>
    private const float DEAL_INTERVAL = 0.25f;

    [SerializeField] private Point3DController mController;
    [SerializeField] private UIPointDragCard mDragCard;
    [SerializeField] private Button mJackpotButton;
    [SerializeField] private Button mChatButton;
    [SerializeField] private Button mBackButton;

    public string mGameID = "5";

    /// <summary>The seat slot last clicked to sit down.</summary>
    public int mCurSitNum;
    /// <summary>Whether the table takes touches; off while the chat page's move log is shown.</summary>
    private bool mPanCanTouch = true;
    /// <summary>The chat page's move log: element 0 is its refresh mark (IxlaRio.UIPointChatPage.MOVE_LIST_STATE), then one line a move.</summary>
    private List<string> mGameMoves = new List<string> { IxlaRio.UIPointChatPage.MOVE_LIST_STATE.Done.ToString() };

    private UIPointPlayer[] mSeats;
    private int logicSeq;
    private roomInfoRspBody mRoom;
    private ChairStatus mCurOp = new ChairStatus();
    /// <summary>The jackpot tier bought in this hand, as the snapshot or the jackpot page's answer gives it.</summary>
    internal int mBuyJackpot;
    private Dictionary<DOMINO_CMD_GAMEPLAYER_MSG, GameSocketManager.JsonTextStringMsg> mHandlers;

    public static RootForIxlaRio Get()
    {
        return FindObjectOfType<RootForIxlaRio>();
    }

    public int GetLogicSeq()
    {
        return logicSeq;
    }

    private void Awake()
    {
        SoundManager.GetInstance().RegisterSounds(typeof(SoundManager.PointSoundRes));
        mSeats = GetComponentsInChildren<UIPointPlayer>(true);
        mHandlers = new Dictionary<DOMINO_CMD_GAMEPLAYER_MSG, GameSocketManager.JsonTextStringMsg>
        {
            { DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_GAME_STATUS, m => OnGameStatus(Body<SC_SUBS_GAME_STATUS>(m)) },
            { DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_GAME_START, m => OnGameStart(Body<SC_SUBS_GAME_START>(m)) },
            { DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_SEND_CARD, m => OnSendCard(Body<SC_SUBS_SEND_HAND_CARD>(m)) },
            { DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_NOTICE_BET, m => { ChairStatus turn = Body<ChairStatus>(m); logicSeq = turn.logicSeq; OnNoticeBet(turn); } },
            { DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_SEND_BET, m => OnBet(Body<SC_SUBS_SEND_BET>(m)) },
            { DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_UPDATE_POT, m => OnUpdatePot(Body<SC_SUBS_UPDATE_POTLIST>(m)) },
            { DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_SHOW_LAST_CARD, m => OnShowLastCard(Body<SC_SUBS_SHOW_LAST_CARD>(m)) },
            { DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_GAME_RESULT, m => OnGameResult(Body<SC_SUBS_GAME_RESULT>(m)) },
            { DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_STAND_UP, m => OnStandUp(Body<SC_SUBS_PLAYER_STANDUP>(m)) },
            { DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_JACKPOT_WIN, m => OnJackpotWin(Body<SC_SUBS_JACKPOT_WIN>(m)) },
        };
    }

    private void OnEnable()
    {
        GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_SITDOWN, OnSitDown);
        foreach (KeyValuePair<DOMINO_CMD_GAMEPLAYER_MSG, GameSocketManager.JsonTextStringMsg> h in mHandlers)
        {
            GameSocketManager.AddMessageHandle(mGameID, (int)h.Key, h.Value);
        }
        mJackpotButton.onClick.AddListener(OnJackpotClick);
        mChatButton.onClick.AddListener(OnChatClick);
        mBackButton.onClick.AddListener(OnBack);
        GlobalEventNotify.GetInstance().AddListener((int)GlobalEvent.ChatMessage, OnChatMessage);
        mDragCard.onClick = mController.showLastCard;
    }

    private void OnDisable()
    {
        GameSocketManager.RemoveListenerJsonTextMessageHandle(CommandId.CMD_SITDOWN, OnSitDown);
        foreach (KeyValuePair<DOMINO_CMD_GAMEPLAYER_MSG, GameSocketManager.JsonTextStringMsg> h in mHandlers)
        {
            GameSocketManager.RemoveMessageHandle(mGameID, (int)h.Key, h.Value);
        }
        mJackpotButton.onClick.RemoveListener(OnJackpotClick);
        mChatButton.onClick.RemoveListener(OnChatClick);
        mBackButton.onClick.RemoveListener(OnBack);
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveListener((int)GlobalEvent.ChatMessage, OnChatMessage);
        }
    }

    /// <summary>Leaves the table for the lobby: a seated player stands up first, a watcher sends nothing.</summary>
    private void OnBack()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON_BACK);
        int myChair = LMMonoSingleton<LobbyManager>.GetInstance().GetMyChair();
        if (myChair >= 0)
        {
            SC_SUBS_PLAYER_STANDUP standUp = new SC_SUBS_PLAYER_STANDUP();
            standUp.chair = myChair;
            PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, mGameID, (int)DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_STAND_UP, JsonUtility.ToJson(standUp));
        }
        LMMonoSingleton<LobbyManager>.GetInstance().SetRoomEnter(null);
        ClientStateMachine.ChangeState("CStateHome");
    }

    /// <summary>Opens the chat page (its landscape and portrait twins) on the chat tab, with the move log.</summary>
    private void OnChatClick()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.PointSoundRes.DOMINO_CLICK));
        GameObject page = PageManager.OpenPage(PageManager.GetGame5ChatPagePath(), false);
        if (page != null)
        {
            foreach (IxlaRio.UIPointChatPage twin in page.GetComponentsInChildren<IxlaRio.UIPointChatPage>())
            {
                twin.InitPointChatPage(mGameMoves, true);
            }
        }
    }

    /// <summary>A chat line goes into the move log, which the open chat page refreshes.</summary>
    private void OnChatMessage(int id, object param)
    {
        SC_CMD_CHAT_body chat = (SC_CMD_CHAT_body)param;
        mGameMoves.Add(chat.name + ": " + (chat.isEmoj ? "[" + chat.content + "]" : chat.content));
        mGameMoves[0] = IxlaRio.UIPointChatPage.MOVE_LIST_STATE.UnDone.ToString();
    }

    /// <summary>A game message's payload: JSON in body.privatedata.</summary>
    private static T Body<T>(JsonTextMessage message)
    {
        return JsonUtility.FromJson<T>(message.Parse<SC_CMD_GAME_MESSAGE>().body.privatedata);
    }

    private void Start()
    {
        mDragCard.OnInitCard();
        SC_CMD_ROOM_ENTER_body enter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnter();
        mRoom = enter.dominoRoom;
        mController.initTable(mRoom.maxPlayer);
        mController.setRoomInfo(mRoom);
        RebuildSeats();
        mController.flyDPos(mRoom.button, false);
        mController.addFakeCardInMid(mRoom.maxPlayer * 4);
    }

    /// <summary>Turns the table to the player's chair and fills every seat from the room's members.</summary>
    private void RebuildSeats()
    {
        SC_CMD_ROOM_ENTER_body enter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnter();
        int myChair = LMMonoSingleton<LobbyManager>.GetInstance().GetMyChair();
        mController.rebuildTableIndex(Mathf.Max(myChair, 0));
        for (int i = 0; i < mSeats.Length; i++)
        {
            mSeats[i].InitMode(myChair < 0 ? PointPlayerMode.enPlayerMode_Watch : PointPlayerMode.enPlayerMode_Game, mSetOpenSet[mRoom.maxPlayer, i] == 1);
        }
        for (int chair = 0; chair < mRoom.maxPlayer; chair++)
        {
            RoomMember member = Array.Find(enter.memberlist ?? new RoomMember[0], m => m.chair == chair);
            SeatOf(chair).SetPlayer(member, chair, enter.roomid);
            mController.ClearXChairData(chair);
            mController.newPlayerJoin(member);
        }
    }

    /// <summary>The UI seat of a chair: the chair's place counted from the player's, among the open slots.</summary>
    private UIPointPlayer SeatOf(int chair)
    {
        int item = (chair - Mathf.Max(LMMonoSingleton<LobbyManager>.GetInstance().GetMyChair(), 0) + mRoom.maxPlayer) % mRoom.maxPlayer;
        return mSeats[SlotOf(mRoom.maxPlayer, item)];
    }

    private static int SlotOf(int tableSize, int index)
    {
        for (int i = 0; i < mSetOpenSet.GetLength(1); i++)
        {
            if (mSetOpenSet[tableSize, i] == 1 && index-- == 0)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>The table's size.</summary>
    internal int GetTableSize()
    {
        return mRoom.maxPlayer;
    }

    /// <summary>The seat at a place of a five-seat table.</summary>
    internal UIPointPlayer GetFiveSeatPlayer(int position)
    {
        return mSeats[SlotOf(5, position)];
    }

    /// <summary>The seat at a place of a seven-seat table.</summary>
    internal UIPointPlayer GetSevenSeatPlayer(int position)
    {
        return mSeats[SlotOf(7, position)];
    }

    /// <summary>The table's base bet.</summary>
    internal long GetBaseBet()
    {
        return mRoom.baseBet;
    }

    /// <summary>A short notice over the table.</summary>
    internal void ShowNotice(string text)
    {
        PageManager.OpenPage(PageManager.Game5TopTipsPagePath, false).GetComponent<UITipsPage>().ShowUITips(text, 2f);
    }

    /// <summary>The player's turn as last told: what a call and a raise cost.</summary>
    internal ChairStatus GetCurOp()
    {
        return mCurOp;
    }

    /// <summary>The player's action in his turn: a call or a raise bets what the turn asks.</summary>
    internal void SendBet(TPBetState state)
    {
        CS_SUBS_SEND_BET bet = new CS_SUBS_SEND_BET();
        bet.betState = (int)state;
        bet.bet = state == TPBetState.enTPBetState_CALL ? mCurOp.callValue : state == TPBetState.enTPBetState_RAISE ? mCurOp.raiseValue : 0;
        PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, mGameID, (int)DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_SEND_BET, JsonUtility.ToJson(bet));
        SeatOf(mCurOp.chair).ClearPokerState();
    }

    /// <summary>Someone sat down: the player himself (the table turns to him), or another player.</summary>
    private void OnSitDown(JsonTextMessage message)
    {
        SC_CMD_SITDOWN_body body = message.Parse<SC_CMD_SITDOWN>().body;
        if (!body.result)
        {
            GameManager.ShowInfoBox(body.errmsg, GameManager.ENMESSAGETYPE.enType_Box, string.Empty);
            return;
        }
        SC_CMD_ROOM_ENTER_body enter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnter();
        RoomMember[] members = Array.FindAll(enter.memberlist ?? new RoomMember[0], m => m.id != body.member.id);
        Array.Resize(ref members, members.Length + 1);
        members[members.Length - 1] = body.member;
        enter.memberlist = members;
        if (body.member.id == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
        {
            RebuildSeats();
            return;
        }
        SeatOf(body.member.chair).SetPlayer(body.member, body.member.chair, enter.roomid);
        mController.newPlayerJoin(body.member);
    }

    /// <summary>The table as it stands: seats, stacks, bets, tiles, pots and whose turn it is.</summary>
    private void OnGameStatus(SC_SUBS_GAME_STATUS status)
    {
        logicSeq = status.logicSeq;
        mController.rebuildTable(mRoom.maxPlayer);
        mController.rebuildTableIndex(Mathf.Max(LMMonoSingleton<LobbyManager>.GetInstance().GetMyChair(), 0));
        mController.flyDPos(status.button, false);
        foreach (hisMemberInfo member in status.memberList)
        {
            SeatOf(member.iChairId).ShowHistoryMember(member, member.handCards != null && member.handCards.Length > 0, false);
            mController.ClearXChairData(member.iChairId);
            if (member.bIsSet)
            {
                KeepJetton(member.iChairId, member.jetton);
                mController.ShowHisMemberSeat(member);
                mController.setSelfPlayerJeton(member.iChairId, member.jetton);
                mController.ShowPlayerXSendChips((TPBetState)member.betState, member.iChairId, member.totalBet);
            }
        }
        ShowPots(status.potList);
        mBuyJackpot = status.buyJackpot;
        if (status.curOp != null && status.curOp.leftTime > 0)
        {
            OnNoticeBet(status.curOp);
        }
    }

    /// <summary>A hand starts: the bets and the tiles of the last hand go, the pile is full, the dealer marker flies.</summary>
    private void OnGameStart(SC_SUBS_GAME_START start)
    {
        logicSeq = start.logicSeq;
        mController.ClearAllSendChips();
        mController.SetTablePoolChip(0);
        mController.showRealCard(false);
        mController.addFakeCardInMid(mRoom.maxPlayer * 4);
        mController.flyDPos(start.button, true);
        mDragCard.OnInitCard();
        foreach (int chair in start.chairList)
        {
            SeatOf(chair).ResetPlayerState();
            SeatOf(chair).SetPlaying(true);
        }
    }

    /// <summary>Tiles are dealt, seat after seat; the player's own show their faces, a face still unknown (-1) can be peeked at.</summary>
    private void OnSendCard(SC_SUBS_SEND_HAND_CARD deal)
    {
        logicSeq = deal.logicSeq;
        for (int i = 0; i < deal.chairList.Length; i++)
        {
            StartCoroutine(DealTo(deal.chairList[i], deal, DEAL_INTERVAL * i));
        }
    }

    private IEnumerator DealTo(int chair, SC_SUBS_SEND_HAND_CARD deal, float delay)
    {
        yield return new WaitForSeconds(delay);
        bool isMine = chair == LMMonoSingleton<LobbyManager>.GetInstance().GetMyChair();
        int[] cards = isMine ? deal.cardList : new int[deal.cardCount];
        mController.sendCardToChair(chair, cards, isMine);
        mController.clearFakeCardInMid(cards.Length);
        SeatOf(chair).PlaySendCard();
        if (isMine && deal.points != null && deal.points.Length == 2)
        {
            ShowPoints(chair, cards, deal.points[0] * 10 + deal.points[1]);
        }
        if (isMine && Array.IndexOf(cards, -1) >= 0)
        {
            mDragCard.OnOpenCard();
        }
    }

    /// <summary>A seat's hand points, and its hand type when all four tiles are known.</summary>
    private void ShowPoints(int chair, int[] cards, int points)
    {
        string handType = cards.Length == 4 && Array.IndexOf(cards, -1) < 0 ? CardTypeJudgeLogic.judge(cards) : string.Empty;
        mController.setMyCardPoint(chair, points, handType.Length > 0, true, false);
        SeatOf(chair).SetPokerPoint(points / 10, points % 10);
        if (handType.Length > 0)
        {
            SeatOf(chair).ShowTip(handType, 3f);
        }
    }

    /// <summary>A seat's turn: its ring runs; on the player's own seat his action bar shows.</summary>
    private void OnNoticeBet(ChairStatus turn)
    {
        if (turn.chair == LMMonoSingleton<LobbyManager>.GetInstance().GetMyChair())
        {
            mCurOp = turn;
        }
        mController.MemberShowUp(turn.chair, turn);
        SeatOf(turn.chair).StartTimer(turn.leftTime);
    }

    /// <summary>A seat bet: its chips go before it, its ring stops, a fold masks it.</summary>
    private void OnBet(SC_SUBS_SEND_BET bet)
    {
        logicSeq = bet.logicSeq;
        ChairStatus done = new ChairStatus();
        done.chair = bet.chair;
        done.betState = bet.betState;
        mController.MemberShowUp(bet.chair, done);
        mController.PlayerXBet((TPBetState)bet.betState, bet.chair, bet.jetton, bet.totalBet, bet.isFirstBet);
        UIPointPlayer seat = SeatOf(bet.chair);
        seat.ClearPokerState();
        seat.ClearTurnChip();
        seat.AddBet((TPBetState)bet.betState, bet.totalBet);
        seat.UpdateChip(bet.jetton);
        KeepJetton(bet.chair, bet.jetton);
        if (bet.betState == (int)TPBetState.enTPBetState_FOLD)
        {
            seat.SetFold();
        }
    }

    /// <summary>The bets fly into the first pot; each pot slot shows its pot; the seats' bets clear.</summary>
    private void OnUpdatePot(SC_SUBS_UPDATE_POTLIST pots)
    {
        logicSeq = pots.logicSeq;
        foreach (UIPointPlayer seat in mSeats)
        {
            seat.ClearTurnChip();
            seat.ClearChipView();
        }
        mController.sendAllChipsToPool(0, pots.potList.Length > 0 ? pots.potList[0] : 0, true, null);
        ShowPots(pots.potList);
    }

    /// <summary>Each pot slot shows its pot, and the table the pots' total.</summary>
    private void ShowPots(long[] pots)
    {
        long total = 0;
        for (int i = 0; i < pots.Length; i++)
        {
            mController.setTablePoolChips(i, pots[i]);
            total += pots[i];
        }
        mController.SetTablePoolChip(total);
    }

    /// <summary>A seated member's stack as the table last told it, kept in the room's member list that the seats are rebuilt from.</summary>
    private void KeepJetton(int chair, long jetton)
    {
        RoomMember member = Array.Find(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnter().memberlist ?? new RoomMember[0], m => m.chair == chair);
        if (member != null)
        {
            member.jetton = jetton;
        }
    }

    /// <summary>The answer to turning the last tile: the seat's tiles turn up with their points.</summary>
    private void OnShowLastCard(SC_SUBS_SHOW_LAST_CARD shown)
    {
        logicSeq = shown.logicSeq;
        mController.showCard(shown.chair, shown.cardList, shown.cardList.Length);
        ShowPoints(shown.chair, shown.cardList, shown.point);
        if (shown.chair == LMMonoSingleton<LobbyManager>.GetInstance().GetMyChair())
        {
            mDragCard.OnInitCard();
        }
    }

    /// <summary>The end of a hand: every seat's tiles and points show, and the winner takes the pot.</summary>
    private void OnGameResult(SC_SUBS_GAME_RESULT result)
    {
        logicSeq = result.logicSeq;
        mDragCard.OnInitCard();
        foreach (CmpPlayer player in result.players)
        {
            mController.showCard(player.chair, player.cardList, player.cardList.Length);
            ShowPoints(player.chair, player.cardList, player.point);
            mController.playerPK(player.chair);
            SeatOf(player.chair).ShowCompareResult(player, new int[] { player.point / 10, player.point % 10 });
            SeatOf(player.chair).UpdateChip(player.jetton);
            KeepJetton(player.chair, player.jetton);
            SeatOf(player.chair).SetPlaying(false);
            if (player.chair == result.winChair)
            {
                mController.ShowPoolToOneSeatChips(player.chair, player.win, player.jetton, 0, true);
            }
        }
    }

    /// <summary>A player left his seat; the player himself goes back to watching.</summary>
    private void OnStandUp(SC_SUBS_PLAYER_STANDUP standUp)
    {
        logicSeq = standUp.logicSeq;
        SeatOf(standUp.chair).LeaveSeat(standUp.jetton);
        mController.ClearXChairData(standUp.chair);
        SC_CMD_ROOM_ENTER_body enter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnter();
        bool isMine = standUp.chair == LMMonoSingleton<LobbyManager>.GetInstance().GetMyChair();
        enter.memberlist = Array.FindAll(enter.memberlist ?? new RoomMember[0], m => m.chair != standUp.chair);
        if (isMine)
        {
            RebuildSeats();
        }
    }

    private void OnJackpotWin(SC_SUBS_JACKPOT_WIN win)
    {
        PageManager.OpenPage(PageManager.Game5WinJackpotPagePath, false).GetComponent<UIPointWinJackpotPage>().showLottery(win.winJetton, 5f);
    }

    /// <summary>The jackpot page, with the room's tiers and the tier bought in this hand.</summary>
    private void OnJackpotClick()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.PointSoundRes.DOMINO_CLICK));
        UIGamePointBuyJackpot buy = PageManager.OpenPage(PageManager.Game5JackpotPagePath, false).GetComponent<UIGamePointBuyJackpot>();
        buy.Init();
        buy.SetJackpotMoney(mRoom.jackpotTiers[0], mRoom.jackpotTiers[1], mRoom.jackpotTiers[2]);
        buy.RefreshBuyJackpotMoney(mBuyJackpot);
    }

    internal void panIsCanTouch(bool canTouch)
    {
        mPanCanTouch = canTouch;
    }
}
