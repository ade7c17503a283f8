/*
 * Shows one preset chat phrase as a clickable entry: SetItemInfo stores the item and displays its
 * localized text, and a click hands that text to mFather.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame14ChatShortMsgItem : MonoBehaviour
{
	[SerializeField]
	private Text mItemText;
	[SerializeField]
	private Button mItemButton;

	private ChatCommonItem mChatCommonItem;
	public UIGame14ChatPage mFather;

	private void OnDestroy()
	{

	}

	public void SetItemInfo(ChatCommonItem item)
	{
		mChatCommonItem = item;
		string text = LMMonoSingleton<LocManager>.GetInstance().GetText((KEY)mChatCommonItem.mLocID);
		mItemText.text = text;
	}

	private void Start()
	{

	}

	private void OnItemButtonClick()
	{
		// Clicks before SetItemInfo or without mFather do nothing.
		if (mChatCommonItem != null && mFather != null)
		{
			mFather.OpenCommonEmoJItem(gameObject, mItemText.text);
		}
	}

	private void OnEnable()
	{
		// Paired with the removal in OnDisable, so re-enabling never adds a second listener.
		mItemButton.onClick.AddListener(OnItemButtonClick);
	}

	private void OnDisable()
	{
		mItemButton.onClick.RemoveListener(OnItemButtonClick);
	}
}
