/*
 * Sets up the localization, login and lobby singletons, then picks which game list the running
 * package may show, and otherwise acts as shared storage for session flags, config data and the
 * current function. ShowInfoBox turns a localization key or literal text into either a message box
 * or a tip page. Init has to run before IsHaveGame or strListGame are used, because m_strListGame
 * stays null until GetGameList fills it. The remaining properties are plain get/set storage that
 * callers read and write.
 */
using UnityEngine;

public partial class GameManager : LMMonoSingleton<GameManager>
{
    /// <summary>
    /// Chooses which page ShowInfoBox opens: a titled box with an OK button, or a tip page.
    /// </summary>
    public enum ENMESSAGETYPE
    {
        enType_Box = 0,
        enType_Tip
    };
    public bool mFirstLogin = false;
    private GameFunction m_tCurFunction = null;
    private JosnConfigData m_JosnConfigData;
    private AssetBundleJson m_AssetBundleJson;
    private string[] m_strListGame;
    private string[] m_strListOtherGame;
    /// <summary>
    /// Starts at 2 and is changed only through the iPage property.
    /// </summary>
    private int m_iPage = 2;
    private bool m_bIsFreeMoney=true;
    private string m_strEventPopUp = string.Empty;    

    /// <summary>
    /// GetGameList runs last and reads only Application.identifier and the build tables, not the
    /// managers set up before it.
    /// </summary>
    public void Init()
    {
        LMMonoSingleton<LocManager>.GetInstance().Init();
        LMMonoSingleton<LoginManager>.GetInstance().Init();
        LMMonoSingleton<LobbyManager>.GetInstance().Init();
        GetGameList();

    }

