/*
 * Lays the items of a looping carousel out in several parallel rows, so that each column of
 * m_iConstraintCount items scrolls as one unit. Init gives consecutive items the same scroll value
 * in groups of the row count and builds a table of cross-axis offsets. UpdateItems then places
 * every item from its scroll value and its row slot, and SortItems gives each column an ID from
 * the resulting positions. Clicks and the arrow buttons use those IDs to step between columns.
 * Most overrides defer to the base class when only one row is in use.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

internal sealed class InfiniteLoopViewForMultiline : InfiniteLoopView
{
    [SerializeField]
    private int m_iConstraintCount = 1;

    [SerializeField]
    private bool m_bIsClickForOpen = false;

    /// <summary>
    /// Set by checkItemCountForLock and false unless the child count exceeds twice the row count,
    /// so 2 rows need at least 5 children; while false, drags are ignored and any click opens the
    /// item directly.
    /// </summary>
    private bool _bCanDrag = true;

    /// <summary>
    /// Cross-axis offset for each row, sorted from largest to smallest and indexed by an item's
    /// position within its column; it is built only while null, so later Init calls reuse it.
    /// </summary>
    private float[] _fYAxisValueForPerGroup;

    private void checkItemCountForLock()
    {
        _bCanDrag = 2 * m_iConstraintCount < transform.childCount;
        if (!_bCanDrag)
        {
            if (m_LeftButton != null)
            {
                m_LeftButton.gameObject.SetActive(false);
            }
            if (m_RightButton != null)
            {
                m_RightButton.gameObject.SetActive(false);
            }
            // Clearing the references makes the later button checks in Init skip them, so no click
            // listeners are attached to hidden buttons.
            m_LeftButton = null;
            m_RightButton = null;
        }
    }

    /// <summary>
    /// Walks from the current item by step, wrapping at both ends, to the first item whose
    /// column ID differs from the current one; returns -1 when a full lap finds only the current
    /// column.
    /// </summary>
    private int GetOtherIndex(int step)
    {
        int index = _curItem.GetIndex() + step;
        while (true)
        {
            if (index < 0)
            {
                index = m_ItemLst.Count - 1;
            }
            if (index >= m_ItemLst.Count)
            {
                index = 0;
            }
            if (m_ItemLst[index].GetID() != _curItem.GetID())
            {
                break;
            }
            index = step + index;
            if (index == _curItem.GetIndex())
            {
                index = -1;
                break;
            }
        }
        return index;
    }

    internal override void SwipperMoveCallback(Vector2 delta)
    {
        if (!_bCanDrag)
        {
            return;
        }
        base.SwipperMoveCallback(delta);
    }

    internal override void Init()
    {
        // Zero or negative values are treated as a single row.
        if (m_iConstraintCount <= 1)
        {
            m_iConstraintCount = 1;
        }
        checkItemCountForLock();
        if (m_iConstraintCount == 1)
        {
            base.Init();
        }
        else
        {
            // With no more children than rows everything fits in one column, so the view drops to
            // one row and uses a flat curve whose keys are both 1.
            if (transform.childCount <= m_iConstraintCount)
            {
                m_iConstraintCount = 1;
                m_ScaleCurve = new AnimationCurve(new Keyframe[]
                {
                    new Keyframe(0f, 1f),
                    new Keyframe(1f, 1f)
                });
                base.Init();
            }
            else
            {
                if (_fYAxisValueForPerGroup == null)
                {
                    float rowStep = 0f;
                    float centerValue = 0f;
                    _fYAxisValueForPerGroup = new float[m_iConstraintCount];
                    Vector2 sizeDelta = GetComponent<RectTransform>().sizeDelta;
                    if (m_enSliderFace == Direction.Horizontal)
                    {
                        // rowStep is half of one row's share of the cross-axis size: a height of
                        // 300 with 3 rows gives 50.
                        rowStep = sizeDelta.y / (float)m_iConstraintCount / 2f;
                        centerValue = m_fYFixedValue;
                    }
                    else
                    {
                        rowStep = sizeDelta.x / (float)m_iConstraintCount / 2f;
                        centerValue = m_fXFixedValue;
                    }
                    int firstPair = 1;
                    int pairCount = m_iConstraintCount / 2;
                    int slot = -1;
                    // An odd row count puts one row on the fixed value and pairs the rest above
                    // and below it; an even count leaves the centre empty, so slot starts at -1.
                    if (m_iConstraintCount % 2 != 0)
                    {
                        slot = 0;
                        _fYAxisValueForPerGroup[0] = centerValue;
                    }
                    for (int i = firstPair; i <= pairCount; i++)
                    {
                        _fYAxisValueForPerGroup[++slot] = centerValue + rowStep * (float)i;
                        _fYAxisValueForPerGroup[++slot] = centerValue - rowStep * (float)i;
                    }
                    // The comparer orders values from largest to smallest. With step 50 around a
                    // centre c, 3 rows give c+50, c, c-50 and 4 rows give c+100, c+50, c-50,
                    // c-100.
                    Array.Sort<float>(_fYAxisValueForPerGroup, (float a, float b) => (a <= b) ? ((a == b) ? 0 : 1) : -1);
                }
                m_ItemLst.Clear();
                // The item list is rebuilt from the current children on every call.
                m_ItemLst.AddRange(GetComponentsInChildren<InfiniteLoopViewItem>());
                if (m_ItemLst.Count > 0)
                {
                    MongolListHandler();
                }
                int slotCount = m_ItemLst.Count;
                if (slotCount > 0)
                {
                    // The row count is above one in this branch, so an odd item count is padded by
                    // one slot and the slot count stays even.
                    if (m_iConstraintCount > 1 && slotCount % 2 != 0)
                    {
                        slotCount++;
                    }
                    // _fFactor is one slot's share of the scroll range, rounded to four decimals:
                    // 6 slots give 0.1667.
                    _fFactor = (float)Mathf.RoundToInt(1f / (float)slotCount * 10000f) * 0.0001f;
                    _iCurIndex = slotCount / 2;
                    if (slotCount % 2 == 0)
                    {
                        _iCurIndex = slotCount / 2 - 1;
                    }
                    int countIndex = 0;
                    // Scroll values are handed out from the last item down, so the last item gets
                    // _fFactor times _iCurIndex and each earlier one a step less. With 6 items and
                    // 2 rows _iCurIndex is 2, giving items 5 to 0 the values 0.3334, 0.1667, 0,
                    // -0.1667, -0.3334 and -0.5.
                    for (int j = m_ItemLst.Count - 1; j >= 0; j--)
                    {
                        m_ItemLst[j].SetIndex(j);
                        m_ItemLst[j].SetScrollBarValue(_fFactor * (float)(_iCurIndex - countIndex));
                        m_ItemLst[j].SetActiveForOnlySelectElement(false);
                        m_ItemLst[j].SetInfiniteLoopView(this);
                        countIndex++;
                    }
                    if (m_iConstraintCount > 0)
                    {
                        // Each item then takes the value of the first item in its group of
                        // m_iConstraintCount. In the example above, items 0 and 1 share -0.5,
                        // items 2 and 3 share -0.1667, and items 4 and 5 share 0.1667, forming
                        // three columns.
                        for (int k = 0; k < m_ItemLst.Count; k += m_iConstraintCount)
                        {
                            for (int l = 0; l < m_iConstraintCount; l++)
                            {
                                if (k + l >= m_ItemLst.Count)
                                {
                                    break;
                                }
                                m_ItemLst[k + l].SetScrollBarValue(m_ItemLst[k].GetScrollBarValue());
                            }
                        }
                    }
                    m_iStartIndex = Mathf.Clamp(m_iStartIndex, 0, m_ItemLst.Count - 1);
                    m_ItemSortedLst = new List<InfiniteLoopViewItem>(m_ItemLst.ToArray());
                    if (m_enSliderFace == Direction.Horizontal)
                    {
                        // The length covers one interval per column, which is the slot count
                        // divided by the row count: 6 slots in 2 rows give three intervals.
                        _fTotalHorizontalWIdth = m_fXIntervalWidth * (float)slotCount / (float)m_iConstraintCount;
                    }
                    else
                    {
                        _fTotalHorizontalWIdth = m_fYIntervalWidth * (float)slotCount / (float)m_iConstraintCount;
                    }
                    _curItem = m_ItemLst[m_iStartIndex];
                    // Chosen so that this value plus the start item's scroll value equals 0.5.
                    m_fCurHorizontalValue = 0.5f - _curItem.GetScrollBarValue();
                    Swipeing(0f, m_fCurHorizontalValue, false);
                    // The arrow buttons are hidden when all items fit in a single column.
                    if (m_ItemLst.Count <= m_iConstraintCount)
                    {
                        if (m_LeftButton != null)
                        {
                            m_LeftButton.gameObject.SetActive(false);
                        }
                        if (m_RightButton != null)
                        {
                            m_RightButton.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        if (m_LeftButton)
                        {
                            m_LeftButton.onClick.AddListener(ButtonLeftCallback);
                        }
                        if (m_RightButton)
                        {
                            m_RightButton.onClick.AddListener(ButtonRightCallback);
                        }
                    }
                    // SortItems reads the items' local positions, so it runs after the Swipeing
                    // call above.
                    SortItems();
                }
            }
        }
    }

    internal override void SwipperStopCallback()
    {
        if (!_bCanDrag)
        {
            return;
        }
        base.SwipperStopCallback();
    }

    internal override void ChangeItem(InfiniteLoopViewItem item)
    {
        // When dragging is locked, or m_bIsClickForOpen is set, a click clears the tween flag and
        // opens the item at once instead of scrolling.
        if (!_bCanDrag)
        {
            m_bIsTweenNow = false;
            ShowDropLobbyAndDirectGame(item.gameObject.name);
            return;
        }
        if (m_bIsClickForOpen)
        {
            m_bIsTweenNow = false;
            ShowDropLobbyAndDirectGame(item.gameObject.name);
            return;
        }
        if (!_bCanChangeItemStatus)
        {
            return;
        }
        // A click on another column scrolls to it through the base class; a click on the current
        // column opens it, but not while a tween is still running.
        if (_curItem.GetID() != item.GetID())
        {
            base.ChangeItem(item);
        }
        else if (!m_bIsTweenNow)
        {
            ShowDropLobbyAndDirectGame(item.gameObject.name);
        }
    }

    protected override void ButtonLeftCallback()
    {
        if (!_bCanChangeItemStatus)
        {
            return;
        }
        // Steps backwards, wrapping round, to the nearest item in a different column; -1 means no
        // other column was found, and the click is ignored.
        int otherIndex = GetOtherIndex(-1);
        if (otherIndex == -1)
        {
            return;
        }
        ChangeItem(m_ItemLst[otherIndex]);
    }

    internal override void UpdateItems(float fValue)
    {
        if (m_iConstraintCount == 1)
        {
            base.UpdateItems(fValue);
            return;
        }
        for (int i = 0; i < m_ItemLst.Count; i++)
        {
            float fXAxisValue = GetItemPosition(fValue, m_ItemLst[i].GetScrollBarValue());
            // Items of one column are consecutive in m_ItemLst, so i modulo the row count picks
            // the row; with 2 rows, even indices take the higher offset and odd ones the lower.
            float fYAxisValue = caculationYAxisValueForPerGroup(i);
            float fScale = GetItemScaleRatio(fValue, m_ItemLst[i].GetScrollBarValue());
            float fAlpha = GetItemDepthRatio(fValue, m_ItemLst[i].GetScrollBarValue());
            // For a vertical slider the axes swap: the row offset drives X and the scroll position
            // drives Y.
            if (m_enSliderFace == Direction.Horizontal)
            {
                m_ItemLst[i].Move(fXAxisValue, fYAxisValue, fScale, fAlpha, m_ItemLst.Count);
            }
            else
            {
                m_ItemLst[i].Move(fYAxisValue, fXAxisValue, fScale, fAlpha, m_ItemLst.Count);
            }
        }
    }

    private float caculationYAxisValueForPerGroup(int iIndex)
    {
        return _fYAxisValueForPerGroup[iIndex % m_iConstraintCount];
    }

    protected override void ButtonRightCallback()
    {
        if (!_bCanChangeItemStatus)
        {
            return;
        }
        // Same as the left button, stepping forward through the list.
        int otherIndex = GetOtherIndex(1);
        if (otherIndex == -1)
        {
            return;
        }
        ChangeItem(m_ItemLst[otherIndex]);
    }

    protected override void SortItems()
    {
        if (m_iConstraintCount == 1)
        {
            base.SortItems();
            return;
        }
        if (m_enSliderFace == Direction.Horizontal)
        {
            m_ItemSortedLst.Sort((InfiniteLoopViewItem a, InfiniteLoopViewItem b) => a.transform.localPosition.x.CompareTo(b.transform.localPosition.x));
        }
        else
        {
            m_ItemSortedLst.Sort((InfiniteLoopViewItem a, InfiniteLoopViewItem b) => a.transform.localPosition.y.CompareTo(b.transform.localPosition.y));
        }
        int iD = 0;
        // Items sorted along the scroll axis get an ID that rises by one at each change in
        // position, so only items at exactly the same coordinate share an ID: x values -100, -100,
        // 0, 0 give IDs 0, 0, 1, 1.
        for (int i = 0; i < m_ItemSortedLst.Count; i++)
        {
            if (i > 0 && compareItemPosition(m_ItemSortedLst[i], m_ItemSortedLst[i - 1]) != 0)
            {
                iD++;
            }
            m_ItemSortedLst[i].SetID(iD);
        }
    }

    private int compareItemPosition(InfiniteLoopViewItem a, InfiniteLoopViewItem b)
    {
        if (m_enSliderFace == Direction.Horizontal)
        {
            return a.transform.localPosition.x.CompareTo(b.transform.localPosition.x);
        }
        return a.transform.localPosition.y.CompareTo(b.transform.localPosition.y);
    }

    protected override int CalculateMovedGridCount(InfiniteLoopViewItem a, InfiniteLoopViewItem b)
    {
        if (m_iConstraintCount == 1)
        {
            return base.CalculateMovedGridCount(a, b);
        }
        return base.CalculateMovedGridCount(a, b) * 2;
    }
}
