/*
 * Shows a three-page rules panel. Buttons are wired to page-switch methods in Start and unwired in
 * OnDestroy. Each switch plays the click sound and then shows only the chosen page object. The
 * close button plays the same sound and passes the rules-page key to
 * PageManager.OpenOrCloseOpenPanel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
	public class UIGame6RulesPage : MonoBehaviour 
    {
    	[SerializeField] private Button mPage1RightBtn;
    	[SerializeField] private Button mPage2LeftBtn;
    	[SerializeField] private Button mPage2RightBtn;
    	[SerializeField] private Button mPage3LeftBtn;
    	[SerializeField] private Button mCloseButton;
    	[SerializeField] private GameObject mPg1;
    	[SerializeField] private GameObject mPg2;
    	[SerializeField] private GameObject mPg3;
    	
    	private void ShowPage2()
    	{
    		SetPgAct(false,true,false,false);
    	}
    	
    	/// <summary>
    	/// Plays the click sound before handing the rules-page key to PageManager, so the sound
    	/// starts before the panel is closed.
    	/// </summary>
    	private void Close()
    	{
    		SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.Game6Sounds.SevenPoker_CLICK));
    		PageManager.OpenOrCloseOpenPanel(UIGame6Config.S_GAME6_RULERPAGE);
    	}
    	
    	private void ShowPage3()
    	{
    		SetPgAct(false,false,true,false);
    	}
    	
    	private void ShowPage1()
    	{
    		SetPgAct(true,false,false,false);
    	}
    	
    	private void ShowPage4()
    	{
    		SetPgAct(false,false,false,true);
    	}
    	
    	/// <summary>
    	/// Plays the click sound and then sets each page object active from its flag in order. For
    	/// example, (false, true, false, false) leaves only mPg2 visible.
    	/// </summary>
    	private void SetPgAct(bool page1,bool page2,bool page3,bool page4)
    	{
    		SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.Game6Sounds.SevenPoker_CLICK));
    		mPg1.SetActive(page1);
    		mPg2.SetActive(page2);
    		mPg3.SetActive(page3);
    	}
    	
    	private void Start()
    	{
    		// The arrows chain the pages as 1↔2↔3. Both page 1's right arrow and page 3's left
    		// arrow lead to ShowPage2.
    		mPage1RightBtn.onClick.AddListener(ShowPage2);
    		mPage2LeftBtn.onClick.AddListener(ShowPage1);
    		mPage2RightBtn.onClick.AddListener(ShowPage3);
    		mPage3LeftBtn.onClick.AddListener(ShowPage2);
    		mCloseButton.onClick.AddListener(Close);
    	}
    	
    	private void OnDestroy()
    	{
    		// Removes the same method groups added in Start. Delegates match by target and method,
    		// so each listener is detached.
    		mPage1RightBtn.onClick.RemoveListener(ShowPage2);
    		mPage2LeftBtn.onClick.RemoveListener(ShowPage1);
    		mPage2RightBtn.onClick.RemoveListener(ShowPage3);
    		mPage3LeftBtn.onClick.RemoveListener(ShowPage2);
    		mCloseButton.onClick.RemoveListener(Close);
    	}
    }
}
