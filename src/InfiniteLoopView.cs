using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Change view when Swipe
/// </summary>
internal class InfiniteLoopView : MonoBehaviour {

	/// <summary>
	/// Items that are not kept are removed here, and Destroy only takes effect at the end of the
	/// frame. Init is therefore invoked a little later so that GetComponentsInChildren no longer
	/// returns them.
	/// </summary>
	private void Start()
	{
		DestroyMongol();
		Invoke("Init", 0.01f);
	}

	/// <summary>
	/// The slider face
	/// </summary>
	internal enum Direction
	{
		Horizontal = 0,
		Vertical = 1,
	}

	[UnityEngine.HeaderAttribute("The slider face")]
	[UnityEngine.SpaceAttribute(10)]
	[SerializeField]
	protected Direction m_enSliderFace = Direction.Horizontal;

	[SerializeField]
	private AnimationCurve m_PositionCurve = new AnimationCurve(new Keyframe(0, -0.5f), new Keyframe(1, 0.5f));

	[SerializeField]
	protected AnimationCurve m_ScaleCurve = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(0.5f, 1));

	[SerializeField]
	private AnimationCurve m_DepthCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));

	[SerializeField]
	protected float m_fXIntervalWidth = 200;

	[SerializeField]
	protected float m_fYIntervalWidth = 250;


	[SerializeField]
	protected Button m_LeftButton;

	[SerializeField]
	protected Button m_RightButton;

	protected float _fTotalHorizontalWIdth = 600;

	[SerializeField]
	private float m_fLerpTime = 0.2f;

	[SerializeField]
	protected bool m_bIsTweenNow = true;

	protected bool _bCanChangeItemStatus = true;

	protected float _fFactor = 0.2f;

	[SerializeField]
	protected float m_fCurHorizontalValue = 0.5f;

	[SerializeField]
	private float m_fOriginHorizontalValue = 0.1f;

	[SerializeField]
	private float m_fMoveFactor = 0.005f;

	[SerializeField]
	protected float m_fYFixedValue;

	[SerializeField]
	protected float m_fXFixedValue;

	[SerializeField]
	protected int m_iStartIndex = 0;

	private float _fCurDuringTime = 0;

	protected int _iCurIndex = 0;

	/// <summary>
	/// current item
	/// </summary>
	protected InfiniteLoopViewItem _curItem;

	/// <summary>
	/// previous item
	/// </summary>
	private InfiniteLoopViewItem _preItem;

	/// <summary>
	/// All Items in current loop
	/// </summary>
	protected List<InfiniteLoopViewItem> m_ItemLst = new List<InfiniteLoopViewItem>();

	/// <summary>
	/// All Items in current loop from left to right
	/// </summary>
	protected List<InfiniteLoopViewItem> m_ItemSortedLst = new List<InfiniteLoopViewItem>();


	//---------tween--------
	private void Update()
	{
		if (m_bIsTweenNow)
		{
			TweenProcess();
		}
	}

	//Init mongolist
	protected void MongolListHandler()
	{

		List<InfiniteLoopViewItem> itemLst = m_ItemLst;
		itemLst.ForEach(item =>
		{
			// Every item is re-enabled first so that only the entries in the current GetMongol
			// list end up disabled.
			item.SetActiveForNewStatus(false);
		});

		//沒有Mongol資訊則不執行
		if (LoginManager.GetInstance().GetNewIconGameIds() != null)
		{
			for (int i = 0; i < LoginManager.GetInstance().GetNewIconGameIds().Length; i++)
			{
				string mongolName = LoginManager.GetInstance().GetNewIconGameIds()[i].ToString();
				InfiniteLoopViewItem item = m_ItemLst.Find(hero => hero.gameObject.name.CompareTo(mongolName) == 0);
				if (item != null)
				{
					item.SetActiveForNewStatus(true);
				}
			}
		}

		//Start
		string startName = LoginManager.GetInstance().GetCenterGameId().ToString();
		// FindIndex gives -1 when no item has that name. Init clamps the result to 0 afterwards.
		m_iStartIndex = m_ItemLst.FindIndex(hero => hero.name.CompareTo(startName) == 0);		//尋找啟始Mongol
	}

	//Destroy mongol
	private void DestroyMongol()
	{

		// With no list or an empty list, every item is kept.
		if(LoginManager.GetInstance().GetGameIds() == null || LoginManager.GetInstance().GetGameIds().Length == 0)
			return;

		InfiniteLoopViewItem[] loops = GetComponentsInChildren<InfiniteLoopViewItem>();
		if(loops != null)
		{
			bool keepMongol = false;
			for(int i = 0; i < loops.Length; i++)
			{
				// Item "17" stays if the list holds any of the values 17 to 21. Items "4" to "7"
				// and names ending in "_dontdestroy" always stay. Every other item stays only if
				// its name matches an entry in GetMynMongol.
				if(loops[i].gameObject.name == "17")
				{
					keepMongol = false;
					for(int j = 0; j < LoginManager.GetInstance().GetGameIds().Length; j++)
					{
						if(LoginManager.GetInstance().GetGameIds()[j] == 17 || LoginManager.GetInstance().GetGameIds()[j] == 18 || 
							LoginManager.GetInstance().GetGameIds()[j] == 19 || LoginManager.GetInstance().GetGameIds()[j] == 20 || LoginManager.GetInstance().GetGameIds()[j] == 21)
						{
							keepMongol = true;
							break;
						}
					}
				}
				else if(loops[i].gameObject.name != "4" && loops[i].gameObject.name != "5" && loops[i].gameObject.name != "6" &&
					loops[i].gameObject.name != "7" && !loops[i].gameObject.name.EndsWith("_dontdestroy"))
				{
					keepMongol = false;
					for(int j = 0; j < LoginManager.GetInstance().GetGameIds().Length; j++)
					{
						if(LoginManager.GetInstance().GetGameIds()[j].ToString().Equals(loops[i].gameObject.name))
						{
							keepMongol = true;
							break;
						}
					}
				}
				else
				{
					keepMongol = true;
				}

				if(!keepMongol)
				{
					//移除無法使用的鬥神
					GameObject.Destroy(loops[i].gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Init items
	/// </summary>
	internal virtual void Init()
	{
		m_ItemLst.Clear();
		//Init sorted item list
		m_ItemLst.AddRange(GetComponentsInChildren<InfiniteLoopViewItem>());
		if (m_ItemLst.Count > 0)
		{
			MongolListHandler();
		}

		int curItemCnt = m_ItemLst.Count;
		if (curItemCnt <= 0)
		{
			return;
		}

		// Each item takes an equal share of the 0..1 curve range, rounded to four decimals. For
		// example, 5 items give 0.2 and 3 items give 0.3333.
		_fFactor = Mathf.RoundToInt(1f / curItemCnt * 10000) * 0.0001f;
		// This is the middle slot. 5 items give 2, and 4 items give 1, so an even count leans to
		// the left of centre.
		_iCurIndex = curItemCnt / 2;
		if (curItemCnt % 2 == 0)
		{
			_iCurIndex = curItemCnt / 2 - 1;
		}

		int countIndex = 0;
		// Init item index and position.
		for (int i = curItemCnt - 1; i >= 0; --i)
		{
			m_ItemLst[i].SetIndex(i);
			// Items are walked from the last one, so the last item gets the largest offset. With 5
			// items the offsets run from -0.4 for item 0 to 0.4 for item 4.
			m_ItemLst[i].SetScrollBarValue(_fFactor * (_iCurIndex - countIndex));
			m_ItemLst[i].SetActiveForOnlySelectElement(false);
			m_ItemLst[i].SetInfiniteLoopView(this);
			++countIndex;
		}

		// This keeps a not-found (-1) or out-of-range start index within the list.
		m_iStartIndex = Mathf.Clamp(m_iStartIndex, 0, m_ItemLst.Count - 1);
		m_ItemSortedLst = new List<InfiniteLoopViewItem>(m_ItemLst.ToArray());

		if (m_enSliderFace == Direction.Horizontal)
		{
			_fTotalHorizontalWIdth = m_fXIntervalWidth * curItemCnt;
		}
		else
		{
			_fTotalHorizontalWIdth = m_fYIntervalWidth * curItemCnt;
		}

		_curItem = m_ItemLst[m_iStartIndex];
		// The curve input is this value plus the item's offset, so the start item lands on 0.5.
		// That is where the default scale and depth curves peak.
		m_fCurHorizontalValue = 0.5f - _curItem.GetScrollBarValue();
		// Without a tween the items are placed at once, so the first frame already shows the final
		// layout.
		Swipeing(0f, m_fCurHorizontalValue);

		// These listeners are removed again in OnDestroy.
		if (m_LeftButton) m_LeftButton.onClick.AddListener(ButtonLeftCallback);
		if (m_RightButton) m_RightButton.onClick.AddListener(ButtonRightCallback);
	}

	/// <summary>
	/// Swipe move
	/// </summary>
	/// <param name="swipeVector"></param>
	internal virtual void SwipperMoveCallback(Vector2 swipeVector)
	{
		float moveValue = 0;
		if (m_enSliderFace == Direction.Horizontal)
		{
			moveValue = swipeVector.x;
		}
		else
		{
			moveValue = swipeVector.y;
		}

		// 触发滑动
		if (Mathf.Abs(moveValue) > 0)
		{
			// A swipe distance is scaled to curve units. At factor 0.2 and move factor 0.005, a
			// 100-unit swipe shifts by 0.1, which is half an item.
			m_fCurHorizontalValue += (moveValue * _fFactor * m_fMoveFactor);
			Swipeing(0f, m_fCurHorizontalValue);
		}
	}

	/// <summary>
	/// Stop swipe
	/// </summary>
	internal virtual void SwipperStopCallback()
	{
		// The item is snapped to the slot nearest the current value, and the move is animated from
		// where the drag stopped.
		int neerestIndex = 0;

		//get current horizontal relative value(one item change to another one relative value will add 1)
		float xValueFloor = m_fCurHorizontalValue - (int)m_fCurHorizontalValue;

		float minDistance = float.MaxValue;
		// direction
		float directionPosition = 0.5f * (m_fCurHorizontalValue < 0 ? -1 : 1);
		for (int i = 0; i < m_ItemLst.Count; i++)
		{
			// pick the nearest item
			float dis = Mathf.Abs(Mathf.Abs(xValueFloor) - Mathf.Abs(directionPosition - m_ItemLst[i].GetScrollBarValue()));

			if (dis < minDistance)
			{
				neerestIndex = i;
				minDistance = dis;
			}
		}

		//calculate final value
		m_fOriginHorizontalValue = m_fCurHorizontalValue;
		float newHorizontalValue =
			(int)m_fCurHorizontalValue + (directionPosition - m_ItemLst[neerestIndex].GetScrollBarValue());

		_preItem = _curItem;
		_curItem = m_ItemLst[neerestIndex];
		Swipeing(m_fOriginHorizontalValue, newHorizontalValue, true);

		// Input stays blocked until TweenProcess finishes the snap.
		_bCanChangeItemStatus = false;
	}

	/// <summary>
	/// Sort the items for update appearance to indicate the current item，this function similar to layout function that would change the sort and positon but parent's child list data will change yet
	/// </summary>
	protected virtual void SortItems()
	{
		if (m_enSliderFace == Direction.Horizontal)
		{
			// The draw order follows the on-screen position, from lowest to highest.
			m_ItemSortedLst.Sort((a, b) => a.transform.localPosition.x.CompareTo(b.transform.localPosition.x));
		}
		else
		{
			m_ItemSortedLst.Sort((a, b) => a.transform.localPosition.y.CompareTo(b.transform.localPosition.y));
		}

		for (int i = 0; i < m_ItemSortedLst.Count; ++i)
		{
			m_ItemSortedLst[i].transform.SetSiblingIndex(i);
		}
	}

	/// <summary>
	/// Mark only the current item as current
	/// </summary>
	private void UpdateItemsStatus()
	{
		if (m_ItemLst == null)
		{
			return;
		}

		for (int i = 0; i < m_ItemLst.Count; i++)
		{
			m_ItemLst[i].SetActiveForOnlySelectElement(false);
		}

		if (_curItem != null)
		{
			_curItem.SetActiveForOnlySelectElement(true);
		}
	}

	/// <summary>
	/// Return left direction grid if value larger than 0 
	/// </summary>
	/// <param name="itemA"> begin item</param>
	/// <param name="itemB"> end item</param>
	/// <returns></returns>
	protected virtual int CalculateMovedGridCount(InfiniteLoopViewItem itemA, InfiniteLoopViewItem itemB)
	{
		//Sort the items with hierarchy sorted from left right.
		SortItems();
		// Similar to layout， not actual changed and handle logic here for each item
		var itemPosDistance = (Mathf.Abs(itemB.transform.GetSiblingIndex()) - Mathf.Abs(itemA.transform.GetSiblingIndex()));

		return Mathf.Abs(itemPosDistance);
	}

	/// <summary>
	/// Change other item to center
	/// </summary>
	/// <param name="itemB"></param>
	internal virtual void ChangeItem(InfiniteLoopViewItem itemB)
	{
		if (!_bCanChangeItemStatus)
		{
			return;
		}
		//when current item is target then show drop lobby and auto direct game
		if (_curItem == itemB)
		{
			if (!m_bIsTweenNow)
			{
				ShowDropLobbyAndDirectGame(itemB.gameObject.name);
			}
			return;
		}

		_bCanChangeItemStatus = false;
		_preItem = _curItem;
		_curItem = itemB;

		// This is the on-screen position of the curve's middle. A target beyond it is reached by
		// moving the ring the other way.
		float cachePosition = m_PositionCurve.Evaluate(0.5f) * _fTotalHorizontalWIdth;

		bool right = false;
		//compare position when click/press Element position is more then fTotalHorizontalWIdth will change next element by right random, in the contrast, will change element by left
		if (m_enSliderFace == Direction.Horizontal)
		{
			if (itemB.transform.localPosition.x > cachePosition)
			{
				right = true;
			}
		}
		else if (itemB.transform.localPosition.y > cachePosition)
		{
			right = true;
		}

		//grid distance
		int moveCount = CalculateMovedGridCount(_preItem, _curItem);

		float moveHorizontalValue = 0.0f;
		//one grid change will add/sub the factor
		if (right)
		{
			// Each slot moved equals one factor of curve value, and the sign sets the direction.
			moveHorizontalValue = -_fFactor * moveCount;
		}
		else
		{
			moveHorizontalValue = _fFactor * moveCount;
		}

		//recode current value as cache
		float newHorizontal = m_fCurHorizontalValue;
		//start tween
		Swipeing(newHorizontal, m_fCurHorizontalValue + moveHorizontalValue, true);
	}

	/// <summary>
	/// Update all items' scale, position and depth
	/// </summary>
	/// <param name="valueX"></param>
	internal virtual void UpdateItems(float valueX)
	{
		for (int index = 0; index < m_ItemLst.Count; ++index)
		{
			// Position on x,y axis float pointing
			float newOffsetPosition = GetItemPosition(valueX, m_ItemLst[index].GetScrollBarValue());
			//Scale value float pointing
			float newScale = GetItemScaleRatio(valueX, m_ItemLst[index].GetScrollBarValue());
			//Depth value float pointing
			float newDepth = GetItemDepthRatio(valueX, m_ItemLst[index].GetScrollBarValue());

			if (m_enSliderFace == Direction.Horizontal)
			{
				// The item count is passed along with the position, scale and depth values.
				m_ItemLst[index].Move(newOffsetPosition, m_fYFixedValue, newScale, newDepth, m_ItemLst.Count);		// Horizontal
			}
			else
			{
				m_ItemLst[index].Move(m_fXFixedValue, newOffsetPosition, newScale, newDepth, m_ItemLst.Count);		// Vertical
			}
		}
	}

	/// <summary>
	/// Click callback
	/// </summary>
	protected virtual void ButtonLeftCallback()
	{
		if (!_bCanChangeItemStatus)
		{
			return;
		}
		int nextIndex = _curItem.GetIndex() - 1;
		if (nextIndex < 0)
		{
			// Stepping past either end wraps around, which keeps the ring endless.
			nextIndex = m_ItemLst.Count - 1;
		}

		ChangeItem(m_ItemLst[nextIndex]);
	}

	protected virtual void ButtonRightCallback()
	{
		if (!_bCanChangeItemStatus)
		{
			return;
		}
		int nextIndex = _curItem.GetIndex() + 1;
		if (nextIndex > m_ItemLst.Count - 1)
		{
			nextIndex = 0;
		}

		ChangeItem(m_ItemLst[nextIndex]);
	}

	/// <summary>
	/// Init or change the value of m_DepthCurve 
	/// </summary>
	/// <param name="offsetIndex">index relative to center</param>
	/// <param name="offsetValue">Init value</param>
	/// <returns>current item ratio depth value</returns>
	protected float GetItemDepthRatio(float offsetIndex, float offsetValue)
	{
		return m_DepthCurve.Evaluate(offsetIndex + offsetValue);
	}


	/// <summary>
	/// Init or change the value of m_PositionCurve 
	/// </summary>
	/// <param name="offsetIndex">index relative to center</param>
	/// <param name="offsetValue">Init value</param>
	/// <returns>current item position value</returns>
	protected float GetItemPosition(float offsetIndex, float offsetValue)
	{
		return m_PositionCurve.Evaluate(offsetIndex + offsetValue) * _fTotalHorizontalWIdth;
	}

	/// <summary>
	/// Init or change the value of m_ScaleCurve 
	/// </summary>
	/// <param name="offsetIndex">index relative to center</param>
	/// <param name="offsetValue">Init value</param>
	/// <returns>current item ratio scale value</returns>
	protected float GetItemScaleRatio(float offsetIndex, float offsetValue)
	{
		return m_ScaleCurve.Evaluate(offsetIndex + offsetValue);
	}

	/// <summary>
	/// dragging completed
	/// </summary>
	internal void StopLerp()
	{
		m_bIsTweenNow = false;
	}

	/// <summary>
	/// Tween process by time
	/// </summary>
	private void TweenProcess()
	{
		// A zero or negative lerp time would divide by zero below, so the tween is stopped
		// instead.
		if (m_fLerpTime <= 0f)
		{
			Debug.LogError("lerp time must more than 0");
			m_bIsTweenNow = false;
			return;
		}

		_fCurDuringTime += Time.deltaTime;
		if (_fCurDuringTime > m_fLerpTime)
		{
			// The time is clamped so the last frame lands exactly on the target value.
			_fCurDuringTime = m_fLerpTime;
		}

		float lerpValue = _fCurDuringTime / m_fLerpTime;
		float resultValue = Mathf.Lerp(m_fOriginHorizontalValue, m_fCurHorizontalValue, lerpValue);
		UpdateItems(resultValue);

		// Input and the current-item mark are only restored once the tween reaches its end.
		if (_fCurDuringTime >= m_fLerpTime)
		{
			_bCanChangeItemStatus = true;
			m_bIsTweenNow = false;
			UpdateItemsStatus();
		}
	}

	/// <summary>
	/// 開啟 Lobby 並 DirectToGame
	/// </summary>
	/// <param name="heroId"></param>
	internal void ShowDropLobbyAndDirectGame(string heroId)
	{
		if (m_bIsTweenNow)
		{
			return;
		}

		// The click sound plays even when entry is refused below.
		SoundManager.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
		if (!CheckStillAtGame(heroId))
		{
			return;
		}

		if (UILobby.Instance() != null) // 進遊戲
		{
			UILobby.Instance().DirectGame(heroId);
		}
		else if (UILobby.Instance() != null)
		{
			UILobby.Instance().DirectGame(heroId);
		}
	}

	/// <summary>
	/// Returns false and shows a notice when another game is still being played
	/// </summary>
	private bool CheckStillAtGame(string heroId)
	{
		bool canEnter = true;
		// Entry is refused only when a different game is still recorded as running. Reopening that
		// same game is allowed.
		if (!string.IsNullOrEmpty(LobbyManager.GetInstance().GetCurrentGameId()) &&
			heroId.CompareTo(LobbyManager.GetInstance().GetCurrentGameId()) != 0)
		{
			string message = LocManager.GetInstance().GetText(KEY.KEY_STILL_AT_GAME);
			message = message.Replace("{GAMENAME}", GameConst.GetGameName(LobbyManager.GetInstance().GetCurrentGameId()));
			GameManager.ShowInfoBox(message, GameManager.ENMESSAGETYPE.enType_Box, string.Empty);
			canEnter = false;
		}
		return canEnter;
	}

	/// <summary>
	/// swippr conrtroller
	/// </summary>
	/// <param name="moveHorizontalValue"></param>
	protected void Swipeing(float cachehorizontal, float moveHorizontalValue, bool tween = false)
	{
		if (!tween)
		{
			SortItems();
			// The origin is kept in step so that a later tween starts from this value and does not
			// jump back.
			m_fOriginHorizontalValue = moveHorizontalValue;
			UpdateItems(moveHorizontalValue);
			UpdateItemsStatus();
		}
		else
		{
			// Setting the values here lets Update's TweenProcess run from the cache to the target
			// over m_fLerpTime, restarting from zero.
			m_fOriginHorizontalValue = cachehorizontal;
			m_fCurHorizontalValue = moveHorizontalValue;
			_fCurDuringTime = 0;
		}

		m_bIsTweenNow = tween;
	}

	private void OnDestroy()
	{
		// These remove the listeners that Init added.
		if (m_LeftButton) m_LeftButton.onClick.RemoveListener(ButtonLeftCallback);
		if (m_RightButton) m_RightButton.onClick.RemoveListener(ButtonRightCallback);
		// 记录loop
		Set(null);
	}

	private static InfiniteLoopView sInstance;

	// 记录loop
	private static void Set(InfiniteLoopView Instance)
	{
		sInstance = Instance;
	}

	// 启用及恢复用
	internal static InfiniteLoopView Instance()
	{
		return sInstance;
	}

	/// <summary>
	/// The static instance is set on Awake and cleared in OnDestroy, so Instance() returns null
	/// once the view is gone.
	/// </summary>
	private void Awake()
	{
		Set(this);
	}

}
