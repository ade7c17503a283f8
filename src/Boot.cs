/*
 * Boots the client and keeps it alive across scenes. Awake records the singleton and checks the
 * screen aspect to decide whether canvas scaling needs adjusting. Start keeps the screen awake and
 * initializes global data, sound, the game manager and HotUpdate. It then sets up the socket layer
 * with failure and reconnect handlers, and hooks Firebase Messaging token and message callbacks
 * before subscribing to push topics. Each frame, Update pumps global data and socket messages and,
 * when flagged, retunes every CanvasScaler. Connection events drive a wait-tips page, and
 * coroutines fetch remote data, with announcement text shown in its own page.
 */
using UnityEngine;
using System.Collections;
using Coroutines;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Net.Sockets;
using Firebase.Messaging;

/// <summary>
/// 启动程序
/// </summary>
public partial class Boot : LMMonoSingleton<Boot>
{
    

    /// <summary>
    /// These sprites are set in the Inspector and returned by GetHpSprite for game id "4"; the
    /// domino set below serves id "5".
    /// </summary>
    [Header("Special for textas")]
    [SerializeField]
    Sprite m_HuanpiBgTexas;
    [SerializeField]
    Sprite m_HuanpiBgTexasV;
    [SerializeField]
    Sprite m_HuanpiTableTexas;
    [SerializeField]
    Sprite m_HuanpiChairTexas;
    [Header("Special for domino")]
    [SerializeField]
    Sprite m_HuanpiBgDomino;
    [SerializeField]
    Sprite m_HuanpiBgDominoV;
    [SerializeField]
    Sprite m_HuanpiTableDomino5;
    [SerializeField]
    Sprite m_HuanpiTableDomino7;

    /// <summary>
    /// Indexes the array that GetHpSprite returns; total is 5 and serves as the array length, so
    /// bgImgV at 4 is the last real slot.
    /// </summary>
    internal enum UIComponentType
    {
        bgImg = 0,
        table0Img,
        table1Img,
        chairImg,
        bgImgV,
        total
    }

    /// <summary>
    /// Assigned in Awake; getInstance returns null until then, and a later Boot's Awake replaces
    /// it.
    /// </summary>
    static Boot _instance;

    /// <summary>
    /// Gates ProcessCanvasScaler; the match value each scaler gets is recomputed from the current
    /// screen on every pass, not taken from the aspect seen in Awake.
    /// </summary>
    private bool needChangeCanvasScaler = false;

    /// <summary>
    /// Empty until OnTokenReceived stores a token or DeviceToken is set.
    /// </summary>
    private string _deviceToken = string.Empty;

    /// <summary>
    /// Builds a five-slot array indexed by UIComponentType. For "4" it fills bg, bgV, table0 and
    /// chair, leaving table1 null. For "5" it fills bg, bgV, table0 (Domino5) and table1 (Domino7),
    /// leaving chair null. Any other id gives all nulls, and a null gid throws because Equals is
    /// called on it.
    /// </summary>
    internal Sprite[] GetHpSprite(string gid)
    {
        Sprite[] list = new Sprite[(int)UIComponentType.total];

        if (gid.Equals("4"))
        {
            list[(int)UIComponentType.bgImg] = m_HuanpiBgTexas;
            list[(int)UIComponentType.bgImgV] = m_HuanpiBgTexasV;
            list[(int)UIComponentType.table0Img] = m_HuanpiTableTexas;
            list[(int)UIComponentType.chairImg] = m_HuanpiChairTexas;
        }
        else if (gid.Equals("5"))
        {
            list[(int)UIComponentType.bgImg] = m_HuanpiBgDomino;
            list[(int)UIComponentType.bgImgV] = m_HuanpiBgDominoV;
            list[(int)UIComponentType.table0Img] = m_HuanpiTableDomino5;
            list[(int)UIComponentType.table1Img] = m_HuanpiTableDomino7;
        }
        return list;
    }

