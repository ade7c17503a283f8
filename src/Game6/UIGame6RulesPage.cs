using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
	/// <summary>
	/// Rules viewer that shows one page at a time; each arrow button switches the active page
	/// through SetPgAct.
	/// </summary>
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
    	
    	private void P1ToP2()
    	{
    		SetPgAct(false,true,false,false);
    	}
    	
    	private void Close()
    	{
    		SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.Game6Sounds.SevenPoker_CLICK));
    		// Closes by toggling the panel through the lobby manager under its config key, not by
    		// deactivating this object.
    		PageManager.OpenOrCloseOpenPanel(UIGame6Config.S_GAME6_RULERPAGE);
    	}
    	
    	private void P4ToP3()
    	{
    		SetPgAct(false,false,true,false);
    	}
    	
    	private void P2ToP3()
    	{
    		SetPgAct(false,false,true,false);
    	}
    	
    	private void P2ToP1()
    	{
    		SetPgAct(true,false,false,false);
    	}
    	
    	private void P3ToP4()
    	{
    		SetPgAct(false,false,false,true);
    	}
    	
    	private void P3ToP2()
    	{
    		SetPgAct(false,true,false,false);
    	}
    	
    	/// <summary>
    	/// Every page move passes through here, so each one plays the click sound before swapping
    	/// pages.
    	/// </summary>
    	private void SetPgAct(bool a,bool b,bool c,bool d)
    	{
    		SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.Game6Sounds.SevenPoker_CLICK));
    		mPg1.SetActive(a);
    		mPg2.SetActive(b);
    		mPg3.SetActive(c);
    	}
    	
    	/// <summary>
    	/// Each listener added here is removed in OnDestroy with the same method group, so the
    	/// removals match these additions.
    	/// </summary>
    	private void Start()
    	{
    		mPage1RightBtn.onClick.AddListener(P1ToP2);
    		mPage2LeftBtn.onClick.AddListener(P2ToP1);
    		mPage2RightBtn.onClick.AddListener(P2ToP3);
    		mPage3LeftBtn.onClick.AddListener(P3ToP2);
    		mCloseButton.onClick.AddListener(Close);
    	}
    	
    	private void OnDestroy()
    	{
    		mPage1RightBtn.onClick.RemoveListener(P1ToP2);
    		mPage2LeftBtn.onClick.RemoveListener(P2ToP1);
    		mPage2RightBtn.onClick.RemoveListener(P2ToP3);
    		mPage3LeftBtn.onClick.RemoveListener(P3ToP2);
    		mCloseButton.onClick.RemoveListener(Close);
    	}
    }
}
