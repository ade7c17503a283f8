using DominoProto;
using UnityEngine;

namespace IxlaRio
{
    /// <summary>
    /// A seat of the 3D table: the player's name and stack, his win, the mask over a folded
    /// player, the turn ring round his head and where the dealer marker stands for him.
    /// </summary>
    public class Point3DPlayerInfo : MonoBehaviour
    {
        [SerializeField] private GameObject m_InfoRoot;
        [SerializeField] private TextMesh m_NameText;
        [SerializeField] private TextMesh m_JettonText;
        [SerializeField] private TextMesh m_WinText;
        [SerializeField] private GameObject m_BlackMask;
        [SerializeField] private GameObject m_GreenHandBg;
        [SerializeField] private GameObject m_PKGo;
        [SerializeField] private Point3DPlayerHeadMask m_HeadMask;
        [SerializeField] private Transform m_DPos;

        private int mTurnTime;

        /// <summary>An empty seat for the chair.</summary>
        internal void Init(int chair)
        {
            hidePlayerUIImmediately();
        }

        internal void hidePlayerUIImmediately()
        {
            m_InfoRoot.SetActive(false);
            m_BlackMask.SetActive(false);
            m_GreenHandBg.SetActive(false);
            m_PKGo.SetActive(false);
            m_NameText.text = string.Empty;
            m_JettonText.text = string.Empty;
            m_WinText.text = string.Empty;
            m_HeadMask.StopCountdown();
        }

        internal void setActive()
        {
            gameObject.SetActive(true);
        }

        internal void setInactive()
        {
            gameObject.SetActive(false);
        }

        /// <summary>The turn time the table gives a seat, for a turn whose status gives none.</summary>
        internal void UpdateRoomConfig(roomInfoRspBody body)
        {
            mTurnTime = body.turnTime;
        }

        internal void updatePlayerInfoView(ClientProto.RoomMember member)
        {
            showInfo(member.name, member.jetton);
        }

        internal void updateHisMemberInfoView(hisMemberInfo member)
        {
            showInfo(member.name, member.jetton);
            m_BlackMask.SetActive(member.betState == (int)TPBetState.enTPBetState_FOLD);
        }

        /// <summary>The seat's turn state: a fold masks it, a turn with time left runs the ring.</summary>
        internal void onShowUp(ChairStatus status)
        {
            m_BlackMask.SetActive(status.betState == (int)TPBetState.enTPBetState_FOLD);
            if (status.leftTime > 0)
            {
                m_HeadMask.StartCountdown(status.leftTime, status.totalTime > 0 ? status.totalTime : mTurnTime);
            }
            else
            {
                m_HeadMask.StopCountdown();
            }
        }

        internal void updatePlayerUI(long jetton)
        {
            m_JettonText.text = UtilityMethodCollection.ToMoneyString((double)jetton);
        }

        /// <summary>The stack, as a snapshot gives it with the seat's bet in the hand (which the bet stack shows).</summary>
        internal void updatePlayerUI(int jetton, int totalBet)
        {
            updatePlayerUI(jetton);
        }

        /// <summary>The seat takes a pot: its new stack and what it won.</summary>
        internal void updatePlayerGetPoolUI(long jetton, long win, long pool)
        {
            updatePlayerUI(jetton);
            m_WinText.text = "+" + UtilityMethodCollection.ToMoneyString((double)win);
        }

        internal void CloseBlackMask(bool isImmediately)
        {
            m_BlackMask.SetActive(false);
            m_PKGo.SetActive(false);
        }

        /// <summary>Marks a seat that has just sat down and waits for the next hand.</summary>
        internal void showGreenHandBg()
        {
            m_GreenHandBg.SetActive(true);
        }

        internal void onPK()
        {
            m_PKGo.SetActive(true);
        }

        internal Vector3 getDPos()
        {
            return m_DPos.position;
        }

        private void showInfo(string name, long jetton)
        {
            m_InfoRoot.SetActive(true);
            m_NameText.text = name;
            m_WinText.text = string.Empty;
            updatePlayerUI(jetton);
        }
    }
}
