using System.Collections;
using UnityEngine;

public partial class Boot
{
    /// <summary>
    /// Resources ship with the client, so only the server's address can be newer: with a server
    /// config named in GameSetting it is fetched as the dynamic config.
    /// </summary>
    private void HotUpdate()
    {
        if (GameSetting.mLoadJsonConfigForServer)
        {
            StartCoroutine(ReqDynamicConfig(GameSetting.mLoadJsonConfigForServerUrl));
        }
    }

    /// <summary>
    /// Fetches a config of the client config's shape; its first address becomes the server
    /// address, which wins over the one Connect is given.
    /// </summary>
    private IEnumerator ReqDynamicConfig(string url)
    {
        WWW request = new WWW(url);
        yield return request;
        if (request.error != null)
        {
            Debug.LogError("ReqDynamicConfig " + url + " : " + request.error);
            yield break;
        }
        JosnConfigData config = JsonUtility.FromJson<JosnConfigData>(request.text);
        if (config != null && config.ip_data != null && config.ip_data.Count > 0 && !string.IsNullOrEmpty(config.ip_data[0].ip))
        {
            GameSocketManager.ServerIP = config.ip_data[0].ip;
            GameSocketManager.ServerPort = config.ip_data[0].port;
        }
    }

    /// <summary>Closes the connection and starts the client again from its first state.</summary>
    public void Restart()
    {
        GameSocketManager.CloseSocket();
        PageManager.ClosePage(PageManager.WaitTipsPagePath);
        ClientStateMachine.ChangeState("CStateLaunch");
    }
}
