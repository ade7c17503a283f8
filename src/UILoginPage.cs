using System.Collections;
using ClientCommon;
using Framework.BinaryReader;
using Google.Protobuf;
using LevelsInfo;
using FenbeNex;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ElsanorLog;
using DG.Tweening;
using DG.Tweening.Core;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using DG.Tweening.Plugins.Core.PathCore;
using SkilluDungeons;

public class UILoginPage : MonoBehaviour
{
    [SerializeField] private InputField mUserNameInputField;
    [SerializeField] private InputField mPasswordInputField;
    [SerializeField] private Toggle mRemembermeToggle;
    [SerializeField] private Button mRegisterButton;
    [SerializeField] private Button mLoginButton;

    [SerializeField] private UIDropDown mSettingDropdown;
    [SerializeField] private Text mVersionText;

    [SerializeField] private GameObject mLANVEDORLogoImg;
    [SerializeField] private GameObject mOldLogoImg;

    [SerializeField] private GameObject m_URLLogo;

    [SerializeField] private UIRegisterPage mRegisterPage;
    [SerializeField] private UIRegisterPage mRegisterPageOtherFace;

    private Coroutine m_GetLogoCor;
    private int mValueChangeFrameCount = -1;

    private GameObject mEscapeMessageBox = null;

    private static UILoginPage _install;

    //打开MessageBox
    private void openMessageBox(MESSAGE_BOX_TYPE _messageBoxType, string _title, string _messageText, GameCallback _closeCallback = null)
    {
        GameObject obj = UI3DManager.showPopupGameObject(UI3DManager.GetMessageBoxPath(), false);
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
        return _install;
    }

    void Start()
    {

        mUserNameInputField.onValueChanged.AddListener(onInputNameChange);
        if (mRemembermeToggle.isOn)
        {
            mUserNameInputField.text    = PlayerPrefs.GetString(LOGIN_PREF_KEY.USER_NAME, string.Empty);
            mPasswordInputField.text    = PlayerPrefs.GetString(LOGIN_PREF_KEY.USER_PASSWORD, string.Empty);
        }


        
        if (LoginManager.GetInstance().mBackLoginReason != string.Empty && LoginManager.GetInstance().mBackLoginReason != null)
        {
            GameObject obj = UI3DManager.showPopupGameObject(UI3DManager.GetMessageBoxPath(), false);
            if (obj != null)
            {
                UIMessageBoxPage uIMessageBoxPage = obj.GetComponent<UIMessageBoxPage>();
                if (uIMessageBoxPage != null)
                {
                    uIMessageBoxPage.SetMsgBoxParam(MESSAGE_BOX_TYPE.enMessageBoxType_OK, LocManager.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE),LoginManager.GetInstance().mBackLoginReason, kick);
                }
                LoginManager.GetInstance().mBackLoginReason = string.Empty;
            }

            
        }
        
        RegetLanguageDropdown();