    /// <summary>
    /// 启动初始化
    /// </summary>
    void Awake()
    {
        Boot._instance = this;

        // Flags landscape screens wider than 16:9 (2340x1080 is about 2.17) and portrait screens
        // at or under 9:16 (1080x2340 is about 0.46). A 1920x1080 screen is exactly 16:9, is not
        // greater, and leaves the flag false, as does 4:3.
        if (UnityEngine.Screen.width > UnityEngine.Screen.height)
        {
            if ((float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height > 1.7777778f)
            {
                needChangeCanvasScaler = true;
            }
        }
        else
        {
            if ((float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height <= 0.5625f)
            {
                needChangeCanvasScaler = true;
            }
            
        }

    }

    public void ConnectToServer(string ip, int port)
    {
        UnityEngine.Debug.Log("Begin Connet : " + ip + ":" + port);
        GameSocketManager.Connect(ip, port);
    }

    /// <summary>
    /// 获取实例
    /// </summary>
    public static Boot getInstance()
    {
        return Boot._instance;
    }

    /// <summary>
    /// Stores the token so that DeviceToken returns it; the log reads it back through the
    /// singleton, which matches only when this object is the registered instance.
    /// </summary>
    public void OnTokenReceived(object sender, Firebase.Messaging.TokenReceivedEventArgs token)
    {
        _deviceToken = token.Token;
        UnityEngine.Debug.LogError("Token:" + token.Token + ":" + Boot.getInstance().DeviceToken);
    }

    public void OnMessageReceived(object sender,Firebase.Messaging.MessageReceivedEventArgs e)
    {
        UnityEngine.Debug.LogError("Token:" + e.Message.From);

        // Only a notification with a non-empty body opens the top-tips page; data-only messages
        // are just logged.
        if (e.Message.Notification != null && e.Message.Notification.Body != null && e.Message.Notification.Body != string.Empty)
        {
            GameObject page = PageManager.OpenPage(PageManager.NotificationTopTipsPagePath, false);
            if (page != null)
            {
                NotificationTopTipsPage notificationJump = page.GetComponent<NotificationTopTipsPage>();
                notificationJump.Show(e.Message.Notification.Body);
            }
        }
    }

    public string DeviceToken
    {
        get { return _deviceToken; }
        set { _deviceToken = value; }
    }

    void Start()
    {
        Debug.Log("streamingAssetsPath " + Application.streamingAssetsPath);
        Debug.Log("persistentDataPath " + Application.persistentDataPath);
        UnityEngine.Debug.LogError("AppID:" + UnityEngine.Application.identifier);

        

        UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Keeping this object across scene loads keeps Update pumping sockets and keeps the push
        // handlers' target alive after scene changes.
        DontDestroyOnLoad(this.gameObject);
        GlobalData.Init();
        SoundManager.GetInstance().Init();
        GameManager.GetInstance().Init();
        HotUpdate();
        
        // The socket layer is initialized before its events are hooked; both handlers treat the
        // client state CStateLogin specially.
        GameSocketManager.Init();
        GameSocketManager.OnReconnectStatus += OnConnectedSuccess;
        GameSocketManager.OnSocketError += OnConnectFailed;

        //添加推送事件回调函数
        FirebaseMessaging.TokenReceived += this.OnTokenReceived;
        FirebaseMessaging.MessageReceived += this.OnMessageReceived;

        //设置消息接受的类型
        FirebaseMessaging.Subscribe("/topics/alluser");
        FirebaseMessaging.Subscribe("/topics/" + GetAppId());
        FirebaseMessaging.Subscribe("/topics/android");
    }

    /// <summary>
    /// Runs every frame: global data first, then socket messages on the main thread, then canvas
    /// scaling.
    /// </summary>
    private void Update()
    {
        GlobalData.Update();
        GameSocketManager.UpdateSocketMessage();
        ProcessCanvasScaler();
    }

    /// <summary>
    /// Runs only when Awake set needChangeCanvasScaler. It sets each CanvasScaler's
    /// matchWidthOrHeight, where 0 follows width and 1 follows height, from the current screen
    /// aspect and from whether the scaler's reference resolution is landscape, meaning x greater
    /// than y.
    /// </summary>
    private void ProcessCanvasScaler()
    {
        if (needChangeCanvasScaler)
        {
            // Works only on frames where frameCount is divisible by 3; each pass searches the
            // scene again, so canvases opened since the last pass are picked up.
            if (Time.frameCount % 3 != 0)
            {
                return;
            }
            CanvasScaler[] scalers = FindObjectsOfType<CanvasScaler>();
            if (scalers == null)
            {
                return;
            }

            for (int i = 0; i < scalers.Length; i++)
            {
                // In landscape above 16:9, landscape-reference scalers match height and the others
                // match width; at or below 16:9 it is the reverse. For example, 2340x1080 gives a
                // 1920x1080 reference 1 and a 1080x1920 reference 0, while 2048x1536 gives them 0
                // and 1.
                if (UnityEngine.Screen.width > UnityEngine.Screen.height)
                {
                    if ((float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height > 1.7777778f)
                    {
                        if (scalers[i].referenceResolution.x > scalers[i].referenceResolution.y)
                        {
                            if (scalers[i].matchWidthOrHeight != 1)
                            {
                                scalers[i].matchWidthOrHeight = 1;
                            }
                        }
                        else
                        {
                            if (scalers[i].matchWidthOrHeight != 0)
                            {
                                scalers[i].matchWidthOrHeight = 0;
                            }
                        }
                    }
                    else
                    {
                        if (scalers[i].referenceResolution.x > scalers[i].referenceResolution.y)
                        {
                            if (scalers[i].matchWidthOrHeight != 0)
                            {
                                scalers[i].matchWidthOrHeight = 0;
                            }
                        }
                        else
                        {
                            if (scalers[i].matchWidthOrHeight != 1)
                            {
                                scalers[i].matchWidthOrHeight = 1;
                            }
                        }
                    }
                }
                else
                {
                    // In portrait wider than 9:16, landscape-reference scalers match width and
                    // portrait ones match height; at or below 9:16 every scaler matches width. A
                    // reference with equal x and y counts as portrait.
                    if ((float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height > 0.5625f)
                    {
                        if (scalers[i].referenceResolution.x > scalers[i].referenceResolution.y)
                        {
                            if (scalers[i].matchWidthOrHeight != 0)
                            {
                                scalers[i].matchWidthOrHeight = 0;
                            }
                        }
                        else
                        {
                            if (scalers[i].matchWidthOrHeight != 1)
                            {
                                scalers[i].matchWidthOrHeight = 1;
                            }
                        }
                    }
                    else
                    {
                        if (scalers[i].referenceResolution.x > scalers[i].referenceResolution.y)
                        {
                            if (scalers[i].matchWidthOrHeight != 0)
                            {
                                scalers[i].matchWidthOrHeight = 0;
                            }
                        }
                        else
                        {
                            if (scalers[i].matchWidthOrHeight != 0)
                            {
                                scalers[i].matchWidthOrHeight = 0;
                            }
                        }
                    }
                }
            }
        }
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// 退回桌面关闭程序
    /// </summary>
    void appQuit(object param)
    {
        Debug.Log("关闭应用程序");
        Application.Quit();
    }

    void OnConnectFailed(string error)
    {
        if (ClientStateMachine.GetLastState() == "CStateLogin")
        {
            return;
        }

        Debug.Log("Connected Failed : " + error);
        // On the first failure outside CStateLogin, it opens the wait-tips page (checked by file
        // name so it is not opened twice) and sets isReconnect, so later failures only log until
        // that flag is cleared.
        if (!GameSocketManager.isReconnect)
        {
            if (!PageManager.IsPageOpen(System.IO.Path.GetFileName(PageManager.WaitTipsPagePath)))
            {
                PageManager.OpenPage(PageManager.WaitTipsPagePath, false);
            }
            GameSocketManager.isReconnect = true;
        }
    }

    /// <summary>
    /// In CStateLogin the wait-tips page closes whether or not the connect succeeded; on success
    /// there, the ad URL is requested unless LoginManager.isGetAdUrl is already set.
    /// </summary>
    void OnConnectedSuccess(bool success)
    {
        if (ClientStateMachine.GetLastState() == "CStateLogin")
        {
            PageManager.ClosePage(PageManager.WaitTipsPagePath);
        }

        if (success)
        {
            Debug.Log("Connected Success");
            if (ClientStateMachine.GetLastState() == "CStateLogin" && !LoginManager.isGetAdUrl)//非登录状态下 不需要在登录 
            {
                LoginManager.GetInstance().RequestUrlAd();
            }
        }
    }
    
    //启动HTTP请求
    public void RequestDynamicConfigs()
    {
        // Both requests start together and run independently; neither waits for or cancels the
        // other.
        StartCoroutine(ReqDynamicConfig("http://203.0.113.10/server.dat"));
        StartCoroutine(ReqDynamicConfig("http://203.0.113.11/server.dat"));
    }

    public static string GetAppId()
    {
        // Windows players use the first NORMAL_APP_ID entry and other platforms use the bundle
        // identifier. Dots are removed, so "com.example.game" becomes "comexamplegame", which also
        // names the per-app push topic in Start.
        string idStr = Application.platform == RuntimePlatform.WindowsPlayer ? LoginManager.NORMAL_APP_ID[0] : UnityEngine.Application.identifier;
        idStr = idStr.Replace(".", string.Empty);
        UnityEngine.Debug.LogError("idSTR:" + idStr);

        return idStr;
    }

    //http请求回调
    private void OnPostData(string data)
    {
        // If the page or its UIAnnouncementPage component is missing, the text is dropped without
        // a log.
        GameObject page = PageManager.OpenPage(PageManager.AnnouncementPagePath, false);
        if (page != null)
        {
            UIAnnouncementPage accountPage = page.GetComponent<UIAnnouncementPage>();
            if (accountPage != null)
            {
                accountPage.ShowAnnouncement(data);
            }
        }
    }

    //协程请求公告内容
    IEnumerator PostReqNet(string url)
    {
        // Yielding the WWW waits for the download to finish. An error is only logged; otherwise
        // the text goes to OnPostData. The request is disposed on every path that reaches the end.
        WWW postData = new WWW(url);
        yield return postData;

        if (postData != null && postData.isDone)
        {
            if (postData.error != null)
            {
                UnityEngine.Debug.LogError(postData.error);
            }
            else
            {
                OnPostData(postData.text);
            }
        }
        else
        {
            UnityEngine.Debug.LogError(" postData is null !!! ");
        }
        postData.Dispose();
    }
}
