using System;
using UnityEngine;

public static partial class GameSocketManager
{
    /// <summary>The head every message carries: its command, and for a game message its game and sub-command.</summary>
    [Serializable]
    private class MessageHead
    {
        public int cmd;
        public string gameid;
        public int subcmd;
    }

    /// <summary>No server is named: the client stays unconnected, and says so.</summary>
    public static void ToOfflineConnect()
    {
        _socketConnectStatus = enConnectStatus.enConnectStatus_DisConnected;
        Debug.LogError("no server address in the client config: offline");
    }

    /// <summary>
    /// Hands a received text message to the handler registered for its command, or a game
    /// message to the one registered for its game id and sub-command.
    /// </summary>
    static void WebSocketOnMessage(string json)
    {
        Debug.Log("Recv : " + json);
        MessageHead head;
        try
        {
            head = JsonUtility.FromJson<MessageHead>(json);
        }
        catch (Exception e)
        {
            Debug.LogError("bad message: " + e.Message);
            return;
        }
        JsonTextMessage message = new JsonTextMessage();
        message.Command = (CommandId)head.cmd;
        message.Json = json;
        JsonTextStringMsg handler = null;
        if (head.cmd == (int)CommandId.CMD_GAME_MESSAGE)
        {
            if (head.gameid != null && _dict_msg_handle.ContainsKey(head.gameid))
            {
                _dict_msg_handle[head.gameid].TryGetValue(head.subcmd, out handler);
            }
        }
        else
        {
            _dict_jt_handle.TryGetValue(message.Command, out handler);
        }
        if (handler == null)
        {
            Debug.Log("no handler for cmd " + head.cmd + (head.cmd == (int)CommandId.CMD_GAME_MESSAGE ? " game " + head.gameid + " subcmd " + head.subcmd : string.Empty));
            return;
        }
        handler(message);
    }
}
