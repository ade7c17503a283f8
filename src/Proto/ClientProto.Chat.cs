using System;

/// <summary>The table chat every game's chat page sends and shows (cmd 13).</summary>
namespace ClientProto
{
    /// <summary>A chat line: an emoji (content is its id) or a quick phrase or typed text.</summary>
    [Serializable]
    public class CS_CMD_CHAT
    {
        public int cmd;
        public CS_CMD_CHAT_body body;
    }

    [Serializable]
    public class CS_CMD_CHAT_body
    {
        public string gameid;
        public bool isEmoj;
        public string content;
    }

    /// <summary>A chat line someone at the table sent.</summary>
    [Serializable]
    public class SC_CMD_CHAT
    {
        public int cmd;
        public SC_CMD_CHAT_body body;
    }

    [Serializable]
    public class SC_CMD_CHAT_body
    {
        public string playerid;
        public string name;
        public string icon;
        public bool isEmoj;
        public string content;
    }
}
