/*
 * Runs the client's login lobby flow. It builds login, register, room-query, ad and language
 * requests as JSON and sends them over GameSocketManager. The matching server replies arrive in
 * handlers that RegisterHandlers binds in Init and UnregisterHandlers removes in OnDestroy. A
 * successful login reply fills the account info and the feature flags that the getters expose, and
 * the game list reply then chooses between entering a game, the home state or an announcement
 * page. Separately, the app's bundle identifier is matched once against fixed id tables to pick a
 * SkinType, which is cached statically and from which Init derives the static layout flags.
 */
using ClientProto;
using UnityEngine;

public sealed partial class LoginManager : LMMonoSingleton<LoginManager>
{
    internal bool useStorePage3;
    /// <summary>
    /// Held from SendRegister until OnRegister succeeds, which saves both to PlayerPrefs and logs
    /// in with them; Init clears them to null.
    /// </summary>
    private string registerAccount;
    private string registerPassword;
    private AudioClip firstClip;
    private AudioClip secondClip;
    /// <summary>
    /// Null until a successful login reply; LoginSucceed and CheckMeIsGuest test exactly this, and
    /// SetAllCoin writes into it.
    /// </summary>
    public AccountBaseInfo mAccountBaseInfo;
    public SC_CMD_GAMELIST_body mGameListBody;
    public SC_CMD_SERVERLIST_body mServerListBody;
    /// <summary>
    /// Starts true, so the cashier counts as shown until a login reply says otherwise; OnGameList
    /// reads it to choose the next screen.
    /// </summary>
    private bool showCashier = true;
    private bool showChat;
    private bool showChatGame5;
    private bool extraOption;
    private string gameDownloadUrlBase;
    private int[] gameIds;
    private int[] newIconGameIds;
    private int centerGameId;
    private bool isChips;
    private bool isExtendedSkin;
    public string mBackLoginReason = string.Empty;
    /// <summary>
    /// Realtime of the latest Update frame; it stays -1 until the first frame, which keeps the
    /// OnApplicationFocus check off.
    /// </summary>
    public float focusTime = -1f;
    private string updateUrl = string.Empty;
    /// <summary>
    /// Delegate over MatchesIdentifier, created on the first skin detection and reused by
    /// Array.FindIndex.
    /// </summary>
    private static System.Predicate<string> identifierMatcher;
    public static bool IsSkin5 = false;
    public static bool IsSkin6  = false;
    public static bool IsVerticalMode = false; //直式
    public static bool IsSkin12 = false;
    public static bool IsSkin11 = false;
    public static bool IsBankRequireRule = true;
    public static bool IsOpenDomino = false;
    public static bool IsOpen7Poker = false;
    public static bool isGetAdUrl = false;
    public static bool isDuoMiNo = false;
    /// <summary>
    /// Client version sent in both the login and the register requests.
    /// </summary>
    public static int version = 218;
    public static bool isDownLoadFromWebSite = true;
    /// <summary>
    /// The first entry is the fallback app id: it is sent instead of the real identifier on the
    /// Windows player and chosen when no table matches.
    /// </summary>
    public static string[] NORMAL_APP_ID = new string[1]
    {
      "com.psnwer.nsp"
    };
    public static string NORMAL_APP_LIVE_ID = "com.CalriTia.THGameLive";
    /// <summary>
    /// Each entry is a comma-separated list of identifiers for one skin; entry position i maps to
    /// SkinType i + 1, and the entry's first id becomes skinAppId.
    /// </summary>
    private static string[] skinAppIds = new string[25]
    {
      "com.spi.soer,com.qlxq.lxgk,com.fixbig.fix,com.fixbig.fix2",
      "com.cjscm.bcwo,com.hunsan.pr,com.erskin.er,com.erskin.er2",
      "com.acpae.oer,com.haixing.bucuo,com.haixing.bucuo2",
      "com.mamin.sgcba,com.puset.bli,com.shangpin.hong,com.shangpin.hong2",
      "com.tangkas.eig,com.tangkas.eig2",
      "com.kuafen.ideb,com.fengkuang.bbb,com.fengkuang.bbb2",
      "com.sqq.be4,com.verydd.nnn,com.verydd.nnn2",
      "com.eighter.eiger,com.eighter.eiger2",
      "com.giu.lakg,com.ggg.hong,com.ggg.hong2",
      "com.chidouzi.chi,com.chidouzi.chi2",
      "com.huifeng.sss",
      "com.sonyoutu.bbd2222",
      "com.pabu.dsfz,com.sgp.swd,com.sgp.swd2",
      "com.willfine.fun,com.willfine.fun2",
      "com.roul.ette,com.roul.tte",
      "com.sixten.spl,com.sixten.spl2",
      "com.sonyoutu.bbd",
      "com.svtm.fegw,com.svtm.fegw2",
      "com.edwcs.fced,com.edwcs.fced2",
      "net.hawkeagle.game,com.ndcb.fgcw,com.ndcb.fgcw2",
      "com.ttneg.fxg,com.ttneg.fxg2",
      "net.games.mkv,com.dssg.cceg,com.dssg.cceg2",
      "com.wtgtc.hgtc,com.wttc.hghs,com.wttc.hghs2",
      "com.ecwt.begc,com.ecwt.begc2",
      "com.wtca.gctw,com.wtca.gctw2"
    };
    /// <summary>
    /// Written only inside DetectSkin, so it holds a value only after GetSkin has run.
    /// </summary>
    private static string skinAppId = string.Empty;
    /// <summary>
    /// None (int.MinValue) marks "not yet detected"; DetectSkin never returns None, so detection
    /// runs at most once per process.
    /// </summary>
    private static SkinType currentSkin = SkinType.None;

