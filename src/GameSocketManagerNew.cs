using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text;
using Random = UnityEngine.Random;

/// <summary>
/// websockets 在非网页平台上的WebSocket实现
/// </summary>
public static partial class GameSocketManager
{
    public delegate void SocketSuccess(bool success);
    public delegate void GameSocketError(string error);
    public delegate void JsonTextStringMsg(JsonTextMessage message);

    /// <summary>
    /// Runs its body once: isInited is never reset, so later calls do nothing and each handler is
    /// attached a single time. The delegates are kept in static fields so the same instances stay
    /// referenced.
    /// </summary>
    public static void Init()
    {
        if (!isInited)
        {
            isInited = true;
            if (_msgOpenHandler == null)
                _msgOpenHandler = OnWebSocketOpen;
            MessageSocket.Notified += _msgOpenHandler;

            if (_msgErrorHandler == null)
                _msgErrorHandler = OnWebSocketError;
            MessageSocket.ErrorOccurred += _msgErrorHandler;

            if (_msgRecvBytesHandler == null)
                _msgRecvBytesHandler = OnWebSocketRecvBytesMsg;
            MessageSocket.BinaryReceived += _msgRecvBytesHandler;

            if (_msgRecvStringHandler == null)
                _msgRecvStringHandler = OnWebSocketRcvStringMsg;
            MessageSocket.TextReceived += _msgRecvStringHandler;
        }
    }
    private static bool isInited = false;
    private static MessageSocket.NotifyHandler _msgOpenHandler;
    private static MessageSocket.ErrorHandler _msgErrorHandler;
    private static MessageSocket.BinaryHandler _msgRecvBytesHandler;
    private static MessageSocket.TextHandler _msgRecvStringHandler;


    /// <summary>
    /// 连接socket.
    /// </summary>
    public static void Connect(string strServerIP, int iPort)
    {
        if (ServerIP == null || ServerIP == string.Empty)
        {
            if (strServerIP == null || strServerIP == string.Empty)
            {
                GameSocketManager.Close();
                return;
            }
            ServerIP = strServerIP;
            ServerPort = iPort;
        }
        // Set to disconnected first, so a callback raised during MessageSocket.Connect sees no
        // connected state. The later assignment to connecting overwrites any result such a
        // callback set.
        _socketConnectStatus = enConnectStatus.enConnectStatus_DisConnected;

        // Clearing isReconnect makes UpdateSocketMessage monitor heartbeats instead of retrying,
        // and stops OnWebSocketOpen from sending a reconnect login.
        isReconnect = false;
        string strUrl = "ws://" + ServerIP + ":" + ServerPort;
        Debug.LogError("strUrl:" + strUrl);
        MessageSocket.Connect(strUrl, false);
        _socketConnectStatus = enConnectStatus.enConnectStatus_Connecting;
    }

    public static enConnectStatus GetConnectStatus()
    {
        return _socketConnectStatus;
    }

    /// <summary>
    /// Clearing isReConnecting first stops incoming text from being dropped. isReconnect switches
    /// UpdateSocketMessage into its retry loop. With reconnect true, the immediate attempt counts
    /// as 1 and retries follow every 3 s. With false, the first attempt waits reconnectTimeout. In
    /// both cases, three connect attempts fail before the login state is entered.
    /// </summary>
    public static void StartReconnect(bool reconnect)
    {
        Debug.LogError("StartReconnect:" + reconnect);
        GameSocketManager.isReConnecting = false;
        GameSocketManager.CloseSocket();
        GameSocketManager.isReconnect = true;

        if (reconnect)
        {
            GameSocketManager.reconnectCount = 1;
            GameSocketManager.reconnectTime = Time.realtimeSinceStartup + reconnectTimeout;
            GameSocketManager.ReconnectSvr();
        }
        else
        {
            GameSocketManager.reconnectCount = 0;
            GameSocketManager.reconnectTime = Time.realtimeSinceStartup + reconnectTimeout;
        }
    }

