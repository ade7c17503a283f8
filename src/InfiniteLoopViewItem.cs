/*
 * Represents a single carousel entry that forwards drag deltas to its owning view and treats a
 * short press as a click. It stores the index, column ID and scroll value that the view assigns to
 * it. The view drives its layout through Move and toggles its selection and badge visuals.
 * SetInfiniteLoopView must be called before a click, because OnPointerClick uses the view without
 * checking it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

internal sealed class InfiniteLoopViewItem : MonoBehaviour, IPointerClickHandler, IEventSystemHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private int _iIndex;

    private int _iID;

    private float _fScrollBarValue;

    [SerializeField]
    private RectTransform m_NewImageRT;

    [SerializeField]
    private float m_NewOnOneLineTextY;

    [SerializeField]
    private float m_NewOnTwoLineTextY = -36f;

    [SerializeField]
    private Text m_SecondText;

    [SerializeField]
    private GameObject[] m_OnlySelectShowGo;

    [SerializeField]
    private GameObject[] m_OnlySelectHideGo;

    private InfiniteLoopView _infiniteLoopView;

    /// <summary>
    /// Holds Time.time at the start of the current drag, or -1 when no drag has begun or the last
    /// one has ended.
    /// </summary>
    private float _fStartDragTime = -1f;

    /// <summary>
    /// Drags lasting 0.05 seconds or less count as taps: they don't end a swipe and don't block the
    /// click.
    /// </summary>
    private float _TOTAL_DRAG_VALID_TIME_ = 0.05f;

    public void OnDrag(PointerEventData eventData)
    {
        if(_infiniteLoopView != null)
        {
            _infiniteLoopView.SwipperMoveCallback(eventData.delta);
        }
    }

    internal int GetID()
    {
        return this._iID;
    }

    internal void SetActiveForNewStatus(bool bIsNew)
    {
        if(!this.m_NewImageRT)
        {
            return;
        }
        try
        {
            if(bIsNew)
            {
                Vector2 anchoredPosition = this.m_NewImageRT.anchoredPosition;
                if(this.m_SecondText == null)
                {
                    // A missing reference is filled from a Text on the badge or one of its parents
                    // and kept for later calls.
                    this.m_SecondText = this.m_NewImageRT.GetComponentInParent<Text>();
                }
                // The badge takes the one-line Y when the second text is empty or disabled, and
                // the two-line Y otherwise, including when no Text was found.
                if((this.m_SecondText != null) && (string.IsNullOrEmpty(this.m_SecondText.text) || !this.m_SecondText.enabled))
                {
                    anchoredPosition.y = this.m_NewOnOneLineTextY;
                }
                else
                {
                    anchoredPosition.y = this.m_NewOnTwoLineTextY;
                }
                this.m_NewImageRT.anchoredPosition = anchoredPosition;
                this.m_NewImageRT.gameObject.SetActive(true);
            }
            else
            {
                this.m_NewImageRT.gameObject.SetActive(false);
            }
        }
        catch(Exception ex)
        {
            // Failures are logged with the item's name rather than passed to the caller.
            Debug.LogError("error at init loop view item : " + base.name + " " + ex.Message);
        }
    }

    /// <summary>
    /// Show objects follow bIsSelect and hide objects take the opposite state; null arrays and null
    /// entries are skipped.
    /// </summary>
    internal void SetActiveForOnlySelectElement(bool bIsSelect)
    {
        if(this.m_OnlySelectShowGo != null)
        {
            for(int i = 0; i < this.m_OnlySelectShowGo.Length; i++)
            {
                if(this.m_OnlySelectShowGo[i] != null)
                {
                    this.m_OnlySelectShowGo[i].gameObject.SetActive(bIsSelect);
                }
            }
        }
        if(this.m_OnlySelectHideGo != null)
        {
            for(int j = 0; j < this.m_OnlySelectHideGo.Length; j++)
            {
                if(this.m_OnlySelectHideGo[j] != null)
                {
                    this.m_OnlySelectHideGo[j].gameObject.SetActive(!bIsSelect);
                }
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Only drags longer than the threshold end a swipe on the view; the start time is reset in
        // either case.
        if(Time.time - _fStartDragTime > _TOTAL_DRAG_VALID_TIME_ && _infiniteLoopView != null)
        {
            _infiniteLoopView.SwipperStopCallback();
        }
        _fStartDragTime = -1f;
    }

    internal void SetID(int iD)
    {
        this._iID = iD;
    }

    internal void SetScrollBarValue(float fValue)
    {
        this._fScrollBarValue = fValue;
    }

    internal float GetScrollBarValue()
    {
        return this._fScrollBarValue;
    }

    internal void Move(float fXAxisValue, float fYAxisValue, float fScale, float fAlpha, int iCount)
    {
        // fAlpha scaled by the item count gives both the Z value and the sibling index, and later
        // siblings draw on top in UGUI. With alpha 0.5 and 6 items the index is 3.
        int num = (int)(fAlpha * (float)iCount);
        this.transform.localPosition = new Vector3(fXAxisValue, fYAxisValue, (float)num);
        this.transform.localScale = new Vector3(fScale, fScale, fScale);
        this.transform.SetSiblingIndex(num);
    }

    internal int GetIndex()
    {
        return this._iIndex;
    }

    internal void SetIndex(int iIndex)
    {
        _iIndex = iIndex;
    }

    internal void SetInfiniteLoopView(InfiniteLoopView infiniteLoopView)
    {
        _infiniteLoopView = infiniteLoopView;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        _fStartDragTime = Time.time;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A click is dropped when a drag began more than the threshold ago; with no drag in
        // progress the start time is -1, so the click always goes through.
        if(_fStartDragTime != -1f && Time.time - _fStartDragTime > _TOTAL_DRAG_VALID_TIME_)
        {
            return;
        }
        _infiniteLoopView.ChangeItem(this);
    }
}
