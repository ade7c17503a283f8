using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SelectManager : MonoBehaviour
{

	/// <summary>
	/// Selected cards in pick order; selectedCardValues holds the matching int.Parse of each card name, so
	/// card names must be integer text or selecting throws FormatException.
	/// </summary>
	List<Transform> selectedCards=new List<Transform>();
	List<int> selectedCardValues = new List<int>();
	private float restY = 0;
	/// <summary>
	/// Raised local Y height; restY is the resting height.
	/// </summary>
	private float raisedY = 34;
	private bool isDragging;
	private bool hasTapSelection;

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
			isDragging = true;
			//手指按下
			//拖拽状态成立
		}
		//手指松开
		if ((UnityEngine.Input.GetTouch(0).phase == TouchPhase.Ended||UnityEngine.Input.GetTouch(0).phase == TouchPhase.Canceled))
		{
			//拖拽状态消失
			isDragging = false;
			//给选择的列表的卡牌进行归位摆正
			OrderCards();
			//清除选择的列表
			selectedCards.Clear();
			selectedCardValues.Clear();
		}
	}
	public void CardSelect(Transform card)
	{
		Debug.Log("当前拖拽状态"+isDragging);
		//拖拽状态进行判断
		if(isDragging)
		{
			//如果当前加入的卡池还没添加过
			if(!selectedCards.Contains(card))
			{
				selectedCards.Add(card);
				selectedCardValues.Add(int.Parse(card.name));
				card.GetComponent<CardMove>().HandUp(true);
				
			}else{
				//把选择的最后一张卡牌取消选择
				selectedCards[selectedCards.Count-1].GetComponent<CardMove>().HandUp(false);
				//把选择列表减去卡牌
				selectedCards.RemoveAt(selectedCards.Count-1);
				// Removes the last picked card, not the one touched again, so a sweep backtracks
				// one card per repeat touch.
				selectedCardValues.RemoveAt(selectedCardValues.Count-1);
			}
		}
	}
	public void CardSelect_tap(Transform card)
	{
		// No duplicate check, unlike the drag path, so the same card can be added twice and then
		// be toggled twice on release.
		selectedCards.Add(card);
		selectedCardValues.Add(int.Parse(card.name));
		card.GetComponent<CardMove>().HandUp(true);
		Debug.Log("当前点击起来的卡组为"+selectedCards.Count);
		hasTapSelection = true;
	}
	void Awake()
	{
		Instance = this;
	}
	
	void Start()
	{
		selectedCards=new List<Transform>();
		isDragging=false;
		selectedCards.Clear();
	}

	private void OrderCards()
	{
		hasTapSelection = false;
		for (int i = 0; i < selectedCards.Count; i++)
		{
			// Toggles between the two heights by exact float equality: a card resting at 0 goes to
			// 34, anything else (34, or a height partway through a tween) goes to 0.
			float targetY = selectedCards[i].localPosition.y == restY ? raisedY : restY;
			selectedCards[i].DOLocalMoveY(targetY, 0.3f);
			selectedCards[i].GetComponent<CardMove>().HandUp(false);
		}
	}

}