    public static void CloseSocket()
    {
        _socketConnectStatus = enConnectStatus.enConnectStatus_DisConnected;
        MessageSocket.Close();
    }

    /// <summary>
    /// Restarts the whole client through Boot rather than only closing the socket.
    /// </summary>
    public static void Close()
    {
        Boot.GetInstance().Restart();
    }

    /// <summary>
    /// 添加登录响应处理
    /// </summary>
    public static void AddListenerJsonTextMessageHandle(CommandId cmdType, JsonTextStringMsg msgDelegate)
    {
        // Holds one delegate per CommandId, and a later registration replaces the earlier one.
        if (_dict_jt_handle != null && msgDelegate != null)
        {
            _dict_jt_handle[cmdType] = msgDelegate;
        }
    }

    /// <summary>
    /// 添加登录响应处理
    /// </summary>
    public static void RemoveListenerJsonTextMessageHandle(CommandId cmdType, JsonTextStringMsg msgDelegate)
    {
        // Leaves the key in place with a null value, and does so whichever delegate is passed, so
        // readers of this dictionary must null-check entries.
        if (_dict_jt_handle != null && msgDelegate != null)
        {
            _dict_jt_handle[cmdType] = null;
        }
    }

    /// <summary>
    /// 消息接收回调
    /// </summary>
    public static void AddMessageHandle(string gameId, int subCmd, JsonTextStringMsg msgDelegate)
    {
        if (_dict_msg_handle != null && msgDelegate != null)
        {
            if (!_dict_msg_handle.ContainsKey(gameId))
            {
                _dict_msg_handle[gameId] = new Dictionary<int, JsonTextStringMsg>();
            }
            // Handlers are keyed first by gameId, then by subCmd; a later registration replaces an
            // earlier one.
            _dict_msg_handle[gameId][subCmd] = msgDelegate;
        }
    }

    public static void RemoveMessageHandle(string gameId, int subCmd, JsonTextStringMsg msgDelegate)
    {
        // Acts only for a known gameId, and nulls the subCmd entry even if it was never
        // registered.
        if (_dict_msg_handle != null && msgDelegate != null && _dict_msg_handle.ContainsKey(gameId))
        {
            _dict_msg_handle[gameId][subCmd] = null;
        }
    }

    /// <summary>
    /// Getters form one multicast delegate. When it is invoked in SendHeartBeat, only the value
    /// returned by the last added getter is used.
    /// </summary>
    public static void AddHeartBeatLogicSeqGetter(Func<int> getter)
    {
        getHeartBeatLogicSeq += getter;
    }

    public static void RemoveHeartBeatLogicSeqGetter(Func<int> getter)
    {
        getHeartBeatLogicSeq -= getter;
    }

    /// <summary>
    /// 重连状态变化
    /// </summary>
    public static event SocketSuccess OnReconnectStatus;

    /// <summary>
    /// socket错误消息
    /// </summary>
    public static event GameSocketError OnSocketError;

    static Queue<string> _receiveMessageQueue = new Queue<string>();

    /// <summary>
    /// Shared by Connect, ReconnectSvr, the socket callbacks and UpdateSocketMessage. Only
    /// OnWebSocketOpen sets it to Connected.
    /// </summary>
    static enConnectStatus _socketConnectStatus = enConnectStatus.enConnectStatus_DisConnected;
    static Dictionary<CommandId, JsonTextStringMsg> _dict_jt_handle = new Dictionary<CommandId, JsonTextStringMsg>();
    static Dictionary<string, Dictionary<int, JsonTextStringMsg>> _dict_msg_handle = new Dictionary<string, Dictionary<int, JsonTextStringMsg>>();

