using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// One layout of the table (24, 36 or 50): its cells, numbers 0 to the layout's highest first
    /// (named by number), then the UIGame7Config.ExternCount others (E0, E1 …). A cell's index is
    /// its place in that order; each cell shows the chip and the amount bet on it.
    /// </summary>
    public class UIGame7TableChipsItem : MonoBehaviour
    {
        public delegate void BetClick(int index);
        public BetClick onNumberClickEvent;
        public BetClick onExternClickEvent;

        /// <summary>The numbers of the layout, 0 included; the prefab sets it.</summary>
        public int mNumberCount;

        [SerializeField]
        private RectTransform mHorizontalRect;
        [SerializeField]
        private RectTransform mVerticalRect;
        /// <summary>A cell: Button and background Image, a Chip child (Image, press) and a Bet child (Text).</summary>
        [SerializeField]
        private GameObject mCellPrefab;

        private readonly List<Button> cells = new List<Button>();
        private UIGame7TableChips table;
        private Sprite cellSprite;
        private GameObject highLight;

        public RectTransform GetHorizontalRect()
        {
            return mHorizontalRect;
        }

        public RectTransform GetVerticalRect()
        {
            return mVerticalRect;
        }

        /// <summary>Makes the cells on the first call; every call empties them and closes betting.</summary>
        public void Init()
        {
            table = GetComponentInParent<UIGame7TableChips>();
            for (int i = cells.Count; i < mNumberCount + UIGame7Config.ExternCount; i++)
            {
                int index = i;
                GameObject cell = Instantiate(mCellPrefab, mHorizontalRect);
                cell.name = i < mNumberCount ? i.ToString() : "E" + (i - mNumberCount);
                cell.GetComponent<Button>().onClick.AddListener(() => OnCellClick(index));
                cell.GetComponentInChildren<UIGame7TableChipsPress>().nNum = i;
                cells.Add(cell.GetComponent<Button>());
            }
            cellSprite = cells[0].GetComponent<Image>().sprite;
            ClearAllBet();
            SetBetStatus(false);
        }

        private void OnCellClick(int index)
        {
            if (index < mNumberCount)
            {
                if (onNumberClickEvent != null) onNumberClickEvent(index);
            }
            else if (onExternClickEvent != null)
            {
                onExternClickEvent(index - mNumberCount);
            }
        }

        /// <summary>Cells take bets only while betting is open.</summary>
        public void SetBetStatus(bool a)
        {
            foreach (Button cell in cells)
            {
                cell.interactable = a;
            }
        }

        /// <summary>On the tilted table the chips turn back against the tilt so that they stand up.</summary>
        public void Set3DSpecialTransform(bool isTo3d)
        {
            foreach (Button cell in cells)
            {
                cell.transform.Find("Chip").localRotation = Quaternion.Euler(isTo3d ? -UIGame7Config.Table3DRotationH.x : 0f, 0f, 0f);
            }
        }

        /// <summary>
        /// The cell's confirmed and pending (-1 or 0: none) bets pick the chip, shownBet is the amount
        /// the label shows, isRefused marks a bet the server refused. With no amount and no refusal the chip hides.
        /// </summary>
        public void SetOneBetCount(int cell, long confirmedBet, long pendingBet, long shownBet, bool isRefused)
        {
            Image chip = cells[cell].transform.Find("Chip").GetComponent<Image>();
            chip.sprite = table.GetChipsImg(confirmedBet, pendingBet, chip, isRefused);
            chip.gameObject.SetActive(shownBet > 0 || isRefused);
            cells[cell].transform.Find("Bet").GetComponent<Text>().text = shownBet > 0 ? UIGame7Config.GetKg(shownBet) : string.Empty;
        }

        public void ClearAllBet()
        {
            for (int i = 0; i < cells.Count; i++)
            {
                SetOneBetCount(i, 0, 0, 0, false);
            }
        }

        /// <summary>Puts the highlight on number value's cell; with blue the cell's background turns blue too.</summary>
        public void SetHighLightImage(GameObject go, int value, bool blue)
        {
            highLight = go;
            go.transform.SetParent(cells[value].transform, false);
            go.transform.localPosition = Vector3.zero;
            go.SetActive(true);
            if (blue)
            {
                cells[value].GetComponent<Image>().sprite = table.GetBlueSprite();
            }
        }

        public void RemoveAllHighLight()
        {
            if (highLight != null)
            {
                highLight.SetActive(false);
            }
        }

        public void RemoveAllBlueImg()
        {
            foreach (Button cell in cells)
            {
                cell.GetComponent<Image>().sprite = cellSprite;
            }
        }
    }
}