        if (m_URLLogo != null)
        {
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
            StopCoroutine(m_GetLogoCor);
            m_GetLogoCor = null;
        }
    }

    void Awake()
    {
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

        _install = this;
        mVersionText.text = "1.0." + LoginManager.version + (LoginManager.isDownLoadFromWebSite ? "p" : string.Empty);

        if (LoginManager.IsSkin11 || LoginManager.IsSkin12 || LoginManager.GetInstance().EnableLocalLogin())
        {
            mRegisterButton.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        //escape退出游戏
        if (Input.GetKeyDown(KeyCode.Escape))
        {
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
            ForceToLower();
        }
    }

    private void onLanguageItemSelected(int index)
    {
        var mCurLanguage = LocManager.GetInstance().GetLocalizationItemList()[index].mLanguage;
        PlayerPrefs.SetString(LOGIN_PREF_KEY.LANGUAGE, mCurLanguage);
        GlobalEventNotify.GetInstance().PushEvent(GlobalNotifyType.CUR_LANGUAGE_CHANGE, null);
        UGUILocText[] texts = FindObjectsOfType<UGUILocText>();
        foreach (var _text in texts)
        {
            _text.SetText();
        }
        LoginManager.GetInstance().RegetVersionDetail();
    }

    private void openEscapeMessage()
    {
        mEscapeMessageBox = UI3DManager.showPopupGameObject(UI3DManager.GetMessageBoxPath(), false);
        UIMessageBoxPage uIMessageBoxPage = mEscapeMessageBox.GetComponent<UIMessageBoxPage>();
        if (uIMessageBoxPage != null)
        {
            uIMessageBoxPage.SetMsgBoxParam(MESSAGE_BOX_TYPE.enMessageBoxType_OK_CACNEL, LocManager.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE), LocManager.GetInstance().GetString(LocKey.KEY_ESCAPE_GAME), onCloseEscapeMessage);
        }
    }

    IEnumerator delayLogin(float _delay)
    {
        yield return new WaitForSeconds(_delay);

        UI3DManager.hideGameObjectToPool(UI3DManager.GameObject_WaitAnimation);

        LoginManager.GetInstance().ReqLogin(mUserNameInputField.text, mPasswordInputField.text, true);
    }

    public void OnLoginError(string username, string password)
    {
        mUserNameInputField.text = username;
        mPasswordInputField.text = password;

        UI3DManager.showPopupGameObject(UI3DManager.GameObject_WaitAnimation, false);

        StartCoroutine(  delayLogin(0f) );
    }

    void kick(GAME_MSGBOX_BTN_TYPE _msgBtnType)
    {
        UI3DManager.hideGameObjectToPool(UI3DManager.GetMessageBoxPath());
    }

    private void onLoginButtonClick()
    {
        ForceToLower();
        if (NetWork.GetConnnectStatus() != ConnectStatus.enConnectStatus_Connected)
        {
            UI3DManager.showPopupGameObject(UI3DManager.GameObject_ConnectTip, false);
            NetWork.OpenSocket();
            return;
        }

        SoundManager.GetInstance().PlayAudioEffect(AudiosGroup.SE_OTHERS_8); //播放音效
        string texttitle = "NOTICE";
        string textMessage = string.Empty;
        if (mUserNameInputField == null || mPasswordInputField == null)
            textMessage = "App is Error !!!";
        if (mUserNameInputField.text.Length <= 0 || mPasswordInputField.text.Length <= 0)
            textMessage = LocManager.GetInstance().GetString(LocKey.KEY_LOGIN_USENAMENULL);

        if (textMessage != null && textMessage.Length > 1)
        {
            openMessageBox(MESSAGE_BOX_TYPE.enMessageBoxType_OK, texttitle, textMessage, kick);
        }
        else
        {
            if (mRemembermeToggle.isOn)
            {
                PlayerPrefs.SetString(LOGIN_PREF_KEY.USER_NAME, mUserNameInputField.text);
                PlayerPrefs.SetString(LOGIN_PREF_KEY.USER_PASSWORD, mPasswordInputField.text);
            }
            LoginManager.GetInstance().ReqLogin(mUserNameInputField.text, mPasswordInputField.text, false);
        }
    }

    private void onRegisterButtonClick()
    {
        if (NetWork.GetConnnectStatus() != ConnectStatus.enConnectStatus_Connected)
        {
            UI3DManager.showPopupGameObject(UI3DManager.GameObject_ConnectTip, false);
            NetWork.OpenSocket();
            return;
        }
        SoundManager.GetInstance().PlayAudioEffect(AudiosGroup.SE_OTHERS_8); //播放音效
        if (!mRegisterPage)
        {
            GameObject obj = UI3DManager.showPopupGameObject(UI3DManager.GameObject_Register, false);
            if (obj != null)
            {
                UIRegisterPage uIRegisterPage = obj.GetComponent<UIRegisterPage>();
                if (uIRegisterPage != null)
                {
                    uIRegisterPage.Init(null);
                }
            }
        }
        else
        {
            mRegisterPage.gameObject.SetActive(true);
            mRegisterPage.GetComponentInChildren<Animator>().Play("BoxShow", 0, 0);
            mRegisterPage.Init(DisableRegisterPage);
            if (mRegisterPageOtherFace)
            {
                mRegisterPageOtherFace.gameObject.SetActive(true);
                mRegisterPageOtherFace.GetComponentInChildren<Animator>().Play("BoxShow", 0, 0);
                mRegisterPageOtherFace.Init(DisableRegisterPage);
            }
        }
    }

    IEnumerator GetLogoTexture()
    {
        string url = "";
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            url = "https://cdn.example/logo/ios_portrait.png?v=1";
            
        }
        else
        {
            var defaultOrientation = LoginManager.GetInstance().GetDefaultOrientation();
            if ( defaultOrientation == ScreenOrientation.LandscapeLeft || defaultOrientation == ScreenOrientation.LandscapeRight )
            {
                url = LoginManager.GetInstance().GetSplashURL_Cancel() + "?v=1";
            }
            else
            {
                url = LoginManager.GetInstance().GetSplashURL_Cancel() + "?v=1";
            }
        }

        Log.LogError("GetLogoTexture:" + "\nurl: " + url + "\n");

        using (WWW www = new WWW(url))
        {
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                Log.LogError("GetLogoTexture fail." + www.error);
            }
            else
            {
                
                Log.LogError("GetLogoTexture succeed.");

                float srcW = 0;
                float srcH = 0;
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    srcW = 338;
                    srcH = 92;
                }
                else
                {
                    var defaultOrientation = LoginManager.GetInstance().GetDefaultOrientation();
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
                texture.filterMode = FilterMode.Point;
                m_URLLogo.GetComponent<RawImage>().texture = texture;
                m_URLLogo.GetComponent<RawImage>().color = new Color(1f, 1f, 1f, 1f);

                RectTransform rectTransform = m_URLLogo.GetComponent<RectTransform>();
                rectTransform.transform.localPosition = Vector3.zero;
                rectTransform.sizeDelta = new Vector2(srcW, srcH);
                
            }
        }
    }

    public void DisableRegisterPage()
    {
        if (mRegisterPage != null)
            mRegisterPage.DestroyGameObject();

        if (mRegisterPageOtherFace != null)
            mRegisterPageOtherFace.DestroyGameObject();
    }

    void OnEnable()
    {
        var originLanguage = UIDropDown.getCurrentLanguage();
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
        if (Time.frameCount != mValueChangeFrameCount)
            ForceToLower();
    }

    public void RegetLanguageDropdown()
    {
        var originLanguage = UIDropDown.getCurrentLanguage();

        var mList = LocManager.GetInstance().GetLocalizationItemList();
        mSettingDropdown.onItemEvent = onLanguageItemSelected;
        for (int i = 0; i < mList.Count; i++)
        {
            mSettingDropdown.RegisterDropItem(mList[i].mLanguageDes);
            if (originLanguage.Equals(mList[i].mLanguage))
            {
                mSettingDropdown.mCurText.text = mList[i].mLanguageDes;
            }
        }
    }

    private void ForceToLower()
    {
        string inputText = mUserNameInputField.text;
        if (inputText.ToLower() != inputText)
        {
            mValueChangeFrameCount = Time.frameCount;
            mUserNameInputField.text = inputText.ToLower();
        }
    }

    //退出界面的回调
    private void onCloseEscapeMessage(GAME_MSGBOX_BTN_TYPE _msgBtnType)
    {
        if (_msgBtnType == GAME_MSGBOX_BTN_TYPE.OK)
        {
            Application.Quit();
        }

        if (_msgBtnType == GAME_MSGBOX_BTN_TYPE.CANCEL)
        {
            UI3DManager.hideGameObjectToPool(UI3DManager.GetMessageBoxPath());
        }
    }
}
