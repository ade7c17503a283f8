/*
 * Runs a horizontal paged scroller for the slot-machine rooms. Init takes the active
 * ViewForDragonsItem children, sizes the content to count times the first item's width, gives each
 * page an evenly spaced normalized position and clones one dot button per page. Drags, arrow
 * buttons, dot clicks and item clicks only set _curIndex and _isDragEnd; Update then eases the
 * scroll position to that page and snaps once close. As the position moves, ValueChanged finds the
 * nearest page and offset, passes them to every item and highlights the matching dot. MyStart is
 * not Unity's Start and must be called before any of this works.
 */
namespace Game17 {
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.EventSystems;

	/// <summary>
	/// 用于可滑动的视图(适用于老虎机场景)
	/// </summary>
	[RequireComponent(typeof(ScrollRect))]
	internal sealed class ViewForDragons : MonoBehaviour, IBeginDragHandler, IEndDragHandler {

		#region Inspector参数

		/// <summary>
		/// 内容的高度
		/// 一般是屏幕高度 + 视图设置的SPACE
		/// </summary>
		[SerializeField] private float m_ContenHeight = 500f;

		/// <summary> 左翻页按钮 </summary>
		[SerializeField] private Button m_LeftPageButton;

		/// <summary> 右翻页按钮 </summary>
		[SerializeField] private Button m_RightPageButton;

		/// <summary>
		/// 是否已打开房间预制体
		/// </summary>
		[SerializeField]
		private bool m_IsOpenRoomPage = true;
		/// <summary>
		/// 页码点按钮预制体
		/// </summary>
		[SerializeField]
		private GameObject m_PointBtnPrefab;
		#endregion

		#region 私有字段

		/// <summary>
		/// 比较ScrollRect的normalizedPosition用
		/// </summary>
		private ScrollRect _scrollRect;

		/// <summary>
		/// 内容
		/// </summary>
		private RectTransform _scrollContent;

		/// <summary>
		/// 开始拖动点, 注意Y值无用
		/// </summary>
		private float _startX;

		/// <summary>
		/// 当前index
		/// </summary>
		public int _curIndex = 0;

		/// <summary>
		/// 将要显示的index
		/// </summary>
		public int _willIndex = 0;

		/// <summary>
		/// 是否已停止拖动
		/// </summary>
		private bool _isDragEnd = false;

		/// <summary>
		/// 总数量
		/// </summary>
		private int _totalCount;

		/// <summary>
		/// 下一页
		/// </summary>
		private float _nextPageCount = 0.33f;

		/// <summary>
		/// 恢复到指定位置的速度
		/// </summary>
		private float _recoverSpeed = 4f;

		/// <summary>
		/// 所有的物体
		/// </summary>
		private ViewForDragonsItem[] _items;
		/// <summary>
		/// 所有界面选项
		/// </summary>
		private Button[] _pointBtns;
		/// <summary>
		/// 每个Item占用的两值，归一化的
		/// </summary>
		private float[] _normalizedForPage;

		/// <summary>
		/// 每次左右滑动一个的归一化偏移
		/// </summary>
		private float _normalizedForOneOffset;

		#endregion

		#region 公有方法

		/// <summary>
		/// 移动到index
		/// </summary>
		/// <param name="index"></param>
		internal void MoveTarget(int index) {
			// Sets the position at once; _isDragEnd still goes true so Update confirms the page
			// and stops on the next frame.
			_curIndex = Mathf.Clamp(index, 0, _totalCount - 1);
			_isDragEnd = true;
			_scrollRect.horizontalNormalizedPosition = _normalizedForPage[_curIndex];

			this.RefreshPointStatus(_curIndex);
		}

		/// <summary>
		/// 获取Item index
		/// </summary>
		/// <returns></returns>
		internal int GetItemIndex() {
			return _curIndex;
		}

		/// <summary>
		/// 拖动结束时处理 - 确定当前停留位置
		/// </summary>
		public void OnEndDrag(PointerEventData eventData) {

			// Example with 5 items (step 0.25), starting on page 1: a drag from 0.25 to 0.85 gives
			// an offset of 0.6, so whole steps add 2 (page 3). The remainder of 0.1 exceeds 0.25 ×
			// 0.33 = 0.0825, so it moves one more, to page 4.
			float _offX = _scrollRect.horizontalNormalizedPosition - _startX;

			if (Mathf.Abs(_offX) > _normalizedForOneOffset) {
				_curIndex += (int)(_offX / _normalizedForOneOffset);
			}

			_offX = _offX % _normalizedForOneOffset;

			float _nextOff = _normalizedForOneOffset * _nextPageCount;

			if (Mathf.Abs(_offX) > _nextOff) {
				if (_offX > 0) {
					_curIndex++;
				} else if (_offX < 0) {
					_curIndex--;
				}
			}

			_curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);

