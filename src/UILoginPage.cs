/*
 * Runs the login screen. It fills in remembered credentials, shows any pending logout reason,
 * builds the language dropdown and downloads a remote logo, then turns button clicks into login or
 * registration requests once the socket is connected. Awake runs first: it publishes the static
 * instance, picks which logo and register button to show and writes the version label. Start then
 * wires the name field and fills the page. Button listeners are added in OnEnable and removed in
 * OnDisable so they stay paired across re-enables, the user name is kept lowercase, and Escape
 * toggles a quit confirmation box.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using System;
using System.Collections.Generic;

public class UILoginPage : MonoBehaviour
{
    [SerializeField] private InputField mUserNameInputField;
    [SerializeField] private InputField mPasswordInputField;
    /// <summary>
    /// When on at Start, the saved name and password are loaded into the fields; when on at login,
    /// the typed values are saved.
    /// </summary>
    [SerializeField] private Toggle mRemembermeToggle;
    [SerializeField] private Button mRegisterButton;
    [SerializeField] private Button mLoginButton;

    [SerializeField] private UIDropDown mSettingDropdown;
    [SerializeField] private Text mVersionText;

    [SerializeField] private GameObject mLANVEDORLogoImg;
    [SerializeField] private GameObject mOldLogoImg;

    [SerializeField] private GameObject m_URLLogo;

    [SerializeField] private UIRegisterPage mRegisterPage;
    /// <summary>
    /// Optional second register page that is shown, animated and closed together with
    /// mRegisterPage.
    /// </summary>
    [SerializeField] private UIRegisterPage mRegisterPageOtherFace;

    /// <summary>
    /// Kept so OnDestroy can stop an unfinished logo download.
    /// </summary>
    private Coroutine m_GetLogoCor;
    /// <summary>
    /// Frame number of the last programmatic lowercasing, so the value-changed event that
    /// assignment raises can be ignored; -1 means none yet.
    /// </summary>
    private int mValueChangeFrameCount = -1;

    /// <summary>
    /// Non-null while the Escape box is tracked; the next Escape then acts as OK and quits.
    /// </summary>
    private GameObject mEscapeMessageBox = null;

    /// <summary>
    /// Set in Awake and returned by GetInstance; the most recently awakened page replaces any
    /// earlier one.
    /// </summary>
    private static UILoginPage _instance;

    //打开MessageBox
    private void openMessageBox(MESSAGE_BOX_TYPE _messageBoxType, string _title, string _messageText, GameCallback _closeCallback = null)
    {
        // Each step is null-checked, so a missing page or component silently shows nothing.
        GameObject obj = PageManager.OpenPage(PageManager.GetMessageBoxPagePath(), false);
        if (obj != null)
        {
            UIMessageBoxPage uIMessageBoxPage = obj.GetComponent<UIMessageBoxPage>();
            if (uIMessageBoxPage != null)
            {
                uIMessageBoxPage.SetMsgBoxParam(_messageBoxType, _title, _messageText, _closeCallback);
            }
        }
    }

    public static UILoginPage GetInstance()
    {
        return _instance;
    }

    void Start()
    {

        mUserNameInputField.onValueChanged.AddListener(onInputNameChange);
        if (mRemembermeToggle.isOn)
        {
            // Empty strings are used when nothing has been stored yet.
            mUserNameInputField.text    = PlayerPrefs.GetString(GameConst.KEY_LOGIN_USER_NAME, string.Empty);
            mPasswordInputField.text    = PlayerPrefs.GetString(GameConst.KEY_LOGIN_PASSWORD, string.Empty);
        }


        
        // LoginManager leaves a reason when play returns to the login screen; it is shown once in
        // an OK box.
        if (LoginManager.GetInstance().mBackLoginReason != string.Empty && LoginManager.GetInstance().mBackLoginReason != null)
        {
            GameObject obj = PageManager.OpenPage(PageManager.GetMessageBoxPagePath(), false);
            if (obj != null)
            {
                UIMessageBoxPage uIMessageBoxPage = obj.GetComponent<UIMessageBoxPage>();
                if (uIMessageBoxPage != null)
                {
                    uIMessageBoxPage.SetMsgBoxParam(MESSAGE_BOX_TYPE.enMessageBoxType_OK, LocManager.GetInstance().GetText(KEY.KEY_NOTICE_TITLE),LoginManager.GetInstance().mBackLoginReason, CloseMessageBox);
                }
                // Cleared after display so a later Start does not show it again; it is cleared
                // only if the page actually opened.
                LoginManager.GetInstance().mBackLoginReason = string.Empty;
            }

            
        }
        
        RegetLanguageDropdown();

        if (m_URLLogo != null)
        {
            // Started only when a logo object is assigned, because GetLogoTexture writes into it
            // unconditionally.
            m_GetLogoCor = StartCoroutine(GetLogoTexture());
        }

        
    }

    void OnDestroy()
    {
        mUserNameInputField = null;
        mPasswordInputField = null;
        mRemembermeToggle = null;
        mRegisterButton = null;
        mLoginButton = null;

        if (m_GetLogoCor != null)
        {
            // Stops the download so the coroutine cannot later touch components of a destroyed
            // page.
            StopCoroutine(m_GetLogoCor);
            m_GetLogoCor = null;
        }
    }

    void Awake()
    {
        // For the live app id on non-Windows players, the register button is hidden and the old
        // logo shown; every other build shows the other logo.
        if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID && Application.platform != RuntimePlatform.WindowsPlayer)
        {
            mRegisterButton.gameObject.SetActive(false);
            if (mLANVEDORLogoImg)
            {
                mLANVEDORLogoImg.SetActive(false);
            }
            if (mOldLogoImg)
            {
                mOldLogoImg.SetActive(true);
            }
        }
        else 
        {
            if (mLANVEDORLogoImg)
            {
                mLANVEDORLogoImg.SetActive(true);
            }
            if (mOldLogoImg)
            {
                mOldLogoImg.SetActive(false);
            }
        }

        _instance = this;
        // Example: with version 23 and a website download the label reads 1.0.23p; otherwise
        // 1.0.23.
        mVersionText.text = "1.0." + LoginManager.version + (LoginManager.isDownLoadFromWebSite ? "p" : string.Empty);

        // These skins never offer registration, regardless of the branch above.
        if (LoginManager.IsSkin11 || LoginManager.IsSkin12 || LoginManager.GetInstance().IsHuanpi())
        {
            mRegisterButton.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        //escape退出游戏
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // A second Escape while the box is open is treated as pressing OK, so the game quits.
            if (mEscapeMessageBox != null)
            {
                onCloseEscapeMessage(GAME_MSGBOX_BTN_TYPE.OK);
            }
            else
            {
                openEscapeMessage();
            }

        }

        if (!mUserNameInputField.isFocused)
        {
            // Lowercasing is deferred while the field has focus so the caret is not disturbed
            // during typing.
            ForceToLower();
        }
    }

    private void onLanguageItemSelected(int index)
    {
        // The index refers to the localization item list, which is added to the dropdown in the
        // same order by RegetLanguageDropdown.
        var mCurLanguage = LocManager.GetInstance().GetLocalizationItemList()[index].mLanguage;
        PlayerPrefs.SetString(GameConst.KEY_LAG, mCurLanguage);
        GlobalEventNotify.GetInstance().Notify((int)GlobalEvent.CUR_LANGUAGE_CHANGE, null);
        // Every localized text in the scene is refreshed so the new language shows immediately.
        UGUILocText[] texts = FindObjectsOfType<UGUILocText>();
        foreach (var _text in texts)
        {
            _text.UpdateText();
        }
        LoginManager.GetInstance().SendLanguageChoice();
    }

    private void openEscapeMessage()
    {
        mEscapeMessageBox = PageManager.OpenPage(PageManager.GetMessageBoxPagePath(), false);
        UIMessageBoxPage uIMessageBoxPage = mEscapeMessageBox.GetComponent<UIMessageBoxPage>();
        if (uIMessageBoxPage != null)
        {
            uIMessageBoxPage.SetMsgBoxParam(MESSAGE_BOX_TYPE.enMessageBoxType_OK_CACNEL, LocManager.GetInstance().GetText(KEY.KEY_NOTICE_TITLE), LocManager.GetInstance().GetText(KEY.KEY_ESCAPE_GAME), onCloseEscapeMessage);
        }
    }

    /// <summary>
    /// Closes the wait-tips page opened by LoginWithAccount, then sends the login with the third
    /// argument true, unlike the button path, which passes false.
    /// </summary>
    IEnumerator delayLogin(float _delay)
    {
        yield return new WaitForSeconds(_delay);

        PageManager.ClosePage(PageManager.WaitTipsPagePath);

        LoginManager.GetInstance().SendLogin(mUserNameInputField.text, mPasswordInputField.text, true);
    }

    /// <summary>
    /// Fills the fields so the coroutine reads these values, and shows the wait-tips page until the
    /// coroutine sends the login.
    /// </summary>
    public void LoginWithAccount(string username, string password)
    {
        mUserNameInputField.text = username;
        mPasswordInputField.text = password;

        PageManager.OpenPage(PageManager.WaitTipsPagePath, false);

        StartCoroutine(  delayLogin(0f) );
    }

    void CloseMessageBox(GAME_MSGBOX_BTN_TYPE _msgBtnType)
    {
        PageManager.ClosePage(PageManager.GetMessageBoxPagePath());
    }

    private void onLoginButtonClick()
    {
        ForceToLower();
        // When offline, the click only shows the network tip and starts a reconnect; the user must
        // click again once connected.
        if (GameSocketManager.GetConnectStatus() != enConnectStatus.enConnectStatus_Connected)
        {
            PageManager.OpenPage(PageManager.NetTipsPagePath, false);
            GameSocketManager.ReconnectSvr();
            return;
        }

        SoundManager.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON); //播放音效
        string texttitle = "NOTICE";
        string textMessage = string.Empty;
        // An empty textMessage means the input passed; any error text longer than one character
        // opens the notice box instead of logging in.
        if (mUserNameInputField == null || mPasswordInputField == null)
            textMessage = "App is Error !!!";
        if (mUserNameInputField.text.Length <= 0 || mPasswordInputField.text.Length <= 0)
            textMessage = LocManager.GetInstance().GetText(KEY.KEY_LOGIN_USENAMENULL);

        if (textMessage != null && textMessage.Length > 1)
        {
            openMessageBox(MESSAGE_BOX_TYPE.enMessageBoxType_OK, texttitle, textMessage, CloseMessageBox);
        }
        else
        {
            // Credentials are stored before the request is sent, so they are kept even if the
            // login fails.
            if (mRemembermeToggle.isOn)
            {
                PlayerPrefs.SetString(GameConst.KEY_LOGIN_USER_NAME, mUserNameInputField.text);
                PlayerPrefs.SetString(GameConst.KEY_LOGIN_PASSWORD, mPasswordInputField.text);
            }
            LoginManager.GetInstance().SendLogin(mUserNameInputField.text, mPasswordInputField.text, false);
        }
    }

    private void onRegisterButtonClick()
    {
        if (GameSocketManager.GetConnectStatus() != enConnectStatus.enConnectStatus_Connected)
        {
            PageManager.OpenPage(PageManager.NetTipsPagePath, false);
            GameSocketManager.ReconnectSvr();
            return;
        }
        SoundManager.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON); //播放音效
        // Without an embedded register page, one is opened through PageManager with no close
        // callback; otherwise the embedded pages are shown, their BoxShow animation restarted from
        // the start, and given DisableRegisterPage as close callback.
        if (!mRegisterPage)
        {
            GameObject obj = PageManager.OpenPage(PageManager.RegisterPagePath, false);
            if (obj != null)
            {
                UIRegisterPage uIRegisterPage = obj.GetComponent<UIRegisterPage>();
                if (uIRegisterPage != null)
                {
                    uIRegisterPage.loadEvent(null);
                }
            }
        }
        else
        {
            mRegisterPage.gameObject.SetActive(true);
            mRegisterPage.GetComponentInChildren<Animator>().Play("BoxShow", 0, 0);
            mRegisterPage.loadEvent(DisableRegisterPage);
            if (mRegisterPageOtherFace)
            {
                mRegisterPageOtherFace.gameObject.SetActive(true);
                mRegisterPageOtherFace.GetComponentInChildren<Animator>().Play("BoxShow", 0, 0);
                mRegisterPageOtherFace.loadEvent(DisableRegisterPage);
            }
        }
    }

    IEnumerator GetLogoTexture()
    {
        string url = "";
        // iOS uses a fixed address; other platforms read the address stored under KEY_LOGO_URL,
        // with an empty string if none, and append a version query.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            url = "https://cdn.example/logo/ios_portrait.png?v=1";
            
        }
        else
        {
            var defaultOrientation = Screen.orientation;
            if ( defaultOrientation == ScreenOrientation.LandscapeLeft || defaultOrientation == ScreenOrientation.LandscapeRight )
            {
                url = PlayerPrefs.GetString(GameConst.KEY_LOGO_URL) + "?v=1";
            }
            else
            {
                url = PlayerPrefs.GetString(GameConst.KEY_LOGO_URL) + "?v=1";
            }
        }

        Debug.LogError("GetLogoTexture:" + "\nurl: " + url + "\n");

        using (WWW www = new WWW(url))
        {
            // Suspends the coroutine until the request finishes, successfully or with an error.
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError("GetLogoTexture fail." + www.error);
            }
            else
            {
                
                Debug.LogError("GetLogoTexture succeed.");

                // Every branch sets the same 338 by 92 size, which the logo rectangle takes below.
                float srcW = 0;
                float srcH = 0;
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    srcW = 338;
                    srcH = 92;
                }
                else
                {
                    var defaultOrientation = Screen.orientation;
                    if ( defaultOrientation == ScreenOrientation.LandscapeLeft || defaultOrientation == ScreenOrientation.LandscapeRight )
                    {
                        srcW = 338;
                        srcH = 92;
                    }
                    else
                    {
                        srcW = 338;
                        srcH = 92;
                    }
                }

                Texture2D texture = www.texture;
                // Point filtering keeps the downloaded pixels sharp when scaled.
                texture.filterMode = FilterMode.Point;
                m_URLLogo.GetComponent<RawImage>().texture = texture;
                // Opaque white lets the texture show with its own colors and makes the logo
                // visible.
                m_URLLogo.GetComponent<RawImage>().color = new Color(1f, 1f, 1f, 1f);

                RectTransform rectTransform = m_URLLogo.GetComponent<RectTransform>();
                // Recentres the logo on its parent before resizing it.
                rectTransform.transform.localPosition = Vector3.zero;
                rectTransform.sizeDelta = new Vector2(srcW, srcH);
                
            }
        }
    }

    /// <summary>
    /// Closes whichever embedded register pages are assigned; passed as the close callback in
    /// onRegisterButtonClick.
    /// </summary>
    public void DisableRegisterPage()
    {
        if (mRegisterPage != null)
            mRegisterPage.CloseRegisterPage();

        if (mRegisterPageOtherFace != null)
            mRegisterPageOtherFace.CloseRegisterPage();
    }

    void OnEnable()
    {
        var originLanguage = UIDropDown.GetLanguage();
        // Shows the raw language value first; RegetLanguageDropdown replaces it with the matching
        // description when one is found.
        mSettingDropdown.mCurText.text = originLanguage;
        if (mRegisterButton != null)
            mRegisterButton.onClick.AddListener(onRegisterButtonClick);
        if (mLoginButton != null)
            mLoginButton.onClick.AddListener(onLoginButtonClick);
    }

    void OnDisable()
    {
        if (mRegisterButton != null)
            mRegisterButton.onClick.RemoveListener(onRegisterButtonClick);
        if (mLoginButton != null)
            mLoginButton.onClick.RemoveListener(onLoginButtonClick);
    }
    void onInputNameChange(string _str)
    {
        // ForceToLower's own assignment raises this event in the same frame; the frame check skips
        // it. Example: "Bob" becomes "bob" in frame 100, the re-raised event in frame 100 is
        // ignored.
        if (Time.frameCount != mValueChangeFrameCount)
            ForceToLower();
    }

    public void RegetLanguageDropdown()
    {
        var originLanguage = UIDropDown.GetLanguage();

        var mList = LocManager.GetInstance().GetLocalizationItemList();
        // Items are appended without clearing, so each call adds the full list again.
        mSettingDropdown.onItemEvent = onLanguageItemSelected;
        for (int i = 0; i < mList.Count; i++)
        {
            mSettingDropdown.AddValue(mList[i].mLanguageDes);
            // The current language's description becomes the label; if none matches, the text set
            // in OnEnable stays.
            if (originLanguage.Equals(mList[i].mLanguage))
            {
                mSettingDropdown.mCurText.text = mList[i].mLanguageDes;
            }
        }
    }

    private void ForceToLower()
    {
        string inputText = mUserNameInputField.text;
        // The text is assigned only when lowercasing changes it, which avoids raising further
        // change events.
        if (inputText.ToLower() != inputText)
        {
            mValueChangeFrameCount = Time.frameCount;
            mUserNameInputField.text = inputText.ToLower();
        }
    }

    //退出界面的回调
    private void onCloseEscapeMessage(GAME_MSGBOX_BTN_TYPE _msgBtnType)
    {
        // OK quits the application; CANCEL only closes the box, and any other button does nothing.
        if (_msgBtnType == GAME_MSGBOX_BTN_TYPE.OK)
        {
            Application.Quit();
        }

        if (_msgBtnType == GAME_MSGBOX_BTN_TYPE.CANCEL)
        {
            PageManager.ClosePage(PageManager.GetMessageBoxPagePath());
        }
    }
}