    /// <summary>
    /// The title is always the KEY_NOTICE_TITLE text. The body comes from keyValue: "12" becomes
    /// GetText((KEY)12), while "Hello" is shown as written.
    /// </summary>
    public static void ShowInfoBox(string keyValue, ENMESSAGETYPE type, string prefix = "")
    {
        switch (type)
        {
            case ENMESSAGETYPE.enType_Box:
                // If a page of the same kind is already on top, it is closed first, so the new one
                // replaces it instead of stacking. This check only looks at the top page.
                if (PageManager.GetTopPageName().CompareTo(PageManager.GetMessageBoxPagePath()) == 0)
                    PageManager.ClosePage(PageManager.GetMessageBoxPagePath());
                break;
            case ENMESSAGETYPE.enType_Tip:
                if (PageManager.GetTopPageName().CompareTo(PageManager.GetTipsPagePath()) == 0)
                    PageManager.ClosePage(PageManager.GetTipsPagePath());
                break;
            default:
                break;
        }
        string strTitle = LMMonoSingleton<LocManager>.GetInstance().GetText(global::KEY.KEY_NOTICE_TITLE);

        // Key "0" leaves the text empty, so a caller can show only the prefix passed in
        // as prefix.
        string strTxt = string.Empty;
        if (keyValue != "0")
        {
            int iKey = 0;
            // Any string that parses as an int, including a negative one, is cast to KEY, even
            // when KEY has no member with that value.
            if (int.TryParse(keyValue, out iKey))
            {
                strTxt = LMMonoSingleton<LocManager>.GetInstance().GetText((global::KEY)iKey);
            }
            else
            {
                strTxt = keyValue;
            }
        }


        // For example, prefix "Error: " with keyValue "0" shows just "Error: ".
        if (!string.IsNullOrEmpty(prefix))
            strTxt = prefix + strTxt;

        switch (type)
        {
            case ENMESSAGETYPE.enType_Box:
                ShowMessageBox(strTitle, strTxt);
                break;
            case ENMESSAGETYPE.enType_Tip:
                ShowTip(strTxt);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Closes any open message box, whether or not it is on top, then opens a new one. Its OK
    /// button closes it again through OnMessageCallBack.
    /// </summary>
    private static void ShowMessageBox(string strTitle, string strMessage)
    {
        PageManager.ClosePage(PageManager.GetMessageBoxPagePath());
        GameObject gameObject = PageManager.OpenPage(PageManager.GetMessageBoxPagePath(), false);
        if (gameObject != null)
        {
            UIMessageBoxPage uiMsgBox = gameObject.GetComponent<UIMessageBoxPage>();
            if (uiMsgBox != null)
            {
                uiMsgBox.SetMsgBoxParam(MESSAGE_BOX_TYPE.enMessageBoxType_OK, strTitle, strMessage, new GameCallback(OnMessageCallBack));
            }
        }
    }

    private static void OnMessageCallBack(GAME_MSGBOX_BTN_TYPE msgBox)
    {
        PageManager.ClosePage(PageManager.GetMessageBoxPagePath());
    }

    /// <summary>
    /// Receives text that is already resolved, despite the parameter name. Unlike the message box,
    /// it does not close an existing tip page here.
    /// </summary>
    private static void ShowTip(string keyValue)
    {
        GameObject gameObject = PageManager.OpenPage(PageManager.GetTipsPagePath(), false);
        if (gameObject != null)
        {
            UITipsPage uiTip = gameObject.GetComponent<UITipsPage>();
            if (uiTip != null)
            {
                uiTip.ShowUITips(keyValue, 1f);
            }
        }
    }

    /// <summary>
    /// Resolves text the same way as ShowInfoBox but displays nothing. Null, empty and "0" all
    /// return an empty string.
    /// </summary>
    public static string GetMailKey(string keyValue)
    {
        if (string.IsNullOrEmpty(keyValue))
           return string.Empty;
        string strTxt = string.Empty;
        if (keyValue != "0")
        {
            int iKey = 0;
            if (int.TryParse(keyValue, out iKey))
            {
                strTxt = LMMonoSingleton<LocManager>.GetInstance().GetText((global::KEY)iKey);
            }
            else
            {
                strTxt = keyValue;
            }
        }
        return strTxt;
    }

    private void GetGameList()
    {
        string packageName = Application.identifier; //获取到包体的名称
        // The tables are searched in a fixed order and the first match wins. An index found in LiveAppIds
        // or OtherAppIds is still used to pick from GameLists, so those arrays must keep their order in step
        // with it.
        for (int i = 0; i < NormalBuildGames.AppIds.Length; i++)
        {
            if (NormalBuildGames.AppIds[i].CompareTo(packageName) == 0)
            {
                InitGameSetting(i, NormalBuildGames.GameLists);
                return;
            }
        }
        for (int i = 0; i < NormalBuildGames.LiveAppIds.Length; i++)
        {
            if (NormalBuildGames.LiveAppIds[i].CompareTo(packageName) == 0)
            {
                InitGameSetting(i, NormalBuildGames.GameLists);
                return;
            }
        }

        for (int i = 0; i < SkinBuildGames.AppIds.Length; i++)
        {
            if (SkinBuildGames.AppIds[i].CompareTo(packageName) == 0)
            {
                InitGameSetting(i, SkinBuildGames.GameLists);
                return;
            }
        }
        for (int i = 0; i < SkinBuildGames.OtherAppIds.Length; i++)
        {
            if (SkinBuildGames.OtherAppIds[i].CompareTo(packageName) == 0)
            {
                InitGameSetting(i, SkinBuildGames.GameLists);
                return;
            }
        }

        // An unknown package falls back to the first game list of SkinBuildGames.GameLists, so m_strListGame is
        // never left null after Init.
        InitGameSetting(0, SkinBuildGames.GameLists);
    }

    /// <summary>
    /// Needs Init to have run, since it reads m_strListGame directly. It uses culture-aware
    /// CompareTo and logs its result on every call.
    /// </summary>
    internal bool IsHaveGame(string newGamePath) {

        bool isHave = false;
        for (int i = 0; i < m_strListGame.Length; i++)
        {
            if (m_strListGame[i].CompareTo(newGamePath) == 0)
            {
                isHave = true;
                break;
            }
        }
        Debug.Log("----------------have game --------" + isHave);

        return isHave;
    }

    /// <summary>
    /// Uses Equals, an ordinal match, rather than the CompareTo used in IsHaveGame, and returns
    /// false when the list is null.
    /// </summary>
    internal bool IsHaveOtherGame(string gamePath)
    {
        string[] strList = strListOtherGame;
        bool isHave = false;
        if (strList != null)
        {
            for (int i = 0; i < strList.Length; i++)
            {
                if (strList[i].Equals(gamePath))
                {
                    isHave = true;
                    break;
                }
            }
        }
        return isHave;
    }

    /// <summary>
    /// Stores a reference to the inner array, not a copy. An index outside value throws
    /// IndexOutOfRangeException.
    /// </summary>
    private void InitGameSetting(int index,string[][] value)
    {
        m_strListGame = value[index];
    }

    /// <summary>
    /// Returns the stored array itself, so any change a caller makes to it also changes what
    /// IsHaveGame checks.
    /// </summary>
    internal string[] strListGame {
        get { return m_strListGame; }
    }

    /// <summary>
    /// Wraps the public field mFirstLogin, so writing either one changes the same value.
    /// </summary>
    public bool FirstLogin
    {
        get { return mFirstLogin; }
        set { mFirstLogin = value; }
    }

    public GameFunction curFunction
    {
        get { return m_tCurFunction; }
        set { m_tCurFunction = value; }
    }

    public int iPage
    {
        get { return m_iPage; }
        set { m_iPage = value; }
    }

    public bool bIsFreeMoney
    {
        get { return m_bIsFreeMoney; }
        set { m_bIsFreeMoney = value; }
    }

    public JosnConfigData josnConfigData
    {
        get { return m_JosnConfigData; }
        set { m_JosnConfigData = value; }
    }

    public AssetBundleJson DataJson
    {
        get { return m_AssetBundleJson; }
        set { m_AssetBundleJson = value; }
    }

    public string eventPopUp
    {
        get { return m_strEventPopUp; }
        set { m_strEventPopUp = value; }
    }

}
