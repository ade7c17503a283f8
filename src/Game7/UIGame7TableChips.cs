/*
 * Drives a betting table's UI. Init picks one of three chip-layout items by table type, hides the
 * other two and routes that item's number and outside-bet clicks to UIGame7Root. TableTo3D tilts
 * the horizontal and vertical table images and their chip layers into a 3D pose, or back to flat,
 * using DOTween or by setting transforms directly. GetChipsImg picks a chip sprite by comparing a
 * cell's bet total with the current blind list. Init must run before any method that uses
 * CurTableChipsItem, because that field stays null until then.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game7
{
    public class UIGame7TableChips : MonoBehaviour
    {
        [SerializeField]
        private GameObject mTableMaskGo;
        [SerializeField]
        private GameObject mTableFrameGoH;
        [SerializeField]
        private GameObject mTableFrameGoV;
        [SerializeField]
        private GameObject mTableShaodwGo;
        [SerializeField]
        private UIGame7TableChipsItem mTableChipsItem24;
        [SerializeField]
        private UIGame7TableChipsItem mTableChipsItem36;
        [SerializeField]
        private UIGame7TableChipsItem mTableChipsItem50;
        [SerializeField]
        private RectTransform mTableImgH;
        [SerializeField]
        private RectTransform mTableImgV;
        [SerializeField]
        private GameObject mHighLightGo;
        /// <summary>
        /// Index 0 is returned for no bet or no blind list, the last entry for totals below the
        /// first blind or for an unmatched chip value, and the indexes in between by blind level in
        /// GetChipsImg.
        /// </summary>
        [SerializeField]
        private Sprite[] mChipsSprite;
        [SerializeField]
        private Sprite mErrorBetSprite;

        [SerializeField]
        private Sprite mBlueBkgSprite;

        [SerializeField]
        private Sprite mBorderFullSprite;
        [SerializeField]
        private Sprite mBorderTornHSprite;
        [SerializeField]
        private Sprite mBorderTornVSprite;
        

        /// <summary>
        /// The chip layout chosen by Init; every bet, highlight and 3D call is forwarded to it.
        /// </summary>
        private UIGame7TableChipsItem CurTableChipsItem = null;
        /// <summary>
        /// Each tween array holds move, rotate and scale in slots 0, 1 and 2, as TableTo3DTween
        /// fills them.
        /// </summary>
        private Tweener[] TableTweenersH = new Tweener[3];
        private Tweener[] TableTweenersV = new Tweener[3];
        private Tweener[] TableChipsTweenersH = new Tweener[3];
        private Tweener[] TableChipsTweenersV = new Tweener[3];

        private void Start()
        {
        }

        /// <summary>
        /// Kills every stored tween so that a new TableTo3D call does not compete with one still
        /// running. Slots are null until the first animated call, so the null-conditional calls
        /// skip them.
        /// </summary>
        private void StopTween()
        {
            TableTweenersH[0]?.Kill();
            TableTweenersH[1]?.Kill();
            TableTweenersH[2]?.Kill();
            TableTweenersV[0]?.Kill();
            TableTweenersV[1]?.Kill();
            TableTweenersV[2]?.Kill();

            TableChipsTweenersH[0]?.Kill();
            TableChipsTweenersH[1]?.Kill();
            TableChipsTweenersH[2]?.Kill();
            TableChipsTweenersV[0]?.Kill();
            TableChipsTweenersV[1]?.Kill();
            TableChipsTweenersV[2]?.Kill();
        }

        private void OnDestroy()
        {
            mTableChipsItem24 = null;
            mTableChipsItem36 = null;
            mTableChipsItem50 = null;
            mTableImgH = null;
            mTableImgV = null;
            mChipsSprite = null;
            mErrorBetSprite = null;
            CurTableChipsItem = null;
            TableTweenersH= null;
            TableTweenersV= null;
            TableChipsTweenersH = null;
            TableChipsTweenersV = null;
            mHighLightGo = null;
            mTableMaskGo = null;
            mTableFrameGoH = null;
            mTableFrameGoV = null;
            mTableShaodwGo = null;
        }

        /// <summary>
        /// Callback installed on the current chip item by Init. A negative index is logged and
        /// dropped, and any other index is sent to the root as a number bet.
        /// </summary>
        void HandleNumberBetClick(int index)
        {
            if (index < 0)
            {
                Debug.LogError("bet index error : " + index);
                return;
            }
            UIGame7Root.Instance.SendNumberClickBet(index);
        }

        #region table api

        /// <summary>
        /// With animate, all three tweens use UIGame7Config.TweenTime, so they end together.
        /// Without it, the values are set at once and the array keeps its previous, already killed,
        /// tweens.
        /// </summary>
        private void TableTo3DTween(RectTransform target, Vector2 position, Vector3 rotation, Vector3 scale, Tweener[] tweens, bool animate)
        {
            if (animate)
            {
                tweens[0] = target.DOLocalMove(position, UIGame7Config.TweenTime);
                tweens[1] = target.DOLocalRotate(rotation, UIGame7Config.TweenTime);
                tweens[2] = target.DOScale(scale, UIGame7Config.TweenTime);
            }
            else
            {
                target.localPosition = position;
                // The rotation reaches here as Euler angles; a Vector2 from TableTo3D has z = 0.
                target.localRotation = Quaternion.Euler(rotation.x, rotation.y, rotation.z);
                target.localScale = scale;
            }

        }

        /// <summary>
        /// Old tweens are stopped first, then the table image and the chip layer of each
        /// orientation get the same target pose so that the chips stay aligned with the table.
        /// </summary>
        public void TableTo3D(bool isTo3d, bool animate)
        {
            StopTween();
            Vector2 TempHPos = isTo3d ? UIGame7Config.Table3DPositionH : Vector2.zero;
            Vector2 TempVPos = isTo3d ? UIGame7Config.Table3DPositionV : Vector2.zero;
            // Only the horizontal side rotates; the vertical side gets Vector3.zero for rotation
            // and changes only position and scale.
            Vector2 TempRotation = isTo3d ? UIGame7Config.Table3DRotationH : Vector2.zero;
            Vector3 TempHScale = isTo3d ? UIGame7Config.Table3DScaleH : Vector3.one;
            Vector3 TempVScale = isTo3d ? UIGame7Config.Table3DScaleV : Vector3.one;
            TableTo3DTween(mTableImgH, TempHPos, TempRotation, TempHScale, TableTweenersH, animate);
            TableTo3DTween(CurTableChipsItem.GetHorizontalRect(), TempHPos, TempRotation, TempHScale, TableChipsTweenersH, animate);
            TableTo3DTween(mTableImgV, TempVPos, Vector3.zero, TempVScale, TableTweenersV, animate);
            TableTo3DTween(CurTableChipsItem.GetVerticalRect(), TempVPos, Vector3.zero, TempVScale, TableChipsTweenersV, animate);

            if (animate)
            {
                // Frame, shadow and mask visibility waits for the vertical chip scale tween, which
                // ends with the others, so the frame appears only after the tilt has finished.
                TableChipsTweenersV[2].OnComplete(()=>
                {
                    mTableFrameGoH.gameObject.SetActive(isTo3d);
                    mTableFrameGoV.gameObject.SetActive(isTo3d);
                    mTableShaodwGo.gameObject.SetActive(isTo3d);
                    mTableMaskGo.gameObject.SetActive(!isTo3d);
                });
            }
            else
            {
                mTableFrameGoH.gameObject.SetActive(isTo3d);
                mTableFrameGoV.gameObject.SetActive(isTo3d);
                mTableShaodwGo.gameObject.SetActive(isTo3d);
                mTableMaskGo.gameObject.SetActive(!isTo3d);
            }

            // Runs right away, even when animating, not in the completion callback.
            CurTableChipsItem.Set3DSpecialTransform(isTo3d);
        }

        void HanldeExternBetClick(int index)
        {
            if (index < 0)
            {
                Debug.LogError("bet index error : " + index);
                return;
            }
            UIGame7Root.Instance.SendExternClickBet(index);
        }

        public void StartBet()
        {
            CurTableChipsItem.SetBetStatus(true);
        }

        public void StopBet()
        {
            CurTableChipsItem.SetBetStatus(false);
        }
        #endregion

        #region Set bet Value
        /// <summary>
        /// T36 gets the torn border sprites and loses its shadow image. Any other type keeps the
        /// full border. Any type other than T24 or T36 selects the 50 layout.
        /// </summary>
        public void Init(enTableType tableType)
        {
            UIGame7TableChipsItem TempUnUseItem1 = null;
            UIGame7TableChipsItem TempUnUseItem2 = null;

            if (mTableFrameGoH && mTableFrameGoV)
            {
                Image horizontalImage = mTableFrameGoH.transform.GetComponent<Image>();
                Image verticalImage = mTableFrameGoV.transform.GetComponent<Image>();
                Sprite horizontalSprite = mBorderFullSprite;
                Sprite verticalSprite = mBorderFullSprite;

                if (tableType == enTableType.T36)
                {
                    horizontalSprite = mBorderTornHSprite;
                    verticalSprite = mBorderTornVSprite;
                }

                if (horizontalImage)
                {
                    horizontalImage.sprite = horizontalSprite;
                }
                if (verticalImage)
                {
                    verticalImage.sprite = verticalSprite;
                }
            }
            if (tableType == enTableType.T24)
            {
                CurTableChipsItem = mTableChipsItem24;
                TempUnUseItem1 = mTableChipsItem36;
                TempUnUseItem2 = mTableChipsItem50;
            }
            else if (tableType == enTableType.T36)
            {
                CurTableChipsItem = mTableChipsItem36;
                TempUnUseItem1 = mTableChipsItem24;
                TempUnUseItem2 = mTableChipsItem50;
                if (mTableShaodwGo)
                {
                    Image shadowImage = mTableShaodwGo.transform.GetComponent<Image>();
                    if (shadowImage)
                    {
                        shadowImage.enabled = false;
                    }
                }
            }
            else
            {
                CurTableChipsItem = mTableChipsItem50;
                TempUnUseItem1 = mTableChipsItem36;
                TempUnUseItem2 = mTableChipsItem24;
            }

            if (TempUnUseItem1 != null)
            {
                TempUnUseItem1.gameObject.SetActive(false);
            }

            if (TempUnUseItem2 != null)
            {
                TempUnUseItem2.gameObject.SetActive(false);
            }

            if (CurTableChipsItem != null)
            {
                // The scale is reset to 1 before the item is shown and initialised.
                CurTableChipsItem.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                CurTableChipsItem.gameObject.SetActive(true);
                CurTableChipsItem.Init();
                // The callbacks are assigned rather than added, so calling Init again replaces the
                // handlers instead of stacking them.
                CurTableChipsItem.onNumberClickEvent = HandleNumberBetClick;
                CurTableChipsItem.onExternClickEvent = HanldeExternBetClick;
            }
        }

        /// <summary>
        /// The cell index and the three bet amounts pass unchanged to the current item, which
        /// decides how to show them.
        /// </summary>
        public void SetOneBet(int cell, long confirmedBet, long pendingBet, long shownBet, bool isRefused = false)
        {
            CurTableChipsItem.SetOneBetCount(cell, confirmedBet, pendingBet, shownBet, isRefused);
        }

        public void ClearAllChips()
        {
            CurTableChipsItem.ClearAllBet();
        }
        #endregion

        #region common image
        /// <summary>
        /// A refused bet returns the error sprite first. After that, a confirmed or pending value
        /// of -1 counts as 0.
        /// </summary>
        public Sprite GetChipsImg(long confirmedBet, long pendingBet, Image chipImage, bool isRefused = false)
        {
            if(isRefused)
            {
                return mErrorBetSprite;
            }

            int TempStoreValueIndex = -1;
            if (UIGame7Root.Instance.CurAllBlind == null)
            {
                return mChipsSprite[0];
            }
            confirmedBet = confirmedBet == -1 ? 0 : confirmedBet;
            pendingBet = pendingBet == -1 ? 0 : pendingBet;
            long TotalChips = confirmedBet + pendingBet;
            if (TotalChips == 0)
            {
                return mChipsSprite[0];
            }
            else if (TotalChips < UIGame7Root.Instance.CurAllBlind[0])
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }
            else
            {
                bool isFind = true;
                if (UIGame7Root.Instance.CurAllBlind != null)
                {
                    // Scans blind levels 0 to Length-3 for the range holding the total, and notes
                    // whether the current chip value equals one of those levels. Example with
                    // blinds [10, 50, 100, 500] and total 70: i=1 matches, since 50 <= 70 < 100,
                    // giving index 1.
                    for (int i = 0; i < UIGame7Root.Instance.CurAllBlind.Length - 2; i++)
                    {
                        if (UIGame7Root.Instance.CurAllBlind[i] <= TotalChips && TotalChips < UIGame7Root.Instance.CurAllBlind[i + 1])
                        {
                            TempStoreValueIndex = i;
                        }
                        if (UIGame7Root.Instance.CurOneChips == UIGame7Root.Instance.CurAllBlind[i])
                        {
                            isFind = false;
                        }
                    }

                    // With no range matched (for example, a total of 600 with the blinds above),
                    // the index falls back to Length-2, which is 2.
                    TempStoreValueIndex = TempStoreValueIndex == -1 ? UIGame7Root.Instance.CurAllBlind.Length - 2 : TempStoreValueIndex;
                    // Level Length-2 is also accepted as a match for the current chip value; the
                    // last level is not.
                    if(UIGame7Root.Instance.CurOneChips == UIGame7Root.Instance.CurAllBlind[UIGame7Root.Instance.CurAllBlind.Length - 2])
                    {
                        isFind = false;
                    }
                }

                // When the current chip value matched no checked level, the last sprite is
                // returned; otherwise the sprite is chosen by blind range.
                if (isFind)
                {
                    return mChipsSprite[mChipsSprite.Length - 1];
                }
                else
                {
                    return mChipsSprite[TempStoreValueIndex];
                }
            }
        }
        #endregion

        #region api for line bet

        /// <summary>
        /// Passes the shared highlight object to the current item, which marks the given value.
        /// </summary>
        public void SetValueHighLight(int value)
        {
            CurTableChipsItem.SetHighLightImage(mHighLightGo, value, true);
        }

        public void RemoveHighLight()
        {
            CurTableChipsItem.RemoveAllHighLight();
        }

        public void RemoveAllBlueImg()
        {
            CurTableChipsItem.RemoveAllBlueImg();
        }

        /// <summary>
        /// Supplies the blue background sprite to callers that mark cells.
        /// </summary>
        public Sprite GetBlueSprite()
        {
            return mBlueBkgSprite;
        }

        /// <summary>
        /// TableTo3D also switches this mask, turning it on when the table goes flat.
        /// </summary>
        public void ShowTableMask()
        {
            mTableMaskGo.SetActive(true);
        }

        public void HideTableMask()
        {
            mTableMaskGo.SetActive(false);
        }
        #endregion

    }
}