    /// <summary>
    /// Selects the retry branch of UpdateSocketMessage. While it is true, a successful open in the
    /// game or home state also sends a reconnect login.
    /// </summary>
    public static bool isReconnect = false;
    public static string ServerIP = string.Empty;
    public static int ServerPort = 0;
    /// <summary>
    /// Time of the last received text or successful open. It stays at -1 until then, which keeps
    /// the heartbeat-timeout check off.
    /// </summary>
    static float lastGetHeartBeatTime = -1;
    /// <summary>
    /// Time of the last heartbeat sent, used to space heartbeats heartbeatTime apart.
    /// </summary>
    static float lastHeartBeatTimeRecord = -1;
    /// <summary>
    /// Counts connect attempts in the retry loop. Once it exceeds 2, the next expired deadline
    /// sends the client to the login state.
    /// </summary>
    static int reconnectCount = 0;
    static float reconnectTime = -1;
    /// <summary>
    /// While true, incoming text is dropped without refreshing lastGetHeartBeatTime.
    /// </summary>
    static bool isReConnecting = false;


    /// <summary>
    /// Set after a reconnect login is sent. While it is set, UpdateSocketMessage skips retries and
    /// heartbeats until ClearNeedReConnect is called or the goToLogin deadline passes.
    /// </summary>
    static bool bNeedReConnect = false;
    static float goToLogin = 0;

    public const float reconnectTimeout = 3f;
    /// <summary>
    /// Heartbeats go out every 2.5 s, and a reconnect starts after 5 s without received text. For
    /// example, if the last message arrives at t=10.0, the first update after t=15.0 starts
    /// reconnecting.
    /// </summary>
    public const float heartbeatTime = 2.5f;
    public const float heartbeatTimeout = 5f;
    static Func<int> getHeartBeatLogicSeq;