    /// <summary>
    /// Lazy, cached skin lookup that every IsHuanpi check goes through.
    /// </summary>
    private static SkinType GetSkin()
    {
      if (currentSkin == SkinType.None)
      {
        currentSkin = DetectSkin();
      }
      return currentSkin;
    }

    public SC_CMD_SERVERLIST_body GetServerListBody()
    {
      return mServerListBody;
    }

    internal string GetUpdateUrl()
    {
      return updateUrl;
    }

    internal void SetGameDownloadUrlBase(string url)
    {
      gameDownloadUrlBase = url;
    }

    /// <summary>
    /// Reply to SendLogin. The download URL base is stored before the result check, so it changes
    /// even on a failed login. On success the account info and feature flags are copied, the logo
    /// URL and coin mode are saved to PlayerPrefs, and SC_LOGINSUCC is broadcast; on failure the
    /// wait page closes and an error is shown.
    /// </summary>
    private void OnLogin(JsonTextMessage message)
    {
      if (message != null)
      {
        SC_CMD_LOGIN response = JsonUtility.FromJson<SC_CMD_LOGIN>(message.Json);
        SetGameDownloadUrlBase(response.body.gameDownloadUrlBase);
        if (response.body.result)
        {
          mAccountBaseInfo = response.body.data;
          showCashier = response.body.isShowCashier;
          showChat = response.body.isShowChat;
          showChatGame5 = response.body.isShowChat_game5;
          SetGameIds(response.body.gameId);
          SetIsChips(response.body.isChips);
          SetNewIconGameIds(response.body.newIconGameId);
          SetCenterGameId(response.body.centerGameId);
          PlayerPrefs.SetString(GameConst.KEY_LOGO_URL, response.body.logoUrl);
          // Must follow SetIsChips above, because IsChips reads the value just stored.
          PlayerPrefs.SetInt(GameConst.KEY_COIN_MODE, IsChips() ? GameConst.COIN_MODE_CHIPS : GameConst.COIN_MODE_COINS);
          GlobalEventNotify.GetInstance().Notify((int)GlobalEvent.SC_LOGINSUCC, null);
        }
        else
        {
          PageManager.ClosePage(PageManager.WaitTipsPagePath);
          // The box is opened first so the "329" case can fill it; other errors close it again and
          // go through GameManager.ShowInfoBox instead.
          GameObject boxObject = PageManager.OpenPage(PageManager.GetMessageBoxPagePath(), false);
          if (boxObject != null)
          {
            UIMessageBoxPage box = boxObject.GetComponent<UIMessageBoxPage>();
            if (box != null)
            {
              // Error code "329" is the only case that keeps the reply's update URL and offers it
              // through OnUpdateConfirmed under the version-is-old text.
              if (response.body.errmsg == "329")
              {
                Debug.LogError("loginRes.body.updateUrl:" + response.body.updateUrl);
                updateUrl = response.body.updateUrl;
                box.SetMsgBoxParam(MESSAGE_BOX_TYPE.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_VERSION_IS_OLD), new GameCallback(OnUpdateConfirmed));
              }
              else
              {
                PageManager.ClosePage(PageManager.GetMessageBoxPagePath());
                GameManager.ShowInfoBox(response.body.errmsg, GameManager.ENMESSAGETYPE.enType_Box, string.Empty);
              }
            }
          }
          Debug.LogError("Login Account Failed !!! Error Msg : " + response.body.errmsg);
        }
      }
    }

    public AccountBaseInfo GetAccountBaseInfo()
    {
      return mAccountBaseInfo;
    }

    /// <summary>
    /// Predicate for FindIndex: true when any comma-separated part of one table entry equals the
    /// running app's identifier (CompareTo returns 0). Example: entry "a,b" with identifier "b"
    /// splits into ["a","b"] and matches at the second part.
    /// </summary>
    private static bool MatchesIdentifier(string ids)
    {
      string[] parts = ids.Split(',');
      if (parts == null)
      {
        return false;
      }
      for (int i = 0; i < parts.Length; i++)
      {
        if (parts[i].CompareTo(UnityEngine.Application.identifier) == 0)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Calling GetSkin first forces detection, so skinAppId is filled before it is read.
    /// </summary>
    public string GetSkinAppId()
    {
      if (GetSkin() != SkinType.None)
      {
        return skinAppId;
      }
      return string.Empty;
    }

    /// <summary>
    /// Checks the normal ids, then the live id, then the skin table, and the first match wins; with
    /// no match it falls back to Normal with the first normal id. Example: an identifier found in
    /// the fourth skin entry gives index 3, hence SkinType 4 (Huanpi_4), and skinAppId becomes that
    /// entry's first id.
    /// </summary>
    private static SkinType DetectSkin()
    {
      SkinType skin = SkinType.None;
      string identifier = UnityEngine.Application.identifier;
      for (int i = 0; i < NORMAL_APP_ID.Length; i++)
      {
        if (identifier.CompareTo(NORMAL_APP_ID[i]) == 0)
        {
          skin = SkinType.Normal;
          skinAppId = NORMAL_APP_ID[i];
          break;
        }
      }
      if (skin == SkinType.None && identifier.CompareTo(NORMAL_APP_LIVE_ID) == 0)
      {
        skin = SkinType.Normal_Live;
        skinAppId = NORMAL_APP_LIVE_ID;
      }
      if (skin == SkinType.None && skinAppIds != null)
      {
        string[] ids = skinAppIds;
        if (identifierMatcher == null)
        {
          identifierMatcher = new System.Predicate<string>(MatchesIdentifier);
        }
        // FindIndex returns -1 when no entry matches, and the range check below treats that as no
        // match.
        int index = System.Array.FindIndex<string>(ids, identifierMatcher);
        if (0 <= index && index < skinAppIds.Length)
        {
          // The shift by one is needed because value 0 is Normal; index 16 maps to 17
          // (Huanpi_11_COPY) and index 24 maps to 25 (Huanpi_24).
          skin = (SkinType)(1 + index);
          skinAppId = skinAppIds[index].Split(',')[0];
        }
      }
      if (skin == SkinType.None)
      {
        skin = SkinType.Normal;
        skinAppId = NORMAL_APP_ID[0];
      }
      Debug.Log("------get huanpi name is :::::  " + (int)skin + " " + skin.ToString());
      return skin;
    }

    /// <summary>
    /// Requires a prior successful login, since it writes into mAccountBaseInfo.
    /// </summary>
    public void SetAllCoin(long coin)
    {
      Debug.LogError("SetAllCoin:" + coin);
      mAccountBaseInfo.coin = coin;
    }

    /// <summary>
    /// Clears any pending room entry, shows the wait page and sends the login request, whose reply
    /// arrives in OnLogin. OnLogin closes the wait page on failure, and OnGameList also closes it.
    /// loginTwice is passed through as isLoginTwice.
    /// </summary>
    public void SendLogin(string account, string password, bool loginTwice = false)
    {
      Debug.LogError("APPiD:" + UnityEngine.Application.identifier);
      LMMonoSingleton<LobbyManager>.GetInstance().SetRoomEnter(null);
      PageManager.OpenPage(PageManager.WaitTipsPagePath, false);
      CS_CMD_LOGIN request = new CS_CMD_LOGIN();
      request.cmd = 1;
      request.body = new CS_CMD_LOGIN_body();
      request.body.account = account;
      request.body.password = password;
      request.body.version = version;
      request.body.isLoginTwice = loginTwice;
      request.body.deviceToken = Boot.getInstance().DeviceToken;
      // The Windows player reports the first normal id instead of its own identifier, as
      // SendRegister and RequestUrlAd also do.
      request.body.appId = UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer ? NORMAL_APP_ID[0] : UnityEngine.Application.identifier;
      request.body.website = isDownLoadFromWebSite;
      request.body.media = "android";
      request.body.language = UIDropDown.GetLanguage();
      Debug.LogError("loginReq.body.deviceToken:" + request.body.deviceToken);
      string json = JsonUtility.ToJson(request);
      GameSocketManager.Send(json, false);
    }

    internal int[] GetNewIconGameIds()
    {
      return newIconGameIds;
    }

    private void SetExtendedSkin(bool value)
    {
      isExtendedSkin = value;
    }

    private static bool IsHuanpi12()
    {
      return GetSkin() == SkinType.Huanpi_12;
    }

    public SC_CMD_GAMELIST_body GetGameListBody()
    {
      return mGameListBody;
    }

    private void OnDestroy()
    {
      UnregisterHandlers();
    }

    private static bool IsHuanpi11Copy()
    {
      return GetSkin() == SkinType.Huanpi_11_COPY;
    }

    private static bool IsHuanpi15()
    {
      return GetSkin() == SkinType.Huanpi_15;
    }

    private static bool IsHuanpi6()
    {
      return GetSkin() == SkinType.Huanpi_6;
    }

    internal int GetCenterGameId()
    {
      return centerGameId;
    }

    /// <summary>
    /// Shows the network tips page, which OnGetUrlAd closes when the reply comes.
    /// </summary>
    public void RequestUrlAd()
    {
      LMMonoSingleton<LobbyManager>.GetInstance().SetRoomEnter(null);
      PageManager.OpenPage(PageManager.NetTipsPagePath, false);
      CS_GET_URL_AD cs_GET_URL_AD = new CS_GET_URL_AD();
      cs_GET_URL_AD.appId = UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer ? NORMAL_APP_ID[0] : UnityEngine.Application.identifier;
      cs_GET_URL_AD.cmd = 83;
      string json = JsonUtility.ToJson(cs_GET_URL_AD);
      GameSocketManager.Send(json, false);
    }

    public void SetClips(AudioClip first, AudioClip second)
    {
      SetFirstClip(first);
      SetSecondClip(second);
    }

    /// <summary>
    /// focusTime is refreshed by every Update, so on regaining focus the gap to
    /// realtimeSinceStartup measures how long frames did not run. A gap over 200 seconds, outside
    /// the login state, opens the network tips page. Example: the last frame at 100 s and focus
    /// back at 350 s gives 250 &gt; 200.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
      Debug.LogError("applicationFocus:" + hasFocus + ":" + focusTime + ":" + Time.realtimeSinceStartup);
      if (hasFocus && focusTime > 0f && Time.realtimeSinceStartup - focusTime > 200f && ClientStateMachine.GetLastState() != "CStateLogin")
      {
        PageManager.OpenPage(PageManager.NetTipsPagePath, false);
      }
    }

    /// <summary>
    /// Each handler bound here is removed by UnregisterHandlers under the same command id, so the
    /// two lists must stay in step.
    /// </summary>
    private void RegisterHandlers()
    {
      GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_REGISTER, new GameSocketManager.JsonTextStringMsg(OnRegister));
      GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_LOGIN, new GameSocketManager.JsonTextStringMsg(OnLogin));
      GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_GAMELIST, new GameSocketManager.JsonTextStringMsg(OnGameList));
      GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_SERVERLIST, new GameSocketManager.JsonTextStringMsg(OnServerList));
      GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_QUERY_CURRENTFIXROOM, new GameSocketManager.JsonTextStringMsg(OnQueryCurrentFixRoom));
      GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_ASSET_CHG, new GameSocketManager.JsonTextStringMsg(OnAssetChanged));
      GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_GET_URL_AD, new GameSocketManager.JsonTextStringMsg(OnGetUrlAd));
    }

    /// <summary>
    /// Clears earlier login results, binds the reply handlers, and sets the static skin flags from
    /// the cached skin.
    /// </summary>
    public void Init()
    {
      registerAccount = null;
      registerPassword = null;
      mAccountBaseInfo = null;
      mGameListBody = null;
      mServerListBody = null;
      RegisterHandlers();
      IsSkin5 = IsHuanpi5();
      IsSkin6 = IsHuanpi6();
      if (IsHuanpi5() || IsHuanpi6() || IsHuanpi12() || IsHuanpi15() || IsHuanpi16())
      {
        IsVerticalMode = true;
      }
      else
      {
        IsVerticalMode = false;
      }

      //設定固定 直式
      IsVerticalMode = true;


      if (IsHuanpi12())
      {
        IsSkin12 = true;
      }
      else
      {
        IsSkin12 = false;
      }
      if (IsHuanpi11())
      {
        IsSkin11 = true;
      }
      else
      {
        IsSkin11 = false;
      }

      IsBankRequireRule = true;
      // SkinType values 18 to 25 (Huanpi_17 to Huanpi_24, table indices 17 to 24) count as
      // extended skins.
      if (18 <= (int)(GetSkin()) && (int)(GetSkin()) <= 25)
      {
        SetExtendedSkin(true);
      }
      else
      {
        SetExtendedSkin(false);
      }

    }

    public int[] GetGameIds()
    {
      return gameIds;
    }

    /// <summary>
    /// True for every skin found in the table, values 1 to 25; Normal (0) and Normal_Live (-1) are
    /// excluded.
    /// </summary>
    public bool IsHuanpi()
    {
        if (1 <= (int)(GetSkin()) && (int)(GetSkin()) < 26)
        {
            return true;
        }

        return false;
    }

    internal bool HasExtraOption()
    {
      return extraOption;
    }

    private void SetGameIds(int[] ids)
    {
      gameIds = ids;
    }

    /// <summary>
    /// Stores the new coin total and then broadcasts UpdataAccountCoin, so listeners read the
    /// updated value.
    /// </summary>
    private void OnAssetChanged(JsonTextMessage message)
    {
      SetAllCoin(message.Parse<SC_CMD_ASSET_CHG>().body.coin);
      GlobalEventNotify.GetInstance().Notify((int)GlobalEvent.UpdataAccountCoin, null);
    }

    public bool IsShowCashierWithSkinCheck()
    {
      if (showCashier && IsSkin11Copy())
      {
        return true;
      }
      return showCashier;
    }

    private static bool IsHuanpi16()
    {
      return GetSkin() == SkinType.Huanpi_16;
    }

    public bool IsShowChatGame5()
    {
      return showChatGame5;
    }

    public AudioClip GetSecondClip()
    {
      return secondClip;
    }

    public void SendLanguageChoice()
    {
      CS_LANGUAGE_CHOOSE cS_LANGUAGE_CHOOSE = new CS_LANGUAGE_CHOOSE();
      cS_LANGUAGE_CHOOSE.cmd = 102;
      cS_LANGUAGE_CHOOSE.language = UIDropDown.GetLanguage();
      string json = JsonUtility.ToJson(cS_LANGUAGE_CHOOSE);
      GameSocketManager.Send(json, false);
    }

    /// <summary>
    /// Stamps each frame's time for the OnApplicationFocus gap check.
    /// </summary>
    private void Update()
    {
      focusTime = Time.realtimeSinceStartup;
    }

    internal string GetGameDownloadUrlBase()
    {
      return gameDownloadUrlBase;
    }

    /// <summary>
    /// Keeps the account and password so that OnRegister can log in with them once the server
    /// accepts the registration.
    /// </summary>
    public void SendRegister(string account, string password, string email, string phone)
    {
      PageManager.OpenPage(PageManager.WaitTipsPagePath, false);
      registerAccount = account;
      registerPassword = password;
      CS_CMD_REGISTER request = new CS_CMD_REGISTER();
      request.cmd = 2;
      request.body = new CS_CMD_REGISTER_body();
      request.body.account = account;
      request.body.password = password;
      request.body.email = email;
      request.body.phone = phone;
      request.body.website = isDownLoadFromWebSite;
      request.body.appid = UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer ? NORMAL_APP_ID[0] : UnityEngine.Application.identifier;
      request.body.version = version;
      request.body.media = "android";
      request.body.language = UIDropDown.GetLanguage();
      string json = JsonUtility.ToJson(request);
      GameSocketManager.Send(json, false);
    }

    public bool IsSkin11Copy()
    {
      return IsHuanpi11Copy();
    }

    private void SetNewIconGameIds(int[] ids)
    {
      newIconGameIds = ids;
    }

    public static bool IsHuanpi22()
    {
      return GetSkin() == SkinType.Huanpi_22;
    }

    private void UnregisterHandlers()
    {
      GameSocketManager.RemoveListenerJsonTextMessageHandle(CommandId.CMD_REGISTER, new GameSocketManager.JsonTextStringMsg(OnRegister));
      GameSocketManager.RemoveListenerJsonTextMessageHandle(CommandId.CMD_LOGIN, new GameSocketManager.JsonTextStringMsg(OnLogin));
      GameSocketManager.RemoveListenerJsonTextMessageHandle(CommandId.CMD_GAMELIST, new GameSocketManager.JsonTextStringMsg(OnGameList));
      GameSocketManager.RemoveListenerJsonTextMessageHandle(CommandId.CMD_SERVERLIST, new GameSocketManager.JsonTextStringMsg(OnServerList));
      GameSocketManager.RemoveListenerJsonTextMessageHandle(CommandId.CMD_QUERY_CURRENTFIXROOM, new GameSocketManager.JsonTextStringMsg(OnQueryCurrentFixRoom));
      GameSocketManager.RemoveListenerJsonTextMessageHandle(CommandId.CMD_ASSET_CHG, new GameSocketManager.JsonTextStringMsg(OnAssetChanged));
      GameSocketManager.RemoveListenerJsonTextMessageHandle(CommandId.CMD_GET_URL_AD, new GameSocketManager.JsonTextStringMsg(OnGetUrlAd));
    }

    private void SetSecondClip(AudioClip clip)
    {
      secondClip = clip;
    }

    public bool IsShowChat()
    {
      return showChat;
    }

    private static bool IsHuanpi5()
    {
      return GetSkin() == SkinType.Huanpi_5;
    }

    public bool IsShowCashier()
    {
      return showCashier;
    }

    private void SetIsChips(bool value)
    {
      isChips = value;
    }

    /// <summary>
    /// The wait page opened here is closed in OnQueryCurrentFixRoom.
    /// </summary>
    public void QueryCurrentFixRoom(string gameId)
    {
      PageManager.OpenPage(PageManager.WaitTipsPagePath, false);
      CS_CMD_QUERY_CURRENTFIXROOM request = new CS_CMD_QUERY_CURRENTFIXROOM();
      request.cmd = 46;
      request.body = new CS_CMD_QUERY_CURRENTFIXROOM_body();
      request.body.gameid = gameId;
      string json = JsonUtility.ToJson(request);
      GameSocketManager.Send(json, false);
    }

    private static bool IsHuanpi11()
    {
      return GetSkin() == SkinType.Huanpi_11;
    }

    private void SetCenterGameId(int id)
    {
      centerGameId = id;
    }

    /// <summary>
    /// Closes the version notice and opens the update URL stored from the failed login reply.
    /// </summary>
    private void OnUpdateConfirmed(GAME_MSGBOX_BTN_TYPE result)
    {
      PageManager.ClosePage(PageManager.GetMessageBoxPagePath());
      UnityEngine.Application.OpenURL(updateUrl);
    }

    public bool IsChips()
    {
      return isChips;
    }

    public bool LoginSucceed()
    {
      return mAccountBaseInfo != null;
    }

    /// <summary>The client has no admin accounts.</summary>
    internal bool CheckMeIsAdmin()
    {
      return false;
    }

    /// <summary>A guest plays without an account: none is logged in.</summary>
    internal bool CheckMeIsGuest()
    {
      return mAccountBaseInfo == null;
    }

    /// <summary>
    /// Switches to the home state and then asks whether the player is still seated in a room for
    /// game id "4"; if so, OnQueryCurrentFixRoom re-enters that room.
    /// </summary>
    public void EnterHome()
    {
      LMMonoSingleton<GameManager>.GetInstance().FirstLogin = true;
      LMMonoSingleton<GameManager>.GetInstance().curFunction = GameFunction.enFunc_Default;
      ClientStateMachine.ChangeState("CStateHome", false);
      LMMonoSingleton<LoginManager>.GetInstance().QueryCurrentFixRoom("4");
    }

    private void ShowAnnouncement(string text)
    {
      GameObject pageObject = PageManager.OpenPage(PageManager.AnnouncementPagePath, false);
      if (pageObject != null)
      {
        UIAnnouncementPage page = pageObject.GetComponent<UIAnnouncementPage>();
        if (page != null)
        {
          page.ShowAnnouncement(text);
        }
      }
    }

    internal bool IsExtendedSkin()
    {
      return isExtendedSkin;
    }

    /// <summary>
    /// Any reply marks the ad URL as fetched, even when nothing is shown; the ad page opens only
    /// when isShow is set and the URL is non-null and non-empty.
    /// </summary>
    private void OnGetUrlAd(JsonTextMessage message)
    {
      PageManager.ClosePage(PageManager.NetTipsPagePath);
      if (message != null)
      {
        SC_GET_URL_AD response = JsonUtility.FromJson<SC_GET_URL_AD>(message.Json);
        isGetAdUrl = true;
        if (response.isShow && response.url != null && response.url != string.Empty)
        {
          GameObject adObject = PageManager.OpenPage(PageManager.UrlAdsPagePath, false);
          if (adObject != null)
          {
            adObject.GetComponent<UIUrlAds>().LoadUrl(response.url);
          }
        }
      }
    }

    /// <summary>
    /// On success it shows a short tip, closes the register page, saves the registered credentials
    /// to PlayerPrefs and logs in with them through UILoginPage; on failure only the server message
    /// is shown.
    /// </summary>
    private void OnRegister(JsonTextMessage message)
    {
      PageManager.ClosePage(PageManager.WaitTipsPagePath);
      if (message != null)
      {
        SC_CMD_REGISTER response = message.Parse<SC_CMD_REGISTER>();
        if (response.body.result)
        {
          GameObject tipsObject = PageManager.OpenPage(PageManager.GetTipsPagePath(), false);
          if (tipsObject != null)
          {
            UITipsPage tips = tipsObject.GetComponent<UITipsPage>();
            if (tips != null)
            {
              tips.ShowUITips(LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_REGISTER_SUCCESS), 1f);
            }
          }
          PageManager.ClosePage(PageManager.RegisterPagePath);
          PlayerPrefs.SetString(GameConst.KEY_LOGIN_USER_NAME, registerAccount);
          PlayerPrefs.SetString(GameConst.KEY_LOGIN_PASSWORD, registerPassword);
          UILoginPage.GetInstance().LoginWithAccount(registerAccount, registerPassword);
          UILoginPage.GetInstance().DisableRegisterPage();
        }
        else
        {
          GameManager.ShowInfoBox(response.body.errmsg, GameManager.ENMESSAGETYPE.enType_Box, string.Empty);
        }
      }
    }

    private void SetFirstClip(AudioClip clip)
    {
      firstClip = clip;
    }

    /// <summary>
    /// Stores the game list and picks the next screen, in this order. With the cashier hidden, or
    /// in the live app off the Windows player, it enters the pending room's game state, or else
    /// home. Chips mode and skins 5, 6, 11, 12, 15 and 16 go home. All other cases open the
    /// announcement page with no text.
    /// </summary>
    private void OnGameList(JsonTextMessage message)
    {
      PageManager.ClosePage(PageManager.NetTipsPagePath);
      if (message != null)
      {
        SC_CMD_GAMELIST response = JsonUtility.FromJson<SC_CMD_GAMELIST>(message.Json);
        if (response != null)
        {
          PageManager.ClosePage(PageManager.WaitTipsPagePath);
          mGameListBody = response.body;
          if (!IsShowCashier())
          {
            if (LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnter() != null)
            {
              ClientStateMachine.ChangeState("CStateGame", false);
            }
            else
            {
              LMMonoSingleton<LoginManager>.GetInstance().EnterHome();
            }
          }
          else if (UnityEngine.Application.identifier == NORMAL_APP_LIVE_ID && UnityEngine.Application.platform != RuntimePlatform.WindowsPlayer)
          {
            if (LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnter() != null)
            {
              ClientStateMachine.ChangeState("CStateGame", false);
            }
            else
            {
              LMMonoSingleton<LoginManager>.GetInstance().EnterHome();
            }
          }
          else if (IsChips() || IsHuanpi12() || IsHuanpi11() || IsHuanpi5() || IsHuanpi6() || IsHuanpi15() || IsHuanpi16())
          {
            LMMonoSingleton<LoginManager>.GetInstance().EnterHome();
          }
          else
          {
            ShowAnnouncement(null);
          }
        }
        else
        {
          Debug.LogError("Actor is not create !!!");
        }
      }
    }

    /// <summary>
    /// An enter request is sent only when the reply says the player is in a room, with -1 as the
    /// last argument.
    /// </summary>
    private void OnQueryCurrentFixRoom(JsonTextMessage message)
    {
      PageManager.ClosePage(PageManager.WaitTipsPagePath);
      if (message != null)
      {
        SC_CMD_QUERY_CURRENTFIXROOM response = JsonUtility.FromJson<SC_CMD_QUERY_CURRENTFIXROOM>(message.Json);
        if (response != null && response.body != null && response.body.isInRoom)
        {
          string gameId = response.body.gameid;
          string roomId = response.body.roomid;
          LMMonoSingleton<LobbyManager>.GetInstance().EnterRoomRequest(gameId, roomId, -1L);
        }
      }
    }

    public AudioClip GetFirstClip()
    {
      return firstClip;
    }

    /// <summary>
    /// Keeps the latest server list for GetServerListBody; a reply that parses to null is only
    /// logged.
    /// </summary>
    private void OnServerList(JsonTextMessage message)
    {
      if (message != null)
      {
        SC_CMD_SERVERLIST response = JsonUtility.FromJson<SC_CMD_SERVERLIST>(message.Json);
        if (response != null)
        {
          mServerListBody = response.body;
        }
        else
        {
          Debug.LogError("Actor is not create !!!");
        }
      }
    }

    /// <summary>
    /// The numeric values matter: 1 to 25 equal the table index plus one, Huanpi_11_COPY sits at 17
    /// so the names from Huanpi_17 on are one below their value, and End (26) bounds IsHuanpi.
    /// </summary>
    private enum SkinType
    {
      None = int.MinValue,
      Normal_Live = -1,
      Normal = 0,
      Huanpi_1 = 1,
      Huanpi_2 = 2,
      Huanpi_3 = 3,
      Huanpi_4 = 4,
      Huanpi_5 = 5,
      Huanpi_6 = 6,
      Huanpi_7 = 7,
      Huanpi_8 = 8,
      Huanpi_9 = 9,
      Huanpi_10 = 10,
      Huanpi_11 = 11,
      Huanpi_12 = 12,
      Huanpi_13 = 13,
      Huanpi_14 = 14,
      Huanpi_15 = 15,
      Huanpi_16 = 16,
      Huanpi_11_COPY = 17,
      Huanpi_17 = 18,
      Huanpi_18 = 19,
      Huanpi_19 = 20,
      Huanpi_20 = 21,
      Huanpi_21 = 22,
      Huanpi_22 = 23,
      Huanpi_23 = 24,
      Huanpi_24 = 25,
      End = 26
    }
  }
