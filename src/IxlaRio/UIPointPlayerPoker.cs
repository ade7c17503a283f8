using DG.Tweening;
using DominoProto;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
    /// <summary>Whether a seat view is the one of a seated player (Game) or of one watching the table (Watch).</summary>
    public enum vp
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
        public void oiq(ClientProto.RoomMember member)
        {
            oim();
            mNameText.text = member.name;
            oik(member.jetton, false);
        }

        /// <summary>The seat as a status snapshot has it; isShow shows its tiles.</summary>
        public void oip(hisMemberInfo info, bool isShow, bool isAnim)
        {
            oim();
            mNameText.text = info.name;
            oik(info.jetton, false);
            ojq((TPBetState)info.betState, info.totalBet, false);
            oiy(isShow);
        }

        /// <summary>A snapshot's empty seat.</summary>
        public void oio()
        {
            oim();
            mNameText.text = string.Empty;
            mChipText.text = string.Empty;
        }

        /// <summary>Back to a seat with nothing going on: no bet, points, win, tip, timer or action bar.</summary>
        public void oim()
        {
            oju();
            oil();
            mWinText.text = string.Empty;
            mTipText.text = string.Empty;
        }

        public void oju()
        {
            ojo();
            mReadyGo.SetActive(false);
            mTimeText.text = string.Empty;
            ShowOperation(false);
        }

        public void oil()
        {
            mPointText.text = string.Empty;
            mCardsGo.SetActive(false);
        }

        public void ojo()
        {
            mBetText.text = string.Empty;
            mChipGo.SetActive(false);
        }

        public void oii(int roomCount, bool isPlaying)
        {
            mCardsGo.SetActive(isPlaying);
        }

        public void oik(long chip, bool isShow)
        {
            mChipText.text = isShow || chip > 0 ? UtilityMethodCollection.ToMoneyString((double)chip) : string.Empty;
        }

        public void oin(long chip, bool isPlaying, bool isAnim)
        {
            oik(chip, true);
            mCardsGo.SetActive(isPlaying);
        }

        /// <summary>The seat's bet in the turn.</summary>
        public void ojq(TPBetState state, long chip, bool isAnim)
        {
            mBetText.text = chip > 0 ? UtilityMethodCollection.ToMoneyString((double)chip) : string.Empty;
            mChipGo.SetActive(chip > 0);
        }

        /// <summary>The points of the hand's two pairs.</summary>
        public void ojm(int first, int second)
        {
            mPointText.text = first + ":" + second;
        }

        /// <summary>The seat at the end of a hand: its points and what it won.</summary>
        public void ojy(CmpPlayer player, int[] points)
        {
            mPointText.text = string.Join(":", points);
            mWinText.text = player.win > 0 ? "+" + UtilityMethodCollection.ToMoneyString((double)player.win) : string.Empty;
        }

        public void ojt(PotCmpRes result)
        {
            mWinText.text = "+" + UtilityMethodCollection.ToMoneyString((double)result.win);
        }

        public void oiw(bool show)
        {
            mReadyGo.SetActive(show);
        }

        public void oiy(bool show)
        {
            mCardsGo.SetActive(show);
        }

        public void ojx()
        {
            oiy(true);
        }

        /// <summary>The seat's turn: the seconds it has; the player's own seat also gets his action bar.</summary>
        public void okc(bool isSelf, int time)
        {
            mTimeText.text = (time / 1000).ToString();
            if (isSelf)
            {
                oiu();
            }
        }

        /// <summary>The player's action bar, with what a raise would add.</summary>
        public void oiu()
        {
            ShowOperation(true);
            mAddChipText.text = UtilityMethodCollection.ToMoneyString((double)oiz());
        }

        private void ShowOperation(bool show)
        {
            mFoldButton.gameObject.SetActive(show);
            mCallButton.gameObject.SetActive(show);
            mRaiseButton.gameObject.SetActive(show);
            mAddChipText.gameObject.SetActive(show);
        }

        public long oiz()
        {
            return RootForIxlaRio.Get().GetCurOp().raiseValue;
        }

        public void ojb(string text, float time)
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

        public UIPointSendCardAnimation ojn()
        {
            return mSendCardAnimation;
        }

        public Transform ojv()
        {
            return mChipGo.transform;
        }

        /// <summary>The bet's chips fly to target (show), or are hidden.</summary>
        public Tween ojw(bool show, Transform target, bool immediately)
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
