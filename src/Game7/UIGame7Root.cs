using System;
using System.Collections.Generic;
using ClientProto;
using Game7Proto;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>The roulette layouts; the value is the layout's highest number (0 to it).</summary>
    public enum enTableType
    {
        T24 = 24,
        T36 = 36,
        T50 = 50,
    }

    /// <summary>
    /// The root of the roulette table scene: the room's table and betting panel, the bets of the
    /// round (confirmed by the server, and placed but not yet confirmed), and the table's messages.
    /// </summary>
    public class UIGame7Root : MonoBehaviour
    {
        private const string GAME_ID = "7";

        [SerializeField]
        private UIGame7TableChips mTableChips;
        [SerializeField]
        private UIGame7TableButtons mTableButtons;
        [SerializeField]
        private Text mStateText;
        [SerializeField]
        private Text mResultText;
        [SerializeField]
        private Text mCoinText;
        /// <summary>What the History, Statistics, Payout or Limit tab shows.</summary>
        [SerializeField]
        private Text mDataText;
        /// <summary>The floating box a held table chip opens.</summary>
        [SerializeField]
        private Text mFloatBoxText;

        public static UIGame7Root Instance
        {
            get { return FindObjectOfType<UIGame7Root>(); }
        }

        public int LogicSeq { get; private set; }

        /// <summary>The room's layout.</summary>
        public enTableType CurTableType { get; private set; }

        /// <summary>The room's chip values, then -1 for the custom amount.</summary>
        public long[] CurAllBlind { get; private set; }

        /// <summary>The chip a cell click places.</summary>
        public long CurOneChips { get; private set; }

        /// <summary>The room's smallest bet: smaller chips are greyed.</summary>
        public long CurMinBlindForChips { get; private set; }

        private long maxBet;
        private int numberCount;
        private long[] confirmed;
        private long[] placed;
        private long[] lastRound;
        private bool[] refused;
        /// <summary>The placed bets before each change, for Undo.</summary>
        private readonly List<long[]> undo = new List<long[]>();

        private void Start()
        {
            SC_CMD_ROOM_ENTER_body room = LobbyManager.GetInstance().GetRoomEnter();
            CurTableType = (enTableType)room.tableType;
            CurMinBlindForChips = room.minBet;
            maxBet = room.maxBet;
            CurAllBlind = new long[room.chips.Length + 1];
            room.chips.CopyTo(CurAllBlind, 0);
            CurAllBlind[room.chips.Length] = -1;
            numberCount = (int)CurTableType + 1;
            confirmed = new long[numberCount + UIGame7Config.ExternCount];
            placed = new long[confirmed.Length];
            lastRound = new long[confirmed.Length];
            refused = new bool[confirmed.Length];

            mTableChips.Init(CurTableType);
            mTableChips.TableTo3D(false, false);
            mTableButtons.InitButtons();
            mTableButtons.Init(CurAllBlind);
            mTableButtons.HideButtons(false);
            mFloatBoxText.gameObject.SetActive(false);
            SetCoin(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin);
            foreach (SubCmd cmd in Enum.GetValues(typeof(SubCmd)))
            {
                GameSocketManager.AddMessageHandle(GAME_ID, (int)cmd, OnMessage);
            }
        }

        private void OnDestroy()
        {
            foreach (SubCmd cmd in Enum.GetValues(typeof(SubCmd)))
            {
                GameSocketManager.RemoveMessageHandle(GAME_ID, (int)cmd, OnMessage);
            }
        }

        private void OnMessage(JsonTextMessage m)
        {
            SC_GAME7 message = m.Parse<SC_GAME7>();
            SC_GAME7_body body = message.body;
            if (body.logicSeq > 0)
            {
                LogicSeq = body.logicSeq;
            }
            switch ((SubCmd)message.subcmd)
            {
                case SubCmd.StartBet: StartBet(); break;
                case SubCmd.StopBet: StopBet(); break;
                case SubCmd.Result: ShowResult(body); break;
                case SubCmd.Bet: OnBetAnswer(body); break;
                case SubCmd.History: mDataText.text = string.Join(" ", body.numbers); break;
                case SubCmd.Statistics:
                    mDataText.text = Loc(KEY.KEY_GAME7_HOT) + ": " + string.Join(" ", body.hot) + "\n" + Loc(KEY.KEY_GAME7_COLD) + ": " + string.Join(" ", body.cold);
                    break;
                case SubCmd.Leave: OnLeaveAnswer(body); break;
            }
        }

        private static string Loc(KEY key)
        {
            return LMMonoSingleton<LocManager>.GetInstance().GetText(key);
        }

        private void SetCoin(long coin)
        {
            LMMonoSingleton<LoginManager>.GetInstance().SetAllCoin(coin);
            mCoinText.text = UtilityMethodCollection.ToMoneyString((double)coin);
        }

        /// <summary>A new round: the table is emptied and flat, the cells and the panel open.</summary>
        private void StartBet()
        {
            Array.Clear(confirmed, 0, confirmed.Length);
            Array.Clear(placed, 0, placed.Length);
            Array.Clear(refused, 0, refused.Length);
            undo.Clear();
            mTableChips.ClearAllChips();
            mTableChips.RemoveHighLight();
            mTableChips.RemoveAllBlueImg();
            mTableChips.TableTo3D(false, true);
            mTableChips.StartBet();
            mTableButtons.ShowButtons();
            mTableButtons.SetStartBetButtonShow();
            mStateText.text = Loc(KEY.KEY_GAME7_BET_START);
        }

        /// <summary>Bets not confirmed by now are dropped; the table tilts while the wheel turns.</summary>
        private void StopBet()
        {
            Array.Clear(placed, 0, placed.Length);
            undo.Clear();
            Changed();
            mTableChips.StopBet();
            mTableChips.TableTo3D(true, true);
            mTableButtons.HideButtons();
            mTableButtons.SetEndBetButtonShow();
            mStateText.text = Loc(KEY.KEY_GAME7_BET_STOP);
        }

        /// <summary>The winning number is lit on the flat table; the round's bets are kept for Same.</summary>
        private void ShowResult(SC_GAME7_body body)
        {
            mTableChips.TableTo3D(false, true);
            mTableChips.SetValueHighLight(body.number);
            mResultText.text = string.Format(Loc(KEY.KEY_GAME7_RESULT), body.number);
            if (Array.Exists(confirmed, v => v > 0))
            {
                lastRound = (long[])confirmed.Clone();
            }
            SetCoin(body.coin);
            if (body.win > 0)
            {
                ShowTips(string.Format(Loc(KEY.KEY_GAME7_WIN), UtilityMethodCollection.ToMoneyString((double)body.win)), 2f);
            }
        }

        /// <summary>The bets the table took join the confirmed ones; a refusal marks the placed bets.</summary>
        private void OnBetAnswer(SC_GAME7_body body)
        {
            if (!body.result)
            {
                for (int i = 0; i < placed.Length; i++)
                {
                    refused[i] = placed[i] > 0;
                }
                ShowCells();
                mTableButtons.SetMidBetButtonShow();
                GameManager.ShowInfoBox(body.errmsg, GameManager.ENMESSAGETYPE.enType_Box, string.Empty);
                return;
            }
            for (int i = 0; i < body.cells.Length; i++)
            {
                confirmed[body.cells[i]] += body.chips[i];
                placed[body.cells[i]] = Math.Max(0L, placed[body.cells[i]] - body.chips[i]);
            }
            undo.Clear();
            SetCoin(body.coin);
            Changed();
        }

        private void OnLeaveAnswer(SC_GAME7_body body)
        {
            if (body.result)
            {
                LobbyManager.GetInstance().SetRoomEnter(null);
                ClientStateMachine.ChangeState("CStateHome");
            }
            else
            {
                GameManager.ShowInfoBox(body.errmsg, GameManager.ENMESSAGETYPE.enType_Box, string.Empty);
            }
        }

        /// <summary>The placed bets changed: the cells show them, and the panel offers what fits.</summary>
        private void Changed()
        {
            Array.Clear(refused, 0, refused.Length);
            ShowCells();
            if (Array.Exists(placed, v => v > 0))
            {
                mTableButtons.SetMidBetButtonShow();
            }
            else
            {
                mTableButtons.SetStartBetButtonShow();
            }
        }

        private void ShowCells()
        {
            for (int i = 0; i < placed.Length; i++)
            {
                mTableChips.SetOneBet(i, confirmed[i], placed[i], confirmed[i] + placed[i], refused[i]);
            }
        }

        /// <summary>Keeps the placed bets for Undo, then changes them.</summary>
        private void Place(Action<long[]> change)
        {
            undo.Add((long[])placed.Clone());
            change(placed);
            Changed();
        }

        public void SetOneChips(long a)
        {
            CurOneChips = a;
        }

        public void SendNumberClickBet(int a)
        {
            Place(p => p[a] += CurOneChips);
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.Game7Sounds.ROULETTE_CHIPS));
        }

        public void SendExternClickBet(int a)
        {
            Place(p => p[numberCount + a] += CurOneChips);
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.Game7Sounds.ROULETTE_CHIPS));
        }

        /// <summary>Sends the placed bets; the panel waits for the answer.</summary>
        public void SendConfirmBet()
        {
            List<int> cells = new List<int>();
            List<long> chips = new List<long>();
            for (int i = 0; i < placed.Length; i++)
            {
                if (placed[i] > 0)
                {
                    cells.Add(i);
                    chips.Add(placed[i]);
                }
            }
            CS_BET bet = new CS_BET();
            bet.cells = cells.ToArray();
            bet.chips = chips.ToArray();
            PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, GAME_ID, (int)SubCmd.Bet, JsonUtility.ToJson(bet));
            mTableButtons.SetEndBetButtonShow();
        }

        public void SendClearBet()
        {
            Array.Clear(placed, 0, placed.Length);
            undo.Clear();
            Changed();
        }

        /// <summary>Places again what was confirmed in the last round the player bet in.</summary>
        public void SendSameBet()
        {
            Place(p => { for (int i = 0; i < p.Length; i++) p[i] += lastRound[i]; });
        }

        public void SendUndoBet()
        {
            if (undo.Count == 0)
            {
                return;
            }
            placed = undo[undo.Count - 1];
            undo.RemoveAt(undo.Count - 1);
            Changed();
        }

        /// <summary>Doubles every bet of the round: each cell gets as much again as it holds.</summary>
        public void Send2XBet()
        {
            Place(p => { for (int i = 0; i < p.Length; i++) p[i] += confirmed[i] + p[i]; });
        }

        public void SendLeaveRequest()
        {
            PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, GAME_ID, (int)SubCmd.Leave, string.Empty);
        }

        /// <summary>Asks for the History ("历史") or Statistics ("统计") tab's data; a marks the tab at once.</summary>
        public void SendDataRequest(string a, bool b)
        {
            if (b)
            {
                mTableButtons.ShowDataClickImg(a);
            }
            PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, GAME_ID, (int)(a == "历史" ? SubCmd.History : SubCmd.Statistics), string.Empty);
        }

        public void HandlePayoutClick()
        {
            mTableButtons.ShowDataClickImg("赔率");
            mDataText.text = string.Format(Loc(KEY.KEY_GAME7_PAYOUT), (int)CurTableType - 1);
        }

        public void HandleLimitClick()
        {
            mTableButtons.ShowDataClickImg("限制");
            mDataText.text = string.Format(Loc(KEY.KEY_GAME7_LIMIT), UtilityMethodCollection.ToMoneyString((double)CurMinBlindForChips), UtilityMethodCollection.ToMoneyString((double)maxBet));
        }

        public void ShowTips(string a, float b)
        {
            GameObject page = PageManager.OpenPage(PageManager.GetTipsPagePath(), false);
            if (page != null)
            {
                page.GetComponent<UITipsPage>().ShowUITips(a, b);
            }
        }

        /// <summary>
        /// The box over a held chip shows the cell's bets: those on the table, or for an
        /// additional press those kept for Same; a super number is starred.
        /// </summary>
        public void OpenFLoatBoxWillChipsPressDown(int a, bool b, bool c, Vector3 d)
        {
            long chips = b ? lastRound[a] : confirmed[a] + placed[a];
            mFloatBoxText.text = (c ? "★" : string.Empty) + UtilityMethodCollection.ToMoneyString((double)chips);
            mFloatBoxText.transform.position = d;
            mFloatBoxText.gameObject.SetActive(true);
        }

        public void CloseFLoatBoxWillChipsPressUp()
        {
            mFloatBoxText.gameObject.SetActive(false);
        }
    }
}
