/*
 * Lets the player drag a card across local X/Z to peek at it, then settles the card at either its
 * start pose or its end pose. OnDrag offsets the card from m_CardStartTf or m_CardEndTf by a
 * square-root-damped pointer distance. The offset is kept inside a clamped box that has a blocked
 * upper-left corner. OnEndDrag decides whether the card counts as opened, and FixedUpdate eases it
 * to the chosen pose while mIsDragBack is set. OnOpenCard and OnInitCard reset the shared flags.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIPointDragCard : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler,IPointerClickHandler
{
    [SerializeField] GameObject mCardGo;
    [SerializeField] Transform m_CardStartTf;
    [SerializeField] Transform m_CardEndTf;
    [SerializeField] float m_CardMoveMultiple;
    [SerializeField] float m_OpenCardX = 0.32f;
    [SerializeField] float m_OpenCardY = 0.19f;
    public float mBackSpeed = 10f;
    public float mMoveModulus = 20f;

    /// <summary>
    /// mIsDragCard allows dragging. mIsBackStart picks the start pose (true) or the end pose as the
    /// easing target. mIsCardBack picks which pose drag offsets are added to.
    /// </summary>
    bool mIsDragCard = true;
    bool mIsDragBack = false;
    bool mIsBackStart = true;
    bool mIsCardBack = false;
    bool mIsDragNow = false;
    Vector2 moveOffset = new Vector2(0, 0);
    Vector2 mMousePoint = new Vector2(0, 0);

    public Action onClick;

    float _fHandMaxPstX = 0.46f;
    float _fHandMaxPstY = 0.38f;
    float _fHandMinPstX = -0.46f;
    float _fHandMinPstY = -0.38f;
    float _fHandLimitLeftPstX = -0.1f;
    float _fHandLimitUpPstY = 0.07f;

    float _fLastClickTime = -1;
    float _fDoubleClickTimeInterval = 0.4f;


    private void OnEnable()
    {

    }

    private void OnDestroy()
    {
        
    }
    private void OnDisable()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Only events whose drag object has this object's name are handled. The pointer start is
        // stored in the parent's local space as the origin for drag distances.
        if (eventData.pointerDrag.name != this.gameObject.name)
            return;
        moveOffset = Vector2.zero;
        mIsDragNow = true;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out mMousePoint);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != this.gameObject.name)
            return;
        if (mIsDragCard)
        {
            mIsDragBack = false;
            Vector2 localPoint = new Vector2();
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out localPoint))
            {
                Vector2 dragDelta = localPoint - mMousePoint;
                Vector3 showPstPoint = Vector3.zero;
                Vector3 movePoint = Vector3.zero;
                Vector3 moveParam = Vector3.zero;

                // A length L becomes sqrt(L * mMoveModulus) with its direction kept, so the card
                // moves less than the pointer. Example: L = 5 and a modulus of 20 give sqrt(100) =
                // 10. Screen y then drives local z.
                dragDelta = dragDelta.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(dragDelta.x, dragDelta.y), Vector2.zero)) * mMoveModulus);
                moveParam = new Vector3(dragDelta.x, 0, dragDelta.y) * m_CardMoveMultiple;

                showPstPoint = mCardGo.transform.localPosition;
                showPstPoint = !mIsCardBack ? m_CardStartTf.localPosition + moveParam : m_CardEndTf.localPosition + moveParam;
                showPstPoint.x = Mathf.Clamp(showPstPoint.x, _fHandMinPstX, _fHandMaxPstX);
                showPstPoint.z = Mathf.Clamp(showPstPoint.z, _fHandMinPstY, _fHandMaxPstY);
                
                // A point inside the blocked corner is pushed onto one of its edges. It moves
                // along z if the card is already left of the limit, along x if it is already above
                // the limit, and otherwise along the axis with the smaller overshoot. Example: x
                // -0.2, z 0.1 give distanceH 0.1 and distanceV 0.03, so z becomes 0.07.
                if (showPstPoint.x <= _fHandLimitLeftPstX && showPstPoint.z >= _fHandLimitUpPstY)
                {
                    if (mCardGo.transform.localPosition.x < _fHandLimitLeftPstX)
                    {
                        showPstPoint.z = _fHandLimitUpPstY;
                    }
                    else if (mCardGo.transform.localPosition.z > _fHandLimitUpPstY)
                    {
                        showPstPoint.x = _fHandLimitLeftPstX;
                    }
                    else
                    {
                        float distanceH = _fHandLimitLeftPstX - showPstPoint.x;
                        float distanceV = showPstPoint.z - _fHandLimitUpPstY;
                        if (distanceH > distanceV)
                        {
                            showPstPoint.z = _fHandLimitUpPstY;
                        }
                        else if (distanceH < distanceV)
                        {
                            showPstPoint.x = _fHandLimitLeftPstX;
                        }
                        else
                        {
                            showPstPoint.x = _fHandLimitLeftPstX;
                            showPstPoint.z = _fHandLimitUpPstY;
                        }
                    }
                }
                moveOffset = localPoint - mMousePoint;
                mCardGo.transform.localPosition = showPstPoint;
            }
            
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != this.gameObject.name)
            return;
        if (mIsDragCard)
        {
            mIsDragBack = true;
            moveOffset = Vector2.zero;
            // A card released at |x| >= 0.32 or |z| >= 0.19 by default counts as opened: it eases
            // to the end pose and later drags are ignored. Otherwise it eases back to the start
            // pose.
            if (Mathf.Abs(mCardGo.transform.localPosition.x) >= m_OpenCardX || Mathf.Abs(mCardGo.transform.localPosition.z) >= m_OpenCardY)
            {
                mIsCardBack = true;
                mIsBackStart = false;
                mIsDragCard = false;
            }
        }
        mIsDragNow = false;
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        float now = Time.time;

        // While the card is draggable, only a second click within 0.4 s raises onClick. Example:
        // clicks at 1.0 s and 1.3 s fire on the second one. Because _fLastClickTime starts at -1,
        // the first click never fires. Once the card is opened, every click fires.
        if (mIsDragCard)
        {
            Debug.LogFormat("last : {0} ---- cur : {1} ---- : clip time : {2} ", _fLastClickTime, now, now - _fLastClickTime);
            if (now - _fLastClickTime < _fDoubleClickTimeInterval)
            {
                if (onClick != null)
                {
                    onClick();
                }
            }
        }
        else
        {
            if (onClick != null)
            {
                onClick();
            }
        }
        _fLastClickTime = now;
    }

    public void OnOpenCard()
    {
        this.gameObject.SetActive(true);
        mCardGo.transform.parent.gameObject.SetActive(true);
        // mIsDragBack is set while the card already sits at the start pose, so FixedUpdate snaps
        // and stops on its first step.
        mIsDragCard = true;
        mIsDragBack = true;
        mIsCardBack = false;
        mIsBackStart = true;
        mCardGo.transform.localPosition = m_CardStartTf.localPosition;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.PointSoundRes.DOMINO_PEEP_CARD));

    }

    public void OnInitCard()
    {
        this.gameObject.SetActive(false);
        mCardGo.transform.parent.gameObject.SetActive(false);
        mIsDragCard = false;
        mIsDragBack = false;
        mIsCardBack = true;
        mIsDragNow = false;
        mCardGo.transform.localPosition = m_CardEndTf.localPosition;
    }

    private void FixedUpdate()
    {
        if (mIsDragBack)
        {
            Vector3 backPst = mIsBackStart ? m_CardStartTf.localPosition : m_CardEndTf.localPosition;
            // The card snaps and stops once both x and z are within 0.00375 of the target; y is
            // not checked. Until then, each step covers mBackSpeed * Time.deltaTime of the
            // remaining distance, for example 10 * 0.02 = 20% per fixed step. OnDrag clears
            // mIsDragBack, so easing pauses during a drag.
            if (Mathf.Abs(mCardGo.transform.localPosition.x - backPst.x) <= 0.00375f)
            {
                if (Mathf.Abs(mCardGo.transform.localPosition.z - backPst.z) <= 0.00375f)
                {
                    mCardGo.transform.localPosition = backPst;
                    mIsDragBack = false;
                }
            }
            mCardGo.transform.localPosition = Vector3.Lerp(mCardGo.transform.localPosition, backPst, mBackSpeed * Time.deltaTime);
        }
    }
}
