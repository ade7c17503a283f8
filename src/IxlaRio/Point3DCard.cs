using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace IxlaRio
{
    /// <summary>
    /// A seat's tiles on the 3D table: face down on the pile in the middle until dealt, then in
    /// front of the seat, face up where their values are known, with the hand's point beside them.
    /// A value of -1 is a tile whose face is not known.
    /// </summary>
    public class Point3DCard : MonoBehaviour
    {
        private const float FLY_TIME = 0.3f;
        private const float TILE_GAP = 0.12f;
        private const float PILE_GAP = 0.05f;

        [SerializeField] private MeshFilter[] m_Tiles;
        [SerializeField] private TextMesh m_PointText;
        [SerializeField] private GameObject m_SpecialGo;

        private Point3DController mController;
        private int mIndex;
        private int[] mCards;
        private bool mIsDealt;

        internal void Init(int index, Point3DController controller)
        {
            mIndex = index;
            mController = controller;
        }

        internal void setCardIndex(int index)
        {
            mIndex = index;
        }

        internal void setInactive()
        {
            gameObject.SetActive(false);
        }

        internal void hide()
        {
            showCard(0, 0, false);
            setPointShown(false);
        }

        /// <summary>Shows the tiles from start, count of them, and hides the rest.</summary>
        internal void showCard(int start, int count, bool isAnimation)
        {
            for (int i = 0; i < m_Tiles.Length; i++)
            {
                m_Tiles[i].gameObject.SetActive(i >= start && i < start + count);
            }
        }

        /// <summary>The tiles go back face down onto the pile, at its slot cardId.</summary>
        internal void resetPosAndQuaternion(int cardId, Vector3 midPos, bool isAnimation)
        {
            mIsDealt = false;
            mCards = null;
            setPointShown(false);
            for (int i = 0; i < m_Tiles.Length; i++)
            {
                m_Tiles[i].mesh = null;
                m_Tiles[i].gameObject.SetActive(true);
                move(m_Tiles[i].transform, pilePos(cardId, i, midPos), isAnimation);
            }
        }

        /// <summary>Tiles still on the pile move to its slot cardId; dealt tiles stay (true: they have left the pile).</summary>
        internal bool updateCardPos(int cardId, Vector3 midPos)
        {
            if (mIsDealt)
            {
                return true;
            }
            for (int i = 0; i < m_Tiles.Length; i++)
            {
                m_Tiles[i].transform.position = pilePos(cardId, i, midPos);
            }
            return false;
        }

        /// <summary>The tiles fly to the seat; the player's own show their faces.</summary>
        internal void sendCard(int[] cardList, bool isSendMySelf)
        {
            mCards = isSendMySelf ? cardList : null;
            mIsDealt = true;
            for (int i = 0; i < cardList.Length && i < m_Tiles.Length; i++)
            {
                setFace(i);
                move(m_Tiles[i].transform, seatPos(i), true);
            }
        }

        /// <summary>The tiles are put in front of the seat at once, as a snapshot or a turn-up has them.</summary>
        internal void recoveryCard(int[] card, int cardCount)
        {
            mCards = card;
            mIsDealt = true;
            showCard(0, cardCount, false);
            for (int i = 0; i < cardCount && i < m_Tiles.Length; i++)
            {
                setFace(i);
                move(m_Tiles[i].transform, seatPos(i), false);
            }
        }

        /// <summary>Deals count tiles from the tile start after delay (when isDelay); the player's own show their faces.</summary>
        internal void setCardSpeed(bool isRobot, int start, int count, bool isDelay, float delay = 0f, float total = 0f,
            bool isShowMine = false, bool isNormalPlayer = false)
        {
            StartCoroutine(deal(start, count, isDelay ? delay : 0f, isShowMine));
        }

        private IEnumerator deal(int start, int count, float delay, bool isShowMine)
        {
            yield return new WaitForSeconds(delay);
            mIsDealt = true;
            for (int i = start; i < start + count && i < m_Tiles.Length; i++)
            {
                m_Tiles[i].gameObject.SetActive(true);
                if (isShowMine)
                {
                    setFace(i);
                }
                move(m_Tiles[i].transform, seatPos(i), true);
            }
        }

        /// <summary>The player's own tile values; the tiles already dealt turn up.</summary>
        internal void resetCardPoint(int[] cards)
        {
            mCards = cards;
            for (int i = 0; i < m_Tiles.Length; i++)
            {
                if (mIsDealt)
                {
                    setFace(i);
                }
            }
        }

        /// <summary>The hand's point beside the tiles; isShowPoint2 shows it as the points of two pairs (tens and ones).</summary>
        internal void setCardPoint(int cardPoint, bool isSpecial, bool isShowPoint2, bool isXuPoint)
        {
            setPointShown(true);
            m_PointText.text = isShowPoint2 ? cardPoint / 10 + ":" + cardPoint % 10 : cardPoint.ToString();
            m_SpecialGo.SetActive(isSpecial);
        }

        /// <summary>Before a new deal: no tiles, no point.</summary>
        internal void clearForReDeal()
        {
            mCards = null;
            mIsDealt = false;
            hide();
        }

        private void setFace(int i)
        {
            m_Tiles[i].mesh = mCards != null && i < mCards.Length && mCards[i] >= 0 ? mController.getCardMesh(mCards[i]) : null;
        }

        private void setPointShown(bool show)
        {
            m_PointText.gameObject.SetActive(show);
            m_SpecialGo.SetActive(false);
        }

        private Vector3 seatPos(int i)
        {
            return transform.position + new Vector3(TILE_GAP * i, 0f, 0f);
        }

        private Vector3 pilePos(int cardId, int i, Vector3 midPos)
        {
            return midPos + new Vector3(PILE_GAP * i, PILE_GAP * cardId, 0f);
        }

        private void move(Transform tile, Vector3 to, bool isAnimation)
        {
            DOTween.Kill(tile);
            if (isAnimation)
            {
                tile.DOMove(to, FLY_TIME);
            }
            else
            {
                tile.position = to;
            }
        }
    }
}