			_isDragEnd = true;
			RefreshPointStatus(_curIndex);
		}

		#endregion

		#region MonoBehavior

		internal void MyStart() {
			_scrollRect = GetComponent<ScrollRect>();
			_scrollContent = _scrollRect.content;
			_scrollContent.anchoredPosition = Vector2.zero;
			_scrollRect.onValueChanged.AddListener(ValueChanged);
			Init();
			// _willIndex must be set before MyStart; Update then scrolls from page 0 to that page.
			_curIndex = _willIndex;
			_isDragEnd = true;
		}

		/// <summary>
		/// 开始拖动时处理
		/// </summary>
		public void OnBeginDrag(PointerEventData eventData) {
			// Stores a normalized position, not a pixel X, so OnEndDrag can compare it with the
			// page steps.
			_startX = _scrollRect.horizontalNormalizedPosition;
			_isDragEnd = false;
		}

		private void RefreshPointStatus(int index) {
			if (this._pointBtns != null && 0 <= index && index < _pointBtns.Length) {
				for (int _index = 0; _index < _pointBtns.Length; _index++) {
					if (_index != index) {
						// The dot highlight is the scale of its first child, so the dot prefab
						// needs at least one child.
						this._pointBtns[_index].transform.GetChild(0).transform.localScale = Vector3.zero;
					} else {
						this._pointBtns[_index].transform.GetChild(0).transform.localScale = Vector3.one;
					}
				}
			}
		}

