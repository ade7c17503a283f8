using ClientProto;
using Game21Proto;
using UnityEngine;

namespace Game21
{
    /// <summary>
    /// The root of game 21's (BirdsParty) table scene: sets the HUD and the player info up from the
    /// room and the account, sends the HUD's bet and back as game messages, and hands the spin
    /// results and level changes the server pushes to both.
    /// </summary>
    public class UIGame21Root : MonoBehaviour
    {
        internal const string GAME_ID = "21";
        /// <summary>Sub-commands: sent (bet, leave) and pushed (spin result, level).</summary>
        internal const int SUB_BET = 1, SUB_LEAVE = 2, SUB_SPIN_RESULT = 3, SUB_LEVEL = 4;

        [SerializeField] private UIGame21ForUI m_ForUI;
        [SerializeField] private UIGame21PlayerInfo m_PlayerInfo;

        private int logicSeq;
        private int[] _bets = new int[0];
        private int _betIndex;
        private int _level = 1;
        private long _chipsRate = 1;

        public static UIGame21Root Get()
        {
            return FindObjectOfType<UIGame21Root>();
        }

        /// <summary>The sequence of the last game message the server pushed.</summary>
        public int getLogicSeq()
        {
            return logicSeq;
        }

        /// <summary>Coins to one chip, as the room gives it (at least 1).</summary>
        internal long GetChipsRate()
        {
            return _chipsRate;
        }

        private void Start()
        {
            Game21Proto.RoomInfo room = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnter().game21;
            AccountBaseInfo me = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            _chipsRate = room.chipsRate > 0 ? room.chipsRate : 1;
            _bets = room.bets ?? _bets;
            _level = room.level;

            m_ForUI.Init();
            m_ForUI.onBackEvent = OnBack;
            m_ForUI.onBetChangeByMenuEvent = OnBetChangeByMenu;
            m_ForUI.onBetChangeBySideBtnEvent = OnBetChangeBySideBtn;
            m_ForUI.SetRoomId(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnter().roomid);
            m_ForUI.SetBetMenuButtons(_bets);
            m_ForUI.SetPlayMode(true);
            m_ForUI.MoveLevelAction(Game21ViewState.enGameState_In_CommonGame, _level);
            m_ForUI.SetLevelInfo(_level, room.maxLevel);
            m_ForUI.SetBet(_bets.Length > 0 ? _bets[_betIndex] : 0);
            m_PlayerInfo.Init(me.icon, me.coin, me.name);
            m_PlayerInfo.SetPlayMode(true);

            GameSocketManager.AddMessageHandle(GAME_ID, SUB_SPIN_RESULT, OnSpinResult);
            GameSocketManager.AddMessageHandle(GAME_ID, SUB_LEVEL, OnLevel);
        }

        private void OnDestroy()
        {
            GameSocketManager.RemoveMessageHandle(GAME_ID, SUB_SPIN_RESULT, OnSpinResult);
            GameSocketManager.RemoveMessageHandle(GAME_ID, SUB_LEVEL, OnLevel);
        }

        /// <summary>Leaves the room: the server is told, and the player is back in the lobby.</summary>
        private void OnBack()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON_BACK);
            PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, GAME_ID, SUB_LEAVE, string.Empty);
            LMMonoSingleton<LobbyManager>.GetInstance().SetRoomEnter(null);
            ClientStateMachine.ChangeState("CStateHome");
        }

        private void OnBetChangeByMenu(int a_Index)
        {
            m_ForUI.HideBetMenuRoot();
            SendBet(a_Index);
        }

        /// <summary>One bet up or down, kept within the room's bets.</summary>
        private void OnBetChangeBySideBtn(int a_Sign)
        {
            SendBet(Mathf.Clamp(_betIndex + a_Sign, 0, _bets.Length - 1));
        }

        private void SendBet(int a_Index)
        {
            if (_bets.Length == 0)
            {
                return;
            }
            _betIndex = a_Index;
            m_ForUI.SetBet(_bets[_betIndex]);
            CS_BET bet = new CS_BET();
            bet.bet = _bets[_betIndex];
            PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, GAME_ID, SUB_BET, JsonUtility.ToJson(bet));
        }

        /// <summary>The win rolls up on the HUD, the balance on the player info; the free game's trigger, count and win show.</summary>
        private void OnSpinResult(JsonTextMessage a_Msg)
        {
            SC_SPIN_RESULT_body body = a_Msg.Parse<SC_SPIN_RESULT>().body;
            logicSeq = body.logicSeq;
            // The free win's Clear() stops every roll, so it starts before the win rolls.
            if (body.freeWin > 0)
            {
                StartCoroutine(m_ForUI.JumpFreeGameWin(body.freeWin));
            }
            m_ForUI.SetPeriodeId(body.periodeId);
            m_ForUI.JumpCoin(body.win);
            LMMonoSingleton<LoginManager>.GetInstance().SetAllCoin(body.coin);
            m_PlayerInfo.SetServerChips(body.coin);
            m_PlayerInfo.SyncChipsFromServer(true);
            if (body.freeTrigger > 0)
            {
                StartCoroutine(m_ForUI.DoFreeTrigger(body.freeTrigger, Vector3.zero, Vector3.zero));
            }
            if (body.freeTotal > 0)
            {
                m_ForUI.SetFreeGameCount(body.freeCur, body.freeTotal);
            }
        }

        /// <summary>The level's background (or the free game's) and the level text.</summary>
        private void OnLevel(JsonTextMessage a_Msg)
        {
            SC_LEVEL_body body = a_Msg.Parse<SC_LEVEL>().body;
            logicSeq = body.logicSeq;
            _level = body.level;
            m_ForUI.MoveLevelAction((Game21ViewState)body.state, _level);
            m_ForUI.SetLevelInfo(_level, body.maxLevel);
        }
    }
}
