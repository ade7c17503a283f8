/*
 * Keypad popup that builds a whole number digit by digit, shows it formatted as money, and on
 * confirm hides itself and passes the number to onInputOk. Start calls Init to wire the digit,
 * delete, close and confirm buttons. mNowNum holds the value between clicks, and ResetNumber
 * clears it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UITakeCoinInputNumPage : MonoBehaviour
{
	public delegate void InputOkHandler(long amount);

	public InputOkHandler onInputOk;

	[SerializeField]
	private Button mCloseBtn;

	[SerializeField]
	private Button mOkBtn;

	[SerializeField]
	private Button mDeleteBtn;

	[SerializeField]
	private Button[] mNumberButton;

	[SerializeField]
	private Text mNumText;

	private long mNowNum;

	public void ResetNumber()
	{
		mNowNum = 0L;
		UpdateNumText();
	}

	private void Start()
	{
		Init();
	}

	private void OnNumberClick(GameObject button, PointerEventData eventData)
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
		// The limit checks the length of the displayed text, not the digit count of mNowNum.
		if (mNumText.text.Length < 18)
		{
			// Each digit button's GameObject name must parse as an int. For example, a button
			// named "7" turns 12 into 127.
			int digit = int.Parse(button.name);
			mNowNum = mNowNum * 10 + digit;
			UpdateNumText();
		}
	}

	private void UpdateNumText()
	{
		// Zero shows as an empty field rather than a formatted zero.
		if (mNowNum == 0)
		{
			mNumText.text = string.Empty;
		}
		else
		{
			mNumText.text = UtilityMethodCollection.ToMoneyString((double)mNowNum);
		}
	}

	private void OnOkClick()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
		// The page is hidden before the callback runs. OnCloseClick hides it without calling back
		// and keeps mNowNum.
		base.gameObject.SetActive(false);
		if (onInputOk != null)
		{
			onInputOk(mNowNum);
		}
	}

	private void Update()
	{
	}

	private void OnDeleteClick()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
		// Integer division drops the last digit, so 127 becomes 12 and 0 stays 0.
		mNowNum /= 10;
		UpdateNumText();
	}

	private void OnCloseClick()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON_BACK);
		base.gameObject.SetActive(false);
	}

	public void Init()
	{
		for (int i = 0; i < mNumberButton.Length; i++)
		{
			EventTriggerListener.GetListener(mNumberButton[i].gameObject).onClick += new EventTriggerListener.ClickHandler(OnNumberClick);
		}
		mCloseBtn.onClick.AddListener(OnCloseClick);
		mOkBtn.onClick.AddListener(OnOkClick);
		mDeleteBtn.onClick.AddListener(OnDeleteClick);
		mNumText.text = string.Empty;
	}
}