		private void Update() {
			if (_isDragEnd) {

				_curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);

				// Each frame covers _recoverSpeed × deltaTime of the remaining gap (about 0.067 at
				// 60 fps), so motion slows as it nears the page.
				float instantPos = Mathf.Lerp(_scrollRect.horizontalNormalizedPosition, _normalizedForPage[_curIndex], _recoverSpeed * Time.deltaTime);
				_scrollRect.horizontalNormalizedPosition = instantPos;

				// Once within 0.00375, it snaps exactly and stops so the Lerp does not run
				// forever.
				if (Mathf.Abs(instantPos - _normalizedForPage[_curIndex]) <= 0.00375f) {
					_isDragEnd = false;
					_scrollRect.horizontalNormalizedPosition = _normalizedForPage[_curIndex];
				}
			}
		}

		private void ValueChanged(Vector2 nor) {
			float _currNormalizedPosition = nor.x;
			// Positions at or past either end are ignored, leaving items and dots as they were.
			if (_currNormalizedPosition <= 0 || _currNormalizedPosition >= 1) {
				return;
			}
			int _currIndex = 0;
			float _offMax = 0f;
			for (int idx = 1; idx < this._normalizedForPage.Length; idx++) {
				// With 5 items, position 0.4 lies between 0.25 and 0.5; 0.15 / 0.25 = 0.6 ≥ 0.5555
				// gives page 2, and 0.3 would give page 1. _offMax always measures from the lower
				// page.
				if (this._normalizedForPage[idx - 1] < _currNormalizedPosition && _currNormalizedPosition <= this._normalizedForPage[idx]) {
					float _off = _currNormalizedPosition - this._normalizedForPage[idx - 1];
					_offMax = _off / this._normalizedForOneOffset;
					if (_offMax < 0.5555f) {
						_currIndex = idx - 1;
					} else {
						_currIndex = idx;
					}
					break;
				}
			}

			for (int idx = 0; idx < this._items.Length; idx++) {
				this._items[idx]._ValueChanged(_currIndex, _offMax);
			}
			this.RefreshPointStatus(_currIndex);
		}

		private void Init() {
			// Only active children count, and their order in the hierarchy sets the page order.
			this._items = this._scrollContent.GetComponentsInChildren<ViewForDragonsItem>(false);
			if (this._items == null) {
				return;
			}
			this._totalCount = _items.Length;
			// The first item's width is used for all pages, so items are expected to be the same
			// width.
			var singleDelta = _items[0].gameObject.GetComponent<RectTransform>().sizeDelta.x;
			this._scrollContent.sizeDelta = new Vector2(this._totalCount * singleDelta, m_ContenHeight);
			// Pages are spread evenly over 0..1; e.g. 5 items give a step of 0.25 and positions 0,
			// 0.25, 0.5, 0.75, 1. A single item takes a step of 1 and sits at 0.
			this._normalizedForOneOffset = 1.0f / Mathf.Max(1, this._totalCount - 1);

			this._normalizedForPage = new float[_items.Length];
			for (int idx = 0; idx < _items.Length; idx++) {
				_items[idx].Init(idx, OnItemBtnClick);
				this._normalizedForPage[idx] = this._normalizedForOneOffset * idx;
			}
			this._scrollRect.normalizedPosition = new Vector2(this._normalizedForPage[0], 0);
			for (int idx = 0; idx < _items.Length; idx++) {
				_items[idx]._ValueChanged(0, 0);
			}

			if (this.m_PointBtnPrefab != null) {
				this._pointBtns = new Button[this._totalCount];
				for (int idx = 0; idx < this._totalCount; idx++) {
					var tempIndex = idx;
					// Each dot is cloned beside the prefab and named with its index. The listener
					// reads its own clone's name back through OnPointBtnDown.
					var go_Obj = Instantiate(this.m_PointBtnPrefab, m_PointBtnPrefab.transform.parent);
					go_Obj.transform.localScale = Vector3.one;
					go_Obj.SetActive(true);
					go_Obj.name = tempIndex.ToString();
					this._pointBtns[idx] = go_Obj.GetComponent<Button>();
					this._pointBtns[idx].GetComponent<Button>().onClick.AddListener(() => {
						this.OnPointBtnDown(go_Obj.name);
					});
				}
				this.RefreshPointStatus(0);
			}
		}

		private void OnEnable() {
			//翻页按钮
			if (m_LeftPageButton != null) {
				// Added on every enable; OnDisable removes all listeners on these buttons, not
				// only these two.
				m_LeftPageButton.onClick.AddListener(ToLeftPage);
			}
			if (m_RightPageButton != null) {
				m_RightPageButton.onClick.AddListener(ToRightPage);
			}
		}

		private void OnDisable() {
			if (m_LeftPageButton != null) {
				m_LeftPageButton.onClick.RemoveAllListeners();
			}
			if (m_RightPageButton != null) {
				m_RightPageButton.onClick.RemoveAllListeners();
			}
		}

		private void OnDestroy() {
			if (_scrollRect != null) {
				// Only the value listener is removed here; the page-button listeners are cleared
				// in OnDisable.
				_scrollRect.onValueChanged.RemoveListener(ValueChanged);
				_scrollRect = null;
			}

			if (_pointBtns != null) {
				for (int _index = 0; _index < _pointBtns.Length; _index++) {
					_pointBtns[_index].onClick.RemoveAllListeners();
				}
				_pointBtns = null;
			}
		}
		#endregion

		#region 私有方法
		private void OnPointBtnDown(string indexStr) {
			int _index = 0;
			if (int.TryParse(indexStr, out _index)) {
				// Indexes are checked against the dot count, which equals the page count when dots
				// exist.
				if (0 <= _index && _index < this._pointBtns.Length) {
					this.RefreshPointStatus(_index);
					_curIndex = _index;
					_isDragEnd = true;
				}
			}
		}

		/// <summary>
		/// Steps one page; at page 0 the clamp keeps it there.
		/// </summary>
		private void ToLeftPage() {
			_curIndex--;
			_curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
			_isDragEnd = true;
		}

		private void ToRightPage() {
			_curIndex++;
			_curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
			_isDragEnd = true;
		}

		private void OnItemBtnClick(int indx) {
			// The first tap on another item scrolls to it; a tap on the item already centred opens
			// that room by index.
			if (_curIndex != indx) {
				indx = Mathf.Clamp(indx, 0, _totalCount - 1);
				_curIndex = indx;
				_isDragEnd = true;
			} else {
				if (UIRoomSlotMachine.Instance() != null) {
					UIRoomSlotMachine.Instance().OpenSpecTypeRoom(indx);
				}
			}
		}
		#endregion
	}
}