    /// <summary>
    ///  socket连接打开处理
    /// </summary>
    static void OnWebSocketOpen(string data)
    {
        // Null or empty data means the open succeeded, and anything else counts as failure.
        // Status, timestamps and counters are updated only when OnReconnectStatus has a
        // subscriber.
        if (OnReconnectStatus != null)
        {
            bool bSuccess = (data == null || data.Length == 0);
            if (bSuccess)
            {
                Debug.LogError("bSuccess:" + lastGetHeartBeatTime);
                // Restarts the heartbeat-timeout window from the moment of the open.
                lastGetHeartBeatTime = Time.realtimeSinceStartup;
                reconnectTime = -1f;
                reconnectCount = 0;
                _socketConnectStatus = enConnectStatus.enConnectStatus_Connected;
                // Only the game and home states send the reconnect login. The home state also
                // closes the wait-tips page opened when the heartbeat timed out.
                if (ClientStateMachine.GetLastState() == "CStateGame" 
                    || ClientStateMachine.GetLastState() == "CStateHome")
                {
                    if (isReconnect)
                    {
                        SendReconnectLogin();
                    }
                    if (ClientStateMachine.GetLastState() == "CStateHome")
                    {
                        PageManager.ClosePage(PageManager.WaitTipsPagePath);
                    }
                }
                // Returns UpdateSocketMessage to heartbeat monitoring.
                isReconnect = false;
            }
            else
            {
                _socketConnectStatus = enConnectStatus.enConnectStatus_DisConnected;
            }
            OnReconnectStatus(bSuccess);
        }
        else
        {
            if (ClientStateMachine.GetLastState() == "CStateLogin")
            {
                GameObject obj = PageManager.OpenPage(PageManager.GetTipsPagePath(), false);
                if (obj != null)
                {
                    UITipsPage page = obj.GetComponent<UITipsPage>();
                    if (page != null)
                    {
                        page.ShowUITips(LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_LOGINPAGE_CONNECT_ERROR), 1f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts a reconnectTimeout-long deadline. If ClearNeedReConnect is not called before
    /// goToLogin passes, UpdateSocketMessage switches to the login state. The message carries the
    /// token and is sent with logging off, so its content is not written to the log.
    /// </summary>
    public static void SendReconnectLogin()
    {
        Debug.LogError("SendReconnectLogin" + Time.realtimeSinceStartup);
        ClientProto.CS_CMD_RECONNECT_LOGIN msg = new ClientProto.CS_CMD_RECONNECT_LOGIN();
        msg.cmd = 0x34;
        msg.body = new ClientProto.CS_CMD_RECONNECT_LOGIN_body();
        msg.body.gameid = "4";
        msg.body.playerId = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id;
        msg.body.token = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().token;
        string sendstr = JsonUtility.ToJson(msg);
        bNeedReConnect = true;
        lastHeartBeatTimeRecord = Time.realtimeSinceStartup;
        goToLogin = Time.realtimeSinceStartup + reconnectTimeout;
        GameSocketManager.SendInternal(sendstr, false, false);
    }

    /// <summary>
    ///  socket收到消息
    /// </summary>
    static void OnWebSocketRcvStringMsg(string message)
    {
        if (isReConnecting)
        {
            return;
        }
        // Any incoming text, even empty, counts as proof the connection is alive.
        lastGetHeartBeatTime = Time.realtimeSinceStartup;
        if (message != null && message.Length > 0)
        {
            WebSocketOnMessage(message);
        }
        else
        {
            Debug.LogError("OnWebSocketRcvStringMsg rev null msg !!!!");
        }
    }

    static void OnWebSocketError(string data)
    {
        // The login-state tip is shown whether or not anyone listens to OnSocketError. The status
        // is set to disconnected only when someone does.
        if (ClientStateMachine.GetLastState() == "CStateLogin")
        {
            GameObject obj = PageManager.OpenPage(PageManager.GetTipsPagePath(), false);
            if (obj != null)
            {
                UITipsPage page = obj.GetComponent<UITipsPage>();
                if (page != null)
                {
                    page.ShowUITips(LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_LOGINPAGE_CONNECT_ERROR), 1f);
                }
            }
        }
        if (OnSocketError != null)
        {
            _socketConnectStatus = enConnectStatus.enConnectStatus_DisConnected;
            OnSocketError(data);
        }
    }

    static void OnWebSocketRecvBytesMsg(byte[] data)
    {

    }

    /// <summary>
    /// 处理发送心跳包
    /// </summary>
    public static void SendHeartBeat()
    {
        ClientProto.CS_HEARTBEAT msg = new ClientProto.CS_HEARTBEAT();
        msg.cmd = 0x32;
        int logicSeq = -1;

        if (ClientStateMachine.GetLastState() == "CStateLogin")
        {
            logicSeq = -1000;
        }
        else if (UIGame4Root.Get() != null)
        {
            logicSeq = UIGame4Root.Get().GetLogicSeq();
        }
        else if (UIGame5Root.Get() != null)
        {
            logicSeq = UIGame5Root.Get().getLogicSeq();
        }
        else if (UIGame6Root.Get() != null)
        {
            logicSeq = UIGame6Root.Get().GetLogicSeq();
        }
        else if (Game7.UIGame7Root.Instance != null)
        {
            logicSeq = Game7.UIGame7Root.Instance.LogicSeq;
        }
        else if (UIGame8Root.Get() != null)
        {
            logicSeq = UIGame8Root.Get().getLogicSeq();
        }
        else if (UIGame9Root.Get() != null)
        {
            logicSeq = UIGame9Root.Get().GetLogicSeq();
        }
        else if (UIGame10Root.Get() != null)
        {
            logicSeq = UIGame10Root.Get().GetLogicSeq();
        }
        else if (UIGame11Root.Get() != null)
        {
            logicSeq = UIGame11Root.Get().GetLogicSeq();
        }
        else if (Game12.UIGame12Root.Get() != null)
        {
            logicSeq = Game12.UIGame12Root.Get().GetLogicSeq();
        }
        else if (Game13.UIGame13Root.Get() != null)
        {
            logicSeq = Game13.UIGame13Root.Get().GetLogicSeq();
        }
        else if (UIGame14Root.Get() != null)
        {
            logicSeq = UIGame14Root.Get().getLogicSeq();
        }
        else if (Game17.UIGame17Root.Get() != null)
        {
            logicSeq = Game17.UIGame17Root.Get().getLogicSeq();
        }
        else if (Game18.UIGame18Root.Get() != null)
        {
            logicSeq = Game18.UIGame18Root.Get().getLogicSeq();
        }
        else if (Game19.UIGame19Root.Get() != null)
        {
            logicSeq = Game19.UIGame19Root.Get().GetLogicSeq();
        }
        else if (Game20.UIGame20Root.Get() != null)
        {
            logicSeq = Game20.UIGame20Root.Get().GetLogicSeq();
        }
        else if (Game21.UIGame21Root.Get() != null)
        {
            logicSeq = Game21.UIGame21Root.Get().getLogicSeq();
        }
        else if (UIGame25Root.Get() != null)
        {
            logicSeq = UIGame25Root.Get().GetLogicSeq();
        }
        else if (UIGame30Root.Get() != null)
        {
            logicSeq = UIGame30Root.Get().GetLogicSeq();
        }
        else if (UIGame40Root.GetInstance() != null)
        {
            logicSeq = UIGame40Root.GetInstance().GetLogicSeq();
        }
        else if (RootForIxlaRio.Get() != null)
        {
            logicSeq = RootForIxlaRio.Get().GetLogicSeq();
        }
        else if (getHeartBeatLogicSeq != null)
        {
            logicSeq = getHeartBeatLogicSeq();
        }
        else
        {
            logicSeq = -1;
        }
        msg.logicSeq = logicSeq;
        // isInRoom is 1 only in CStateGame, including for a room whose seq came from a getter.
        msg.isInRoom = ClientStateMachine.GetLastState() == "CStateGame" ? 1 : 0;
        Debug.LogError("heartBeatLogicSeq:" + msg.logicSeq + UIGame4Root.Get());

        string sendstr = JsonUtility.ToJson(msg);
        GameSocketManager.Send(sendstr);
    }

    public static void SendLogoutLogin()
    {
        ClientProto.CS_CMD_REVERT_GAME msg = new ClientProto.CS_CMD_REVERT_GAME();
        msg.cmd = 0x33;
        string sendstr = JsonUtility.ToJson(msg);
        GameSocketManager.Send(sendstr);
    }

    /// <summary>
    /// Logs the full message before sending it.
    /// </summary>
    public static void Send(string message, bool mark = false)
    {
        SendInternal(message, mark, true);
    }

    private static void SendInternal(string message, bool mark, bool logContent)
    {
        if (logContent)
        {
            Debug.Log("Send : " + message);
        }
        // Send failures are caught and logged here, so callers are never told that a send failed.
        try
        {
            if (mark)
            {
                // mark sends the text as UTF-8 bytes instead of as a text frame.
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(message);
                MessageSocket.Send(bytes);
            }
            else
            {
                MessageSocket.Send(message);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Send Fail|" + e);
        }
    }

    /// <summary>
    /// Returns an empty string when the input is not valid base64 or cannot be decoded, which looks
    /// the same as an empty payload. For example, "aGk=" with UTF-8 gives "hi".
    /// </summary>
    public static string DecodeBase64(Encoding encoding, string base64)
    {
        string result = string.Empty;
        try
        {
            byte[] bytes = Convert.FromBase64String(base64);
            result = encoding.GetString(bytes);
        }
        catch
        {
        }
        return result;
    }

    /// <summary>
    /// Flips rather than sets the flag, so calls must come in pairs to end up back at false.
    /// </summary>
    public static void ToggleReConnecting()
    {
        isReConnecting = !isReConnecting;
    }

    public static void ClearNeedReConnect()
    {
        bNeedReConnect = false;
    }

    public static void SetLastHeartBeatTimeRecord(float time)
    {
        lastHeartBeatTimeRecord = time;
    }

    public static void UpdateLastGetHeartBeatTime()
    {
        lastGetHeartBeatTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Does nothing until a server address has been stored. The old socket is closed before the new
    /// connect starts.
    /// </summary>
    public static void ReconnectSvr()
    {
        if (ServerIP == null || string.Empty.Equals(ServerIP))
        {
            return;
        }
        CloseSocket();

        string strUrl = "ws://" + ServerIP + ":" + ServerPort;
        MessageSocket.Connect(strUrl, false);
        _socketConnectStatus = enConnectStatus.enConnectStatus_Connecting;
    }

    /// <summary>
    /// The order matters: the poll runs first so that its results are seen by the checks that
    /// follow in the same call.
    /// </summary>
    public static void UpdateSocketMessage()
    {
        MessageSocket.Poll();
        dealRevertGameTimer();
        // While waiting for the reconnect-login result, the heartbeat timestamp is kept current so
        // that no heartbeat fires the moment waiting ends. Outside the login state, the rest of
        // the update is skipped.
        if (bNeedReConnect)
        {
            lastHeartBeatTimeRecord = Time.realtimeSinceStartup;
            if (ClientStateMachine.GetLastState() != "CStateLogin")
            {
                if (Time.realtimeSinceStartup > goToLogin)
                {
                    Debug.LogError("goToLogin:" + goToLogin + ":" + Time.realtimeSinceStartup);
                    bNeedReConnect = false;
                    PageManager.ClosePage(PageManager.WaitTipsPagePath);
                    ClientStateMachine.ChangeState("CStateLogin", false);
                }
                return;
            }
            else
            {
                // In the login state the wait is no longer relevant, so the flag is simply
                // dropped.
                bNeedReConnect = false;
            }
        }
        if (isReconnect)
        {
            if (GetConnectStatus() != enConnectStatus.enConnectStatus_Connected)
            {
                // The deadline is pushed forward on every expiry, including after the attempt
                // limit is reached. In the login state the loop therefore keeps ticking without
                // reconnecting.
                if (Time.realtimeSinceStartup > reconnectTime)
                {
                    reconnectTime = Time.realtimeSinceStartup + reconnectTimeout;
                    if (reconnectCount > 2)
                    {
                        if ("CStateLogin" != ClientStateMachine.GetLastState())
                        {
                            PageManager.ClosePage(PageManager.WaitTipsPagePath);
                            LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_RECONNECT_FAIL_TO_LOGIN_PAGE);

                            ClientStateMachine.ChangeState("CStateLogin", false);
                        }
                    }
                    else
                    {
                        // Each expiry below the limit adds one attempt, and returning skips the
                        // rest of this update.
                        reconnectCount++;

                        GameSocketManager.ReconnectSvr();
                        return;
                    }
                }
            }
        }
        else
        {
            // The check needs at least one received message (a positive timestamp) and a state
            // other than login. The wait-tips page is opened only if it is not already showing.
            if (lastGetHeartBeatTime > 0 && Time.realtimeSinceStartup > lastGetHeartBeatTime + heartbeatTimeout
                && ClientStateMachine.GetLastState() != "CStateLogin")
            {
                if (!PageManager.IsPageOpen(System.IO.Path.GetFileName(PageManager.WaitTipsPagePath)))
                {
                    PageManager.OpenPage(PageManager.WaitTipsPagePath, false);
                }
                Debug.Log("lastGetHeartBeatTime" + lastGetHeartBeatTime + ":" + Time.realtimeSinceStartup);
                StartReconnect(true);
                return;
            }

            if (GetConnectStatus() == enConnectStatus.enConnectStatus_Connected)
            {
                // Heartbeats are sent only while connected, at most one every heartbeatTime
                // seconds.
                if (Time.realtimeSinceStartup > lastHeartBeatTimeRecord + heartbeatTime)
                {
                    lastHeartBeatTimeRecord = Time.realtimeSinceStartup;
                    SendHeartBeat();
                }
            }
        }
    }

}

/// <summary>
/// Pairs a command id with its raw JSON text. Parse deserializes that text with JsonUtility and
/// returns a new object on each call.
/// </summary>
public class JsonTextMessage
{
    public CommandId Command;
    public string Json;

    public JsonTextMessage()
    {

    }

    public T Parse<T>()
    {
        return JsonUtility.FromJson<T>(Json);
    }
}
