using DG.Tweening;
using DominoProto;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
    /// <summary>Whether a seat view is the one of a seated player (Game) or of one watching the table (Watch).</summary>
    public enum PointPlayerMode
    {
        enPlayerMode_Game,
        enPlayerMode_Watch,
    }

    /// <summary>
    /// A seat's view in the table's UI: name, stack, bet, the hand's points, tips and, on the
    /// player's own seat, the bar of his actions (fold, call, raise) while it is his turn.
    /// </summary>
    public class UIPointPlayerPoker : MonoBehaviour
    {
        [SerializeField] private Text mNameText;
        [SerializeField] private Text mChipText;
        [SerializeField] private Text mBetText;
        [SerializeField] private Text mPointText;
        [SerializeField] private Text mWinText;
        [SerializeField] private Text mTipText;
        [SerializeField] private Text mTimeText;
        [SerializeField] private GameObject mReadyGo;
        [SerializeField] private GameObject mCardsGo;
        [SerializeField] private GameObject mChipGo;
        [SerializeField] private UIPointSendCardAnimation mSendCardAnimation;
        [SerializeField] private Button mFoldButton;
        [SerializeField] private Button mCallButton;
        [SerializeField] private Button mRaiseButton;
        [SerializeField] private Text mAddChipText;

        private void OnEnable()
        {
            mFoldButton.onClick.AddListener(OnFoldClick);
            mCallButton.onClick.AddListener(OnCallClick);
            mRaiseButton.onClick.AddListener(OnRaiseClick);
        }

        private void OnDisable()
        {
            mFoldButton.onClick.RemoveListener(OnFoldClick);
            mCallButton.onClick.RemoveListener(OnCallClick);
            mRaiseButton.onClick.RemoveListener(OnRaiseClick);
        }

        private void OnFoldClick()
        {
            RootForIxlaRio.Get().SendBet(TPBetState.enTPBetState_FOLD);
        }

        private void OnCallClick()
        {
            RootForIxlaRio.Get().SendBet(TPBetState.enTPBetState_CALL);
        }

        private void OnRaiseClick()
        {
            RootForIxlaRio.Get().SendBet(TPBetState.enTPBetState_RAISE);
        }

        /// <summary>The seat of a member: his name and stack, nothing else yet.</summary>
        public void SetPlayer(ClientProto.RoomMember member)
        {
            ResetSeat();
            mNameText.text = member.name;
            SetChip(member.jetton, false);
        }

        /// <summary>The seat as a status snapshot has it; isShow shows its tiles.</summary>
        public void ShowHisMember(hisMemberInfo info, bool isShow, bool isAnim)
        {
            ResetSeat();
            mNameText.text = info.name;
            SetChip(info.jetton, false);
            SetBet((TPBetState)info.betState, info.totalBet, false);
            ShowCards(isShow);
        }

        /// <summary>A snapshot's empty seat.</summary>
        public void ShowEmptySeat()
        {
            ResetSeat();
            mNameText.text = string.Empty;
            mChipText.text = string.Empty;
        }

        /// <summary>Back to a seat with nothing going on: no bet, points, win, tip, timer or action bar.</summary>
        public void ResetSeat()
        {
            ClearTurnState();
            ClearCards();
            mWinText.text = string.Empty;
            mTipText.text = string.Empty;
        }

        public void ClearTurnState()
        {
            ClearBet();
            mReadyGo.SetActive(false);
            mTimeText.text = string.Empty;
            ShowOperation(false);
        }

        public void ClearCards()
        {
            mPointText.text = string.Empty;
            mCardsGo.SetActive(false);
        }

        public void ClearBet()
        {
            mBetText.text = string.Empty;
            mChipGo.SetActive(false);
        }

        public void SetLayout(int roomCount, bool isPlaying)
        {
            mCardsGo.SetActive(isPlaying);
        }

        public void SetChip(long chip, bool isShow)
        {
            mChipText.text = isShow || chip > 0 ? UtilityMethodCollection.ToMoneyString((double)chip) : string.Empty;
        }

        public void UpdateChip(long chip, bool isPlaying, bool isAnim)
        {
            SetChip(chip, true);
            mCardsGo.SetActive(isPlaying);
        }

        /// <summary>The seat's bet in the turn.</summary>
        public void SetBet(TPBetState state, long chip, bool isAnim)
        {
            mBetText.text = chip > 0 ? UtilityMethodCollection.ToMoneyString((double)chip) : string.Empty;
            mChipGo.SetActive(chip > 0);
        }

        /// <summary>The points of the hand's two pairs.</summary>
        public void SetPoints(int first, int second)
        {
            mPointText.text = first + ":" + second;
        }

        /// <summary>The seat at the end of a hand: its points and what it won.</summary>
        public void ShowCompareResult(CmpPlayer player, int[] points)
        {
            mPointText.text = string.Join(":", points);
            mWinText.text = player.win > 0 ? "+" + UtilityMethodCollection.ToMoneyString((double)player.win) : string.Empty;
        }

        public void ShowPotResult(PotCmpRes result)
        {
            mWinText.text = "+" + UtilityMethodCollection.ToMoneyString((double)result.win);
        }

        public void ShowReady(bool show)
        {
            mReadyGo.SetActive(show);
        }

        public void ShowCards(bool show)
        {
            mCardsGo.SetActive(show);
        }

        public void RefreshCards()
        {
            ShowCards(true);
        }

        /// <summary>The seat's turn: the seconds it has; the player's own seat also gets his action bar.</summary>
        public void StartTimer(bool isSelf, int time)
        {
            mTimeText.text = (time / 1000).ToString();
            if (isSelf)
            {
                ShowSelfOperation();
            }
        }

        /// <summary>The player's action bar, with what a raise would add.</summary>
        public void ShowSelfOperation()
        {
            ShowOperation(true);
            mAddChipText.text = UtilityMethodCollection.ToMoneyString((double)GetAddChip());
        }

        private void ShowOperation(bool show)
        {
            mFoldButton.gameObject.SetActive(show);
            mCallButton.gameObject.SetActive(show);
            mRaiseButton.gameObject.SetActive(show);
            mAddChipText.gameObject.SetActive(show);
        }

        public long GetAddChip()
        {
            return RootForIxlaRio.Get().GetCurOp().raiseValue;
        }

        public void ShowTip(string text, float time)
        {
            mTipText.text = text;
            CancelInvoke("ClearTip");
            if (time > 0)
            {
                Invoke("ClearTip", time);
            }
        }

        private void ClearTip()
        {
            mTipText.text = string.Empty;
        }

        public UIPointSendCardAnimation GetSendCardAnimation()
        {
            return mSendCardAnimation;
        }

        public Transform GetChipTransform()
        {
            return mChipGo.transform;
        }

        /// <summary>The bet's chips fly to target (show), or are hidden.</summary>
        public Tween MoveChip(bool show, Transform target, bool immediately)
        {
            mChipGo.SetActive(show);
            if (!show)
            {
                return null;
            }
            return mChipGo.transform.DOMove(target.position, immediately ? 0f : 0.3f);
        }
    }
}
