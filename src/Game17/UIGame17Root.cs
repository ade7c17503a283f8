using System.Collections;
using ClientProto;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game17
{
    /// <summary>
    /// The root of the Five Dragon table: keeps the bet, the auto rounds and the round in play, sends
    /// the panel's requests as game 17's messages and shows the results the server sends back.
    /// </summary>
    public class UIGame17Root : MonoBehaviour
    {
        [SerializeField] private UIGame17Button m_Button;
        [SerializeField] private Text m_CoinText;
        [SerializeField] private Text m_BetText;
        [SerializeField] private Text m_WinText;

        private static UIGame17Root instance;
        private int logicSeq;
        private int[] bets;
        private int betIndex;
        private int autoCount;
        private bool autoRunning;
        private bool spinning;
        private bool fastAni;
        private Tweener winTweener;
        private string broadcastInfo;

        /// <summary>Whether the room lets a win be gambled (the room-enter answer says).</summary>
        internal bool isRatioGame;

        /// <summary>Free games left: they play on their own.</summary>
        internal bool isFreeGameAutoMode;

        public static UIGame17Root Get()
        {
            return instance;
        }

        public int getLogicSeq()
        {
            return logicSeq;
        }

        private void Awake()
        {
            instance = this;
            GameSocketManager.AddMessageHandle(UIRoomSlotMachine.GameDragonId, (int)Game17Global.SubCmd.SPIN, OnResult);
            GameSocketManager.AddMessageHandle(UIRoomSlotMachine.GameDragonId, (int)Game17Global.SubCmd.FREE_GAME, OnResult);
            GameSocketManager.AddMessageHandle(UIRoomSlotMachine.GameDragonId, (int)Game17Global.SubCmd.GAMBLE, OnResult);
            GlobalEventNotify.GetInstance().AddListener((int)GlobalEvent.UpdataAccountCoin, OnCoinChanged);
        }

        private void Start()
        {
            SC_CMD_ROOM_ENTER_body room = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnter();
            bets = room.dragonBets;
            isRatioGame = room.dragonRatioGame;
            m_Button.MyStart();
            m_Button.InitBetMenu(bets);
            m_Button.SetBetBtnVisible(false);
            ShowRound();
            ShowBet();
            OnCoinChanged(0, null);
        }

        private void OnDestroy()
        {
            GameSocketManager.RemoveMessageHandle(UIRoomSlotMachine.GameDragonId, (int)Game17Global.SubCmd.SPIN, OnResult);
            GameSocketManager.RemoveMessageHandle(UIRoomSlotMachine.GameDragonId, (int)Game17Global.SubCmd.FREE_GAME, OnResult);
            GameSocketManager.RemoveMessageHandle(UIRoomSlotMachine.GameDragonId, (int)Game17Global.SubCmd.GAMBLE, OnResult);
            GlobalEventNotify.GetInstance().RemoveListener((int)GlobalEvent.UpdataAccountCoin, OnCoinChanged);
            if (instance == this)
            {
                instance = null;
            }
        }

        /// <summary>The game part of a game 17 broadcast (the text before '^'); the marquee shows the rest.</summary>
        internal void SetBroadcastInfo(string info)
        {
            broadcastInfo = info;
        }

        /// <summary>A round (spin, free game, gamble) may start, and the bet change, only when none is in play and no auto rounds are set.</summary>
        internal bool canStartSpin()
        {
            return !spinning && autoCount == 0;
        }

        /// <summary>Starts a spin at the chosen bet; false while a round is in play.</summary>
        internal bool StartSpin()
        {
            if (spinning)
            {
                return false;
            }
            SendRound(Game17Global.SubCmd.SPIN);
            return true;
        }

        internal void startLobbyFreeGame()
        {
            SendRound(Game17Global.SubCmd.FREE_GAME);
        }

        /// <summary>Gambles the last win.</summary>
        internal void getInRatioModeForClient()
        {
            m_Button.SetBetBtnVisible(false);
            SendRound(Game17Global.SubCmd.GAMBLE);
        }

        private void SendRound(Game17Global.SubCmd cmd)
        {
            spinning = true;
            PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, UIRoomSlotMachine.GameDragonId, (int)cmd, bets[betIndex].ToString());
            ShowRound();
        }

        /// <summary>The server's answer to a round: the coins, the win, the free games left; auto and free rounds go on after a pause.</summary>
        private void OnResult(JsonTextMessage message)
        {
            SC_GAME17_MESSAGE_body body = message.Parse<SC_GAME17_MESSAGE>().body;
            logicSeq = body.logicSeq;
            spinning = false;
            isFreeGameAutoMode = body.freeCount > 0;
            if (autoRunning && --autoCount == 0)
            {
                autoRunning = false;
            }
            LMMonoSingleton<LoginManager>.GetInstance().SetAllCoin(body.coin);
            OnCoinChanged(0, null);
            ShowWin(body.win);
            m_Button.SetBetBtnVisible(body.win > 0);
            ShowRound();
            if (autoRunning || isFreeGameAutoMode)
            {
                StartCoroutine(NextRound());
            }
        }

        private IEnumerator NextRound()
        {
            yield return new WaitForSeconds(Game17Global.SlotMachineCheckResultOffTime);
            if (isFreeGameAutoMode && !spinning)
            {
                SendRound(Game17Global.SubCmd.FREE_GAME);
            }
            else if (autoRunning)
            {
                StartSpin();
            }
        }

        /// <summary>The spin button waits while auto rounds play, counting them; the bet steps only between rounds.</summary>
        private void ShowRound()
        {
            m_Button.SetSpinAndAutoButtons(autoRunning, autoCount, autoRunning && spinning);
            if (canStartSpin())
            {
                m_Button.EnableStep();
            }
            else
            {
                m_Button.DisableStep();
                m_Button.closeBetRoot();
            }
        }

        /// <summary>The win shows at once with the fast setting, else it counts up.</summary>
        private void ShowWin(long win)
        {
            if (winTweener != null)
            {
                winTweener.Kill(false);
            }
            if (fastAni)
            {
                m_WinText.text = UtilityMethodCollection.ToMoneyString((double)win);
            }
            else
            {
                winTweener = m_WinText.DoTextNumber(0, win);
            }
        }

        private void ShowBet()
        {
            m_BetText.text = (bets[betIndex] / 10f).ToString();
        }

        private void OnCoinChanged(int eventId, object param)
        {
            m_CoinText.text = UtilityMethodCollection.ToMoneyString((double)LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin);
        }

        internal void setCurBetStateFromLocal(int index)
        {
            betIndex = index;
            ShowBet();
            m_Button.closeBetRoot();
        }

        /// <summary>Steps the bet up (+1) or down (-1) within the room's bets.</summary>
        internal void SetBetMoneyForSmallAmount(int step)
        {
            betIndex = Mathf.Clamp(betIndex + step, 0, bets.Length - 1);
            ShowBet();
        }

        /// <summary>Sets the auto rounds (50, 100, 200, 500) that the start button plays.</summary>
        internal void SetBetMoneyForBigAmount(int rounds)
        {
            autoCount = rounds;
            ShowRound();
        }

        internal void startAutoStart()
        {
            if (autoCount > 0)
            {
                autoRunning = true;
                m_Button.switchLeftButton(true);
                StartSpin();
            }
        }

        internal void stopAutoStart()
        {
            autoCount = 0;
            autoRunning = false;
            ShowRound();
        }

        /// <summary>Switches between showing the win at once and counting it up.</summary>
        internal void setSpecialForFastAni()
        {
            fastAni = !fastAni;
        }

        internal void switchRuleInfo()
        {
            if (PageManager.IsPageOpen(PageManager.UIGame17RulePageName))
            {
                PageManager.ClosePage(PageManager.UIGame17RulePageName);
            }
            else
            {
                PageManager.OpenPage(PageManager.UIGame17RulePageName, false);
            }
        }

        /// <summary>Asks the server for the wallet again; its coin change refreshes the coins.</summary>
        internal void RecoveryForClient()
        {
            PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, UIRoomSlotMachine.GameDragonId, (int)Game17Global.SubCmd.REFRESH, string.Empty);
        }

        /// <summary>Leaves the room for the lobby.</summary>
        internal void ExitGame()
        {
            PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, UIRoomSlotMachine.GameDragonId, (int)Game17Global.SubCmd.LEAVE, string.Empty);
            LMMonoSingleton<LobbyManager>.GetInstance().SetRoomEnter(null);
            ClientStateMachine.ChangeState("CStateHome");
        }
    }
}
