/*
 * Drives a registration form that keeps the user name lowercase. Update lowercases it while the
 * field is unfocused, and ChangeValue lowercases it on every edit, using a recorded frame number
 * to skip the change caused by its own assignment. loadEvent must be called to set the close
 * callback and show a random code that the player retypes. Create checks the fields in order and
 * either shows a message box with the first failing tip or sends the registration to LoginManager.
 * Button listeners follow the enable/disable cycle, so hiding the page detaches them.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRegisterPage : MonoBehaviour {
	[SerializeField]
	private Button mCreateButton;
	[SerializeField]
	private Button mCancelButton;
	[SerializeField]
	private Button mCloseButton;
	[SerializeField]
	private InputField mUserNameInputField;
	[SerializeField]
	private InputField mEmailInputField;
	[SerializeField]
	private InputField mPasswordInputField;
	[SerializeField]
	private InputField mPhoneInputField;
	[SerializeField]
	private InputField mConfirmPasswordInputField;
	[SerializeField]
	private InputField mEnterTheCodeShowInputField;
	[SerializeField]
	private Text mCodeText;

	private System.Action eventClose;
	private void OnDestroy() {
		mCreateButton = null;
		mCancelButton = null;
		mCloseButton = null;
		mUserNameInputField = null;
		mEmailInputField = null;
		mPasswordInputField = null;
		mPhoneInputField = null;
		mConfirmPasswordInputField = null;
		mEnterTheCodeShowInputField = null;
		mCodeText = null;
	}

	/// <summary>
	/// Frame in which CheckUserName last rewrote the name. The initial -1 matches no frame, so the
	/// first change is always checked.
	/// </summary>
	private int mValueChangeFrameCount = -1;
	/// <summary>
	/// While the field is unfocused, text set by other means is lowercased every frame; typing
	/// while focused is handled by ChangeValue instead.
	/// </summary>
	private void Update() {
		//讓mUserNameInputField只能輸入英文小寫
		if (!mUserNameInputField.isFocused) {
			CheckUserName();
		}
	}

	private void CheckUserName() {
		//只能輸入小寫---使用ToLower來比較
		string mLowerCaseName = mUserNameInputField.text;
		// Comparing with the lowercased copy detects any uppercase letter, so "Ab" becomes "ab".
		// Assigning text raises onValueChanged in this same frame, which is why the frame is
		// recorded before the assignment.
		if (mLowerCaseName.ToLower() != mLowerCaseName) {
			mValueChangeFrameCount = Time.frameCount;
			mUserNameInputField.text = mLowerCaseName.ToLower();
		}
	}

	//更新event
	public void loadEvent(System.Action pEvent) {
		eventClose = pEvent;
		//設定亂數
		int mSetCodeRandom = Random.Range(1000, 9999);
		mCodeText.text = mSetCodeRandom.ToString();
	}

	/// <summary>
	/// Any button on the validation message box only closes that box, leaving the register page
	/// open for corrections.
	/// </summary>
	private void callback(GAME_MSGBOX_BTN_TYPE rEnum) {
		PageManager.ClosePage(PageManager.GetMessageBoxPagePath());
	}

	/// <summary>
	/// Deactivating the object runs OnDisable, which removes the button listeners until the page is
	/// enabled again.
	/// </summary>
	public void CloseRegisterPage() {
		mUserNameInputField.text = string.Empty;
		mEmailInputField.text = string.Empty;
		mPasswordInputField.text = string.Empty;
		mPhoneInputField.text = string.Empty;
		mConfirmPasswordInputField.text = string.Empty;
		mEnterTheCodeShowInputField.text = string.Empty;
		gameObject.SetActive(false);
	}
	//-------------事件----------

	//2)為了強制填入時更新，尤其按下左右鍵改變位置時同步更新
	private void ChangeValue(string t) {
		//mValueChangeFrameCount != Time.frameCount 這個朕和剛剛更新的一樣代表更新完了
		//反之則要重新checkname處理
		if (Time.frameCount != mValueChangeFrameCount) {
			CheckUserName();
		}
	}

	private void OnClick_BtnClose() {
		SoundManager.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON_BACK);
		CloseRegisterPage();
		// Only the close button notifies the owner through the callback given to loadEvent; cancel
		// just hides the page.
		if (eventClose != null) eventClose();
	}

	private void OnClick_BtnCancel() {
		SoundManager.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON_BACK);
		CloseRegisterPage();
	}

	private void OnClick_BtnCreate() {
		CheckUserName();
		SoundManager.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
		//----檢查4個欄位產生MessageBox訊息
		string mNoticeTitle = LocManager.GetInstance().GetText(KEY.KEY_NOTICE_TITLE);
		string mNoticeString = string.Empty;
		if(mUserNameInputField == null
		    || mPasswordInputField ==null 
		    || mEmailInputField ==null
		    || mPhoneInputField ==null
		    || mConfirmPasswordInputField ==null
		    || mEnterTheCodeShowInputField ==null)
		{
			mNoticeString = LocManager.GetInstance().GetText(KEY.KEY_REGISTER_LOCAL_TIPS_0);
		}
		// Only the first failing check is reported. Empty fields are checked in this order, then
		// the password confirmation, then the displayed code, and finally a name shorter than 5
		// characters. An empty password together with a wrong code shows only the password tip.
		if (mUserNameInputField.text.Length <= 0) {
			mNoticeString = LocManager.GetInstance().GetText(KEY.KEY_REGISTER_LOCAL_TIPS_1);
		} else if (mPasswordInputField.text.Length <= 0) {
			mNoticeString =  LocManager.GetInstance().GetText(KEY.KEY_REGISTER_LOCAL_TIPS_2);
		} else if (mEmailInputField.text.Length <= 0) {
			mNoticeString = LocManager.GetInstance().GetText(KEY.KEY_REGISTER_LOCAL_TIPS_3);
		} else if (mPhoneInputField.text.Length <= 0) {
			mNoticeString = LocManager.GetInstance().GetText(KEY.KEY_REGISTER_LOCAL_TIPS_4);
		} else if (mConfirmPasswordInputField.text.Length <= 0) {
			mNoticeString = LocManager.GetInstance().GetText(KEY.KEY_REGISTER_LOCAL_TIPS_5);
		} else if (mEnterTheCodeShowInputField.text.Length <= 0) {
			mNoticeString = LocManager.GetInstance().GetText(KEY.KEY_REGISTER_LOCAL_TIPS_6);
		}//check again 
		else if(mConfirmPasswordInputField.text != mPasswordInputField.text)
		{
			mNoticeString = LocManager.GetInstance().GetText(KEY.KEY_REGISTER_LOCAL_TIPS_10);
		}
		else if (mEnterTheCodeShowInputField.text.Length > 0 &&
		         !mEnterTheCodeShowInputField.text.Equals(mCodeText.text)) {
			mNoticeString = LocManager.GetInstance().GetText(KEY.KEY_REGISTER_LOCAL_TIPS_8);
		}else if (mUserNameInputField.text.Length < 5) {
			mNoticeString = LocManager.GetInstance().GetText(KEY.KEY_REGISTER_LOCAL_TIPS_11);
		}
		// Any non-empty tip blocks registration. The credentials go to LoginManager only when
		// every check passed.
		if (mNoticeString != null && mNoticeString.Length > 1) {
			//處理通用訊息盒子
			ShowBoxMessageResetData(
				MESSAGE_BOX_TYPE.enMessageBoxType_OK,
				mNoticeTitle,
				mNoticeString,
				callback);
		} else {
			LoginManager.GetInstance().SendRegister(mUserNameInputField.text,
				mPasswordInputField.text,
				mEmailInputField.text,
				mPhoneInputField.text);
		}
	}

	private void ShowBoxMessageResetData(MESSAGE_BOX_TYPE pType, string pTitle, string pMessage, GameCallback pCallback) {
		// If the page or its UIMessageBoxPage component is missing, the message is dropped without
		// any feedback.
		GameObject mMessageBoxObject = PageManager.OpenPage(PageManager.GetMessageBoxPagePath(), false);
		if (mMessageBoxObject != null) {
			UIMessageBoxPage mMessageBoxPage = mMessageBoxObject.GetComponent<UIMessageBoxPage>();
			if (mMessageBoxPage != null) {
				mMessageBoxPage.SetMsgBoxParam(pType, pTitle, pMessage, pCallback);
			}
		}
	}

	/// <summary>
	/// Adding listeners on enable and removing them on disable keeps a page shown again from
	/// stacking duplicate handlers.
	/// </summary>
	private void OnEnable() {
		mCreateButton.onClick.AddListener(OnClick_BtnCreate);
		mCancelButton.onClick.AddListener(OnClick_BtnCancel);
		mCloseButton.onClick.AddListener(OnClick_BtnClose);
	}

	private void OnDisable() {
		mCreateButton.onClick.RemoveListener(OnClick_BtnCreate);
		mCancelButton.onClick.RemoveListener(OnClick_BtnCancel);
		mCloseButton.onClick.RemoveListener(OnClick_BtnClose);
	}

	private void Start() {
		// Start runs once per component, so this value-changed listener is attached only once and
		// stays through later enable/disable cycles.
		mUserNameInputField.onValueChanged.AddListener(ChangeValue);
	}
}
