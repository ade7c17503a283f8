using System;
using System.Collections.Generic;
using ClientProto;
using UnityEngine;

/// <summary>An emoji of the chat config: mID picks its sprite and is what is sent.</summary>
[Serializable]
public class ChatEmojItem
{
    public int mID;
}

/// <summary>A quick phrase of the chat config: mLocID is the KEY of its text.</summary>
[Serializable]
public class ChatCommonItem
{
    public int mLocID;
}

/// <summary>The table chat of every game: the emoji and phrases a game offers, sending a line and handing on the lines received.</summary>
public partial class LobbyManager
{
    [Serializable]
    private class ChatGameConfig
    {
        public string gameid;
        public ChatEmojItem[] emojis = new ChatEmojItem[0];
        public ChatCommonItem[] phrases = new ChatCommonItem[0];
    }

    [Serializable]
    private class ChatConfig
    {
        public ChatGameConfig[] games = new ChatGameConfig[0];
    }

    private const string CHAT_CONFIG = "Config/ChatConfig";
    private ChatConfig mChatConfig;

    private ChatGameConfig GetChatConfig(string gameId)
    {
        if (mChatConfig == null)
        {
            mChatConfig = JsonUtility.FromJson<ChatConfig>(Resources.Load<TextAsset>(CHAT_CONFIG).text);
        }
        foreach (ChatGameConfig config in mChatConfig.games)
        {
            if (config.gameid == gameId)
            {
                return config;
            }
        }
        return new ChatGameConfig();
    }

    /// <summary>The emoji a game's chat page offers.</summary>
    public List<ChatEmojItem> GetChatEmotionItems(string gameId)
    {
        return new List<ChatEmojItem>(GetChatConfig(gameId).emojis);
    }

    /// <summary>The quick phrases a game's chat page offers.</summary>
    public List<ChatCommonItem> GetChatCommonItems(string gameId)
    {
        return new List<ChatCommonItem>(GetChatConfig(gameId).phrases);
    }

    /// <summary>Sends a chat line to the table of the room the player is in: an emoji's id (isEmoj) or a text.</summary>
    public void SendChatMsg(bool isEmoj, string content)
    {
        CS_CMD_CHAT request = new CS_CMD_CHAT();
        request.cmd = (int)CommandId.CMD_CHAT;
        request.body = new CS_CMD_CHAT_body();
        request.body.gameid = GetCurrentGameId();
        request.body.isEmoj = isEmoj;
        request.body.content = content;
        GameSocketManager.Send(JsonUtility.ToJson(request), false);
    }

    /// <summary>A line someone at the table sent goes to the game's page as GlobalEvent.ChatMessage (an SC_CMD_CHAT_body).</summary>
    private void OnChatMessage(JsonTextMessage message)
    {
        GlobalEventNotify.GetInstance().Notify((int)GlobalEvent.ChatMessage, message.Parse<SC_CMD_CHAT>().body);
    }
}
