using DG.Tweening;

namespace UnityEngine.UI
{
    /// <summary>
    /// A row of pages of which one is centred: Init takes the children of its content as the
    /// pages; the centred page slides into view as the index changes.
    /// </summary>
    public class CenterView : MonoBehaviour
    {
        [SerializeField] private RectTransform mContent;
        [SerializeField] private float mPageWidth = 600f;

        private int mIndex;

        public void Init()
        {
            mIndex = 0;
        }

        /// <summary>Centres a page: at once, or sliding over a short time.</summary>
        public void MoveToPage(int index, bool immediately)
        {
            mIndex = Mathf.Clamp(index, 0, mContent.childCount - 1);
            Vector2 target = new Vector2(-mIndex * mPageWidth, mContent.anchoredPosition.y);
            if (immediately)
            {
                mContent.anchoredPosition = target;
            }
            else
            {
                mContent.DOAnchorPos(target, 0.3f);
            }
        }

        /// <summary>The centred page.</summary>
        public GameObject GetCenterItem()
        {
            return mContent.GetChild(mIndex).gameObject;
        }

        /// <summary>Whether a page lies to the left.</summary>
        public bool HasLeftPage()
        {
            return mIndex > 0;
        }

        /// <summary>Whether a page lies to the right.</summary>
        public bool HasRightPage()
        {
            return mIndex < mContent.childCount - 1;
        }

        public void MoveLeft()
        {
            MoveToPage(mIndex - 1, false);
        }

        public void MoveRight()
        {
            MoveToPage(mIndex + 1, false);
        }
    }
}
