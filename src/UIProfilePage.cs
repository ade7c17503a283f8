/*
 * Shows the player's profile: head icon, name and a password-change form. UpdateProfile is the
 * entry point. It subscribes ProfileChangeEvent to the global OnProfileChange event, and
 * UpdateHeadImage fills mRootObject with one selectable item per head sprite. Picking an item,
 * ending a name edit or submitting passwords each sends a request through LobbyManager. The page
 * changes no account data itself; it redraws icon and name from LoginManager's account info when
 * OnProfileChange fires, and the back button and OnDestroy both drop that subscription.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIProfilePage : MonoBehaviour
{
	[SerializeField] private Button mBackButton = null;
	[SerializeField] private Button mEditButton = null;
	[SerializeField] private Button mSubmitButton = null;
	[SerializeField] private InputField mOldPasswordInputField = null;
	[SerializeField] private InputField mNewPasswordInputField = null;
	[SerializeField] private InputField mConfirmPasswordInputField = null;
	[SerializeField] private Image mHeadImage = null;
	[SerializeField] private Text mNameText = null;

	/// <summary>
	/// Parent of the generated head items; OnHeadItem walks its children, so every child here must
	/// carry a UIProfilePageItem.
	/// </summary>
	[SerializeField] private GameObject mRootObject = null;
	[SerializeField] private GameObject mHeadItemPrefab = null;

	/// <summary>
	/// Locked until OnEdit unlocks it; OnNameInputField locks it again when editing ends.
	/// </summary>
	[SerializeField] private InputField mNameInputField = null;

    void Start()
    {

    }



    private void OnDestroy()
	{
		// The null check skips removal when no notifier instance exists; OnBackButton uses the
		// same guard.
		if(LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate()!=null)
			LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveListener((int)GlobalEvent.OnProfileChange, ProfileChangeEvent);
		mBackButton = null;
		mEditButton = null;
		mSubmitButton = null;
		mOldPasswordInputField = null;
		mNewPasswordInputField = null;
		mConfirmPasswordInputField = null;
		mRootObject = null;
		mHeadItemPrefab = null;
		mHeadImage = null;
		mNameText = null;
		mNameInputField = null;
	}



    public void UpdateProfile()
	{
		// OnBackButton and OnDestroy remove this listener.
		LMMonoSingleton<GlobalEventNotify>.GetInstance().AddListener ((int)GlobalEvent.OnProfileChange, ProfileChangeEvent);
		UpdateHeadImage();

		// The name goes into the editable field, not mNameText; with no account info the field
		// keeps its previous text.
		ClientProto.AccountBaseInfo m_AccountInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		if(m_AccountInfo != null)
		{
			mNameInputField.text = m_AccountInfo.name;
		}

	}

	/// <summary>
	/// Handles OnProfileChange; eventtype and arg are ignored and the current state is reread from
	/// LoginManager.
	/// </summary>
	void ProfileChangeEvent(int eventtype,object arg)
	{
		int headindex = 0;//默认头像
		ClientProto.AccountBaseInfo accountInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		if(accountInfo != null)
		{
			string iconname =  accountInfo.icon;
			// A null or empty icon string falls back to head 0; otherwise the text is parsed as
			// the index, e.g. "3" gives head 3. int.Parse throws FormatException for non-numeric
			// text, which ends the handler before the name or image is updated.
			if(iconname == null ||( iconname != null && iconname.Length == 0))
			{
				headindex = 0;
			}
			else
			{
				headindex = int.Parse(iconname);
			}

			mNameInputField.text = accountInfo.name;
		}


		Sprite sprite = PageManager.GetHeadSprite(headindex);

		// mHeadImage is checked because OnDestroy clears the field; it removes this handler
		// first.
		if(sprite != null && mHeadImage != null)
			mHeadImage.sprite = sprite;

	}

	private void OnBackButton()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.GameAudioType.HALL_RETURN);
		 Debug.Log("关闭用户详情");
		 if(LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate()!=null)
			LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveListener((int)GlobalEvent.OnProfileChange, ProfileChangeEvent);
	    PageManager.ClosePage(PageManager.GetProfilePagePath());
	}

	private void OnEdit()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.GameAudioType.HALL_OK);
		 Debug.Log("编辑用户名");
		// Both interactable and readOnly are switched so the field accepts input; OnNameInputField
		// reverses both.
		mNameInputField.interactable = true; 
		mNameInputField.readOnly = false;
	}

	private void OnSubmit()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.GameAudioType.HALL_OK);
		 Debug.Log("提交密码修改");
		 string tipText = string.Empty;

		// Checks run in a fixed order (old, new, confirm, then match) and only the first failure's
		// tip is shown. E.g. old "a", new "b", confirm "c" passes the three non-empty checks and
		// ends with the mismatch tip.
		if (mOldPasswordInputField.text != null && mOldPasswordInputField.text.Length > 0)
		{
			if (mNewPasswordInputField.text != null && mNewPasswordInputField.text.Length > 0)
			{
				if (mConfirmPasswordInputField.text != null && mConfirmPasswordInputField.text.Length > 0)
				{
					if (mConfirmPasswordInputField.text.Equals(mNewPasswordInputField.text))
					{
						LMMonoSingleton<LobbyManager>.GetInstance().RequestChangePassword(
							mOldPasswordInputField.text, 
							mNewPasswordInputField.text);
						// Success returns here, so no tip page opens; this page does not handle
						// the request's outcome.
						return;
					}
					else
					{
						tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_PROFILE_CHECK_OLD_AND_NEW);
					}
				}
				else
				{
					tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_PROFILE_CHECK_CONFIRMPASS);
					//请确认新密码
				}
			}
			else
			{
				tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_PROFILE_CHECK_NEWPASS);
				// 请输入新密码
			}
		}
		else
		{
			tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_PROFILE_CHECK_OLDPASS);
			// 请输入旧密码
		}

		// The toast shows only if the tips page opened and carries a UITipsPage component.
		GameObject _object = PageManager.OpenPage(PageManager.GetTipsPagePath(), false);
		if(_object != null)
		{
			UITipsPage toast = _object.GetComponent<UITipsPage>();
			if(toast != null)
				toast.ShowUITips(tipText,1.0f);
		}
	}

	private void OnHeadItem(UIProfilePageItem item)
	{
		// Every item is cleared first so only the clicked one ends up marked.
		for (int i = 0; i < mRootObject.transform.childCount; i++)
		{
			mRootObject.transform.GetChild(i).GetComponent<UIProfilePageItem>().NotSelected();
		}

		item.Selected();


        // The ID is the item's index in the head sprite array, sent as a string, the same form the
        // icon string is parsed back from.
        LMMonoSingleton<LobbyManager>.GetInstance ().RequestChangeProfileIndex(item.GetID().ToString ());
	}

	private void OnNameInputField(string name)
	{
		mNameInputField.interactable = false;
		mNameInputField.readOnly = true;

		// Sends the field's current text; the name argument from onEndEdit is not used.
		LMMonoSingleton<LobbyManager>.GetInstance().RequestChangeProfile(mNameInputField.text);
	}

	private void OnEnable()
	{
		// Added on enable and removed in OnDisable so repeated enable cycles do not stack
		// handlers.
		mBackButton.onClick.AddListener(OnBackButton);
		mEditButton.onClick.AddListener(OnEdit);
		mSubmitButton.onClick.AddListener(OnSubmit);
		mNameInputField.onEndEdit.AddListener(OnNameInputField);
	}

	private void OnDisable()
	{
		mBackButton.onClick.RemoveListener(OnBackButton);
		mEditButton.onClick.RemoveListener(OnEdit);
		mSubmitButton.onClick.RemoveListener(OnSubmit);
		mNameInputField.onEndEdit.RemoveListener(OnNameInputField);
	}

	/// <summary>
	/// Sets the current head from the account icon, then instantiates one item per head sprite
	/// under mRootObject, giving each its array index as ID and marking the one equal to the
	/// current index.
	/// </summary>
	private void UpdateHeadImage()
	{
		int headindex = 0;//默认头像
		ClientProto.AccountBaseInfo accountInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		if(accountInfo != null)
		{
			string iconname =  accountInfo.icon;
			if(iconname == null ||( iconname != null && iconname.Length == 0))
			{
				headindex = 0;
			}
			else
			{
				headindex = int.Parse(iconname);
			}
		}

		Sprite mHeadIcon = PageManager.GetHeadSprite(headindex);

		if(mHeadIcon != null)
		{
			mHeadImage.sprite = mHeadIcon;
		}

		Debug.Log ("MyHead:" + mHeadIcon + ":" + mHeadImage.sprite);
		Debug.Log ("MyheadTexure:" + mHeadImage.sprite.texture);
		Debug.Log ("MyheadTexure2:" + mHeadImage.sprite.texture.name);

		Sprite[] mHeadIcons = PageManager.GetHeadSprites();
		for (int i = 0; i < mHeadIcons.Length; i++)
		{
			GameObject m_Object  = Instantiate(mHeadItemPrefab);
			if (m_Object != null)
			{
				m_Object.SetActive(true);
				// Scale and local position are reset after reparenting so each item takes the
				// layout of mRootObject.
				m_Object.transform.SetParent(mRootObject.transform);
				m_Object.transform.localScale = new Vector3(1, 1, 1);
				m_Object.transform.localPosition = new Vector3(0, 0, 0);

				UIProfilePageItem item = m_Object.GetComponent<UIProfilePageItem>();
				if (item != null)
				{
					item.Init(mHeadIcons[i], i, new UIProfilePageItem.OnHeadItemEvent(OnHeadItem));
					if (headindex == i)
					{
						item.Selected();
					}
					else
					{
						item.NotSelected();
					}
				}
			}
		}
	}
}
