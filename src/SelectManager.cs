using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SelectManager : MonoBehaviour
{

	/// <summary>
	/// Selected cards in pick order; AarryType holds the matching int.Parse of each card name, so
	/// card names must be integer text or selecting throws FormatException.
	/// </summary>
	List<Transform> CradAarry=new List<Transform>();
	List<int> AarryType = new List<int>();
	private float OrdenitionY = 0;
	/// <summary>
	/// Raised local Y height; OrdenitionY is the resting height.
	/// </summary>
	private float SetOrdenitionY = 34;
	private bool fingerUp;
	private bool isOrderited;

	public static SelectManager Instance;

	void Update()
	{
		if (UnityEngine.Input.touchCount == 0)
		{
			return;
		}
		// Only the first touch is read; other fingers never start or end a sweep.
		if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Began)
		{
			fingerUp = true;
			//手指按下
			//拖拽状态成立
		}
		//手指松开
		if ((UnityEngine.Input.GetTouch(0).phase == TouchPhase.Ended||UnityEngine.Input.GetTouch(0).phase == TouchPhase.Canceled))
		{
			//拖拽状态消失
			fingerUp = false;
			//给选择的列表的卡牌进行归位摆正
			OrderCards();
			//清除选择的列表
			CradAarry.Clear();
			AarryType.Clear();
		}
	}
	public void CradSelect(Transform mik)
	{
		Debug.Log("当前拖拽状态"+fingerUp);
		//拖拽状态进行判断
		if(fingerUp)
		{
			//如果当前加入的卡池还没添加过
			if(!CradAarry.Contains(mik))
			{
				CradAarry.Add(mik);
				AarryType.Add(int.Parse(mik.name));
				mik.GetComponent<CardMove>().HandUp(true);
				
			}else{
				//把选择的最后一张卡牌取消选择
				CradAarry[CradAarry.Count-1].GetComponent<CardMove>().HandUp(false);
				//把选择列表减去卡牌
				CradAarry.RemoveAt(CradAarry.Count-1);
				// Removes the last picked card, not the one touched again, so a sweep backtracks
				// one card per repeat touch.
				AarryType.RemoveAt(AarryType.Count-1);
			}
		}
	}
	void BalanceCardLocation()
	{
		CradAarry=new List<Transform>();
		fingerUp=false;
		CradAarry.Clear();
	}
	void Init()
	{
		Instance = this;
	}
	void CheckFinger()
	{
		if (UnityEngine.Input.touchCount == 0)
		{
			return;
		}
		if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Began)
		{
			fingerUp = true;
		}
		if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Ended || UnityEngine.Input.GetTouch(0).phase == TouchPhase.Canceled)
		{
			fingerUp = false;
			OrderCards();
			// The clear happens after OrderCards so the tweens are started on the cards just
			// released.
			CradAarry.Clear();
			AarryType.Clear();
		}
	}
	public void CradSelect_tap(Transform a)
	{
		CradAarry.Add(a);
		AarryType.Add(int.Parse(a.name));
		a.GetComponent<CardMove>().HandUp(true);
		Debug.Log("当前点击起来的卡组为"+CradAarry.Count);
		isOrderited = true;
	}
	void Awake()
	{
		Instance = this;
	}
	public void CradSelect_sk(Transform mil)
	{
		// No duplicate check, unlike the drag path, so the same card can be added twice and then
		// be toggled twice on release.
		CradAarry.Add(mil);
		AarryType.Add(int.Parse(mil.name));
		mil.GetComponent<CardMove>().HandUp(true);
		Debug.Log("当前点击起来的卡组为"+CradAarry.Count);
		isOrderited = true;
	}
	public void CradSelect_dr(Transform a)
	{
		Debug.Log("当前拖拽状态"+fingerUp);
		//拖拽状态进行判断
		if(fingerUp)
		{
			//如果当前加入的卡池还没添加过
			if(!CradAarry.Contains(a))
			{
				CradAarry.Add(a);
				AarryType.Add(int.Parse(a.name));
				a.GetComponent<CardMove>().HandUp(true);
				
			}else{
				//把选择的最后一张卡牌取消选择
				CradAarry[CradAarry.Count-1].GetComponent<CardMove>().HandUp(false);
				//把选择列表减去卡牌
				CradAarry.RemoveAt(CradAarry.Count-1);
				AarryType.RemoveAt(AarryType.Count-1);
			}
		}
	}
	
	void Start()
	{
		CradAarry=new List<Transform>();
		fingerUp=false;
		CradAarry.Clear();
	}

	private void ResetCards()
	{
		isOrderited = false;
		for (int i = 0; i < CradAarry.Count; i++)
		{
			float SetValue = CradAarry[i].localPosition.y == OrdenitionY ? SetOrdenitionY : OrdenitionY;
			CradAarry[i].DOLocalMoveY(SetValue, 0.3f);
			CradAarry[i].GetComponent<CardMove>().HandUp(false);
		}
	}

	private void OrderCards()
	{
		isOrderited = false;
		for (int i = 0; i < CradAarry.Count; i++)
		{
			// Toggles between the two heights by exact float equality: a card resting at 0 goes to
			// 34, anything else (34, or a height partway through a tween) goes to 0.
			float SetValue = CradAarry[i].localPosition.y == OrdenitionY ? SetOrdenitionY : OrdenitionY;
			CradAarry[i].DOLocalMoveY(SetValue, 0.3f);
			CradAarry[i].GetComponent<CardMove>().HandUp(false);
		}
	}

}
