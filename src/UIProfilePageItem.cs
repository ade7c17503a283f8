/*
 * One selectable head icon in the profile page's list. Init stores the sprite in both icon images,
 * the index ID and a click callback. Selected and NotSelected switch between the plain icon and
 * the masked icon with its mark, and a click plays a sound and then hands this item to the
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIProfilePageItem : MonoBehaviour {

	public delegate void OnHeadItemEvent(UIProfilePageItem item);

	[SerializeField] private Button mHeadItemButton = null;
	[SerializeField] private Image mIconImage = null;
	[SerializeField] private Image mIconMaskImage = null;
	[SerializeField] private Image mMarkImage = null;

	/// <summary>
	/// Null until Init sets it; a click before then only plays the sound.
	/// </summary>
	public OnHeadItemEvent onHeadItemEvent = null;
	private int mID = 0;

	void Start()
	{

	}

	void OnDestroy()
	{
		mHeadItemButton = null;
		mIconImage = null;
		mIconMaskImage = null;
		mMarkImage = null;
		onHeadItemEvent = null;
	}

	public void Init(Sprite sprite, int id, OnHeadItemEvent onHeadItem)
	{
		this.onHeadItemEvent = onHeadItem;
		// The parent page uses this as the head index it sends when the item is clicked.
		mID = id;
		mIconImage.sprite = sprite;
		mIconMaskImage.sprite = sprite;
	}
	/// <summary>
	/// The button listener exists only while the item is enabled, matching OnDisable's removal.
	/// </summary>
	void OnEnable()
	{
		mHeadItemButton.onClick.AddListener(OnHeadItemButtonClick);
	}

	void OnDisable()
	{
		mHeadItemButton.onClick.RemoveListener(OnHeadItemButtonClick);
	}

	public int GetID() 
	{
		return mID;
	}

	public void Selected()
	{
		mIconImage.gameObject.SetActive(false);
		mIconMaskImage.gameObject.SetActive(true);
		mMarkImage.gameObject.SetActive(true);
	}

	public void NotSelected()
	{
		mIconImage.gameObject.SetActive(true);
		mIconMaskImage.gameObject.SetActive(false);
		mMarkImage.gameObject.SetActive(false);
	}

	private void OnHeadItemButtonClick()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.GameAudioType.HALL_OK);
		if (onHeadItemEvent != null)
		{
			onHeadItemEvent(this);
		}
	}
}
