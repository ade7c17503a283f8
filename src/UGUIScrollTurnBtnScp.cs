/*
 * Splits a ScrollRect into pages, each one view long, and moves between them with two buttons.
 * Every seventh frame Update recounts the pages from content size against view size. When the
 * count has changed, it shows or hides the buttons and rebuilds the table of normalized positions,
 * one per page. A press is throttled, then it reads the current page from the scroll position,
 * steps one page, clamps, and writes that page's value into the scrolling axis.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 翻页ScrollRect组件
/// 前后连个按钮控制翻页
/// 如需扩展可自行增加左右滑动箭头
/// </summary>
public class UGUIScrollTurnBtnScp : MonoBehaviour {
    [SerializeField] private ScrollRect m_ScrollRect;
    [SerializeField] private Button m_LeftBtn;
    [SerializeField] private Button m_RightBtn;

    private RectTransform _scrollRectTF; //ScrollRect的transform
    private int _pageIndex; //当前页的下标 0为第一页
    private int _pageTotal = 0; //总页码数
    /// <summary>
    /// Normalized scroll value for each page, indexed by page number and rebuilt by
    /// SetPageValInScrollRect.
    /// </summary>
    private float[] _pageValInScroll = new float[1]; //滑动值
    /// <summary>
    /// Holds the earliest time the next press is accepted (press time plus _clickColdTime), not the
    /// time of the last press.
    /// </summary>
    private float _lastClickTime; //上次点击按钮的事件
    private float _clickColdTime = 0.1f; //更新页码的cold时间

    // Use this for initialization
    void Start() {
        _scrollRectTF = m_ScrollRect.transform.GetComponent<RectTransform>();
        m_LeftBtn.onClick.AddListener(LeftBtnDownBtnFunc);
        m_RightBtn.onClick.AddListener(RightBtnDownBtnFunc);
    }

    void OnDestroy() {
        m_LeftBtn.onClick.RemoveListener(LeftBtnDownBtnFunc);
        m_RightBtn.onClick.RemoveListener(RightBtnDownBtnFunc);
    }

    // Update is called once per frame
    void Update() {
        //控制获取页码频率 减少性能消耗
        if (Time.frameCount % 7 == 0) {
            //满足该条件说明ScrollRect滑动内容增加或者原先就有的内容改变导致Content的size改变了
            //重新判定页数
            var preCountPage = GetPageCount();

            // -1 means the count matches the last rebuild, so nothing is redone.
            if (preCountPage != -1) {
                // If the content fits in one view, or is empty, the buttons are hidden.
                if (preCountPage <= 1) {
                    // A count of 0 comes from empty content or from neither axis scrolling.
                    // Setting _pageTotal to 1 makes an unchanged count of 1 return -1 on later
                    // checks.
                    HideTurnBtn();
                    _pageIndex = 0;
                    _pageTotal = 1;
                } else {
                    ShowTurnBtn();
                    SetPageValInScrollRect(preCountPage);
                    GetCurrentPageIndex();
                }
            }
        }
    }

    private void RightBtnDownBtnFunc() {
        if (!CanPress()) {
            return;
        }

        // For example, a press at 3.00 s stores 3.10, and CanPress stays false until Time.time
        // passes 3.10.
        _lastClickTime = Time.time + _clickColdTime;
        SetBtnClickFunc(1);
    }

    private void LeftBtnDownBtnFunc() {
        if (!CanPress()) {
            return;
        }

        _lastClickTime = Time.time + _clickColdTime;
        SetBtnClickFunc(-1);
    }

    /// <summary>
    /// 按钮触发函数
    /// <params itemname="addVal">点击了前一页按钮则传-1,点击了后一页按钮则传1</params>
    /// </summary>
    private void SetBtnClickFunc(int addVal) {
        // The page is read from the position first, so a page the user dragged to counts as the
        // starting point.
        GetCurrentPageIndex();
        _pageIndex += addVal;
        // The clamp keeps the index inside the table, so pressing again on the first or last page
        // leaves it there.
        _pageIndex = Mathf.Clamp(_pageIndex, 0, _pageTotal - 1);

        //判断当前滑动方向
        if (m_ScrollRect.horizontal) {
            m_ScrollRect.normalizedPosition = new Vector2(
                _pageValInScroll[_pageIndex],
                m_ScrollRect.normalizedPosition.y);
        } else if (m_ScrollRect.vertical) {
            m_ScrollRect.normalizedPosition = new Vector2(
                m_ScrollRect.normalizedPosition.x,
                _pageValInScroll[_pageIndex]);
        }

        GetCurrentPageIndex();
    }

    private void ShowTurnBtn() {
        m_LeftBtn.gameObject.SetActive(true);
        m_RightBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// 设置所有的页码对应的滑动值
    /// </summary>
    private void SetPageValInScrollRect(int pageCount) {
        if (pageCount <= 1) {
            return;
        }
        // With 4 pages horizontally the step is 1/3 and the table becomes [0, 0.333, 0.667, 1].
        // With 2 pages, index 1 is written twice as 1 and the loop below does not run.
        _pageTotal = pageCount;
        _pageValInScroll = new float[_pageTotal];

        //初始化页码的跳转数据
        //因为ScrollRect中设置了弹性滑动
        //如果跳转值为0或者1则会导致无法直接跳转到第一页或者最后一页,导致无法滑动到第一页或者最后一页

        //首页跳转百分比
        _pageValInScroll[0] = 0;
        //第二页跳转百分比  = 1/总页码数值-1
        _pageValInScroll[1] = (1 / (float) (pageCount - 1));
        //最后一页跳转百分比
        _pageValInScroll[_pageTotal - 1] = 1;
        //设置页码对应滑动值
        for (int i = 2; i < _pageTotal - 1; i++) {
            _pageValInScroll[i] = _pageValInScroll[i - 1] + _pageValInScroll[1];
        }
        //如果是垂直滑动翻页则改变滑动值
        if (m_ScrollRect.vertical) {
            for (int index = 0; index < _pageTotal; index++) {
                // The table is flipped for vertical scrolling, so 4 pages give [1, 0.667, 0.333,
                // 0].
                _pageValInScroll[index] = 1 - _pageValInScroll[index];
            }
        }
    }

    /// <summary>
    /// The page is the entry just before the first table value lying beyond the position.
    /// Horizontal x = 0.5 against [0, 0.333, 0.667, 1] stops at i = 2, giving page 1; vertical y =
    /// 0.5 against the flipped table also gives page 1. If no value lies beyond, as at exactly 1
    /// horizontally, _pageIndex keeps its old value.
    /// </summary>
    private void GetCurrentPageIndex() {
        for (int i = 0; i < _pageTotal; i++) {
            if (m_ScrollRect.horizontal &&
                m_ScrollRect.normalizedPosition.x < _pageValInScroll[i]) {
                _pageIndex = i - 1;
                if (_pageIndex < 0)
                    _pageIndex = 0;
                break;
            }

            if (m_ScrollRect.vertical
                && m_ScrollRect.normalizedPosition.y > _pageValInScroll[i]) {
                _pageIndex = i - 1;
                if (_pageIndex < 0)
                    _pageIndex = 0;

                break;
            }
        }
    }

    private void HideTurnBtn() {
        m_LeftBtn.gameObject.SetActive(false);
        m_RightBtn.gameObject.SetActive(false);
    }

    private bool CanPress() {
        return _lastClickTime < Time.time;
    }

    /// <summary>
    /// Pages are content size divided by view size along the scrolling axis, rounded up. Content
    /// 1000 wide in a 300-wide view gives ceil(3.33) = 4.
    /// </summary>
    private int GetPageCount() {
        var pageCount = 0;
        if (m_ScrollRect.horizontal) {
            pageCount =
                Mathf.CeilToInt(m_ScrollRect.content.sizeDelta.x / _scrollRectTF.sizeDelta.x);
        } else if (m_ScrollRect.vertical) {
            pageCount =
                Mathf.CeilToInt(m_ScrollRect.content.sizeDelta.y / _scrollRectTF.sizeDelta.y);
        }
        return pageCount == _pageTotal ? -1 : pageCount;
    }
}
