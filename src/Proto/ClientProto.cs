/*
 * Holds the lobby's JSON messages as JsonUtility reads and writes them: CS_ types are requests and
 * SC_ types are answers or pushes. Each message has a cmd number at the top level, and most wrap
 * their payload in a separate _body class. Game traffic travels inside CS_CMD_GAME_MESSAGE as a
 * JSON string that each game's proto parses with its own types. SC_CMD_ROOM_ENTER_body is partial:
 * the game files add their own fields to it, so one room-enter answer fits every game.
 */
using System;

/// <summary>The lobby's JSON messages, as JsonUtility writes and reads them.</summary>
namespace ClientProto
{
    [Serializable]
    public class CS_HEARTBEAT
    {
        /// <summary>
        /// Heartbeat fields sit at the top level, with no body.
        /// </summary>
        public int cmd;
        public int logicSeq;
        /// <summary>
        /// An int rather than a bool, so it is written as a number.
        /// </summary>
        public int isInRoom;
    }

    [Serializable]
    public class CS_CMD_REVERT_GAME
    {
        public int cmd;
    }

    [Serializable]
    public class CS_CMD_RECONNECT_LOGIN
    {
        public int cmd;
        /// <summary>
        /// Sends the player's id and token to resume a session; the answer holds only result.
        /// </summary>
        public CS_CMD_RECONNECT_LOGIN_body body;
    }

    [Serializable]
    public class CS_CMD_RECONNECT_LOGIN_body
    {
        public string gameid;
        public string playerId;
        public string token;
    }

    [Serializable]
    public class SC_CMD_RECONNECT_LOGIN
    {
        public int cmd;
        public SC_CMD_RECONNECT_LOGIN_body body;
    }

    [Serializable]
    public class SC_CMD_RECONNECT_LOGIN_body
    {
        public bool result;
    }

    [Serializable]
    public class CS_CMD_GAME_MESSAGE
    {
        /// <summary>
        /// Shares this envelope shape with SC_CMD_GAME_MESSAGE, which reuses
        /// CS_CMD_GAME_MESSAGE_body, so both directions carry the payload the same way.
        /// </summary>
        public int cmd;
        public string gameid;
        /// <summary>
        /// Picks the game's own message, and with it the type the privatedata string is parsed as.
        /// </summary>
        public int subcmd;
        public CS_CMD_GAME_MESSAGE_body body;
    }

    [Serializable]
    public class CS_CMD_GAME_MESSAGE_body
    {
        /// <summary>
        /// Holds a JSON string, not an object. The game's message is serialized to a string first
        /// and then wrapped, and it is parsed in two steps on the way in.
        /// </summary>
        public string privatedata;
    }

    [Serializable]
    public class CS_LANGUAGE_CHOOSE
    {
        /// <summary>
        /// Has no body: the language sits next to cmd.
        /// </summary>
        public int cmd;
        public string language;
    }

    [Serializable]
    public class CS_CMD_LOGIN
    {
        public int cmd;
        public CS_CMD_LOGIN_body body;
    }

    [Serializable]
    public class CS_CMD_LOGIN_body
    {
        public string account;
        public string password;
        public int version;
        /// <summary>
        /// Sent with the login; the answer has no matching field.
        /// </summary>
        public bool isLoginTwice;
        public string deviceToken;
        public string appId;
        public bool website;
        public string media;
        public string language;
    }

    [Serializable]
    public class AccountBaseInfo
    {
        public string id;
        public string token;
        public string name;
        /// <summary>
        /// The account's balance as a long. SC_CMD_ASSET_CHG_body later gives the new value in the
        /// same unit.
        /// </summary>
        public long coin;
        public string icon;
    }

    [Serializable]
    public class SC_CMD_ASSET_CHG
    {
        public int cmd;
        public SC_CMD_ASSET_CHG_body body;
    }

    [Serializable]
    public class SC_CMD_ASSET_CHG_body
    {
        /// <summary>
        /// Gives the whole new balance, not a change to add.
        /// </summary>
        public long coin;
    }

    [Serializable]
    public class CS_CMD_CHANGE_PROFILE
    {
        public int cmd;
        public CS_CMD_CHANGE_PROFILE_body body;
    }

    [Serializable]
    public class CS_CMD_CHANGE_PROFILE_body
    {
        public string name;
        public string icon;
    }

    [Serializable]
    public class SC_CMD_CHANGE_PROFILE
    {
        public int cmd;
        public SC_CMD_CHANGE_PROFILE_body body;
    }

    [Serializable]
    public class SC_CMD_CHANGE_PROFILE_body
    {
        /// <summary>
        /// When result is false, errmsg explains it; name and icon give the profile the answer
        /// reports.
        /// </summary>
        public bool result;
        public string errmsg;
        public string name;
        public string icon;
    }

    [Serializable]
    public class CS_CMD_CHANGE_PASSWORD
    {
        public int cmd;
        public CS_CMD_CHANGE_PASSWORD_body body;
    }

    [Serializable]
    public class CS_CMD_CHANGE_PASSWORD_body
    {
        public string oldPassword;
        public string newPassword;
    }

    [Serializable]
    public class SC_CMD_CHANGE_PASSWORD
    {
        public int cmd;
        public SC_CMD_CHANGE_PASSWORD_body body;
    }

    [Serializable]
    public class SC_CMD_CHANGE_PASSWORD_body
    {
        public bool result;
        public string errmsg;
    }

    [Serializable]
    public class MailItem
    {
        public string mailid;
        public string title;
        /// <summary>
        /// A string, shown as sent, with no date parsing.
        /// </summary>
        public string date;
        public string information;
        /// <summary>
        /// Mirrors the isRead flag that CS_CMD_READ_MAIL_body sets.
        /// </summary>
        public bool isReaded;
    }

    [Serializable]
    public class CS_CMD_QUERY_MAILBOX
    {
        public int cmd;
        public CS_CMD_QUERY_MAILBOX_body body;
    }

    [Serializable]
    public class CS_CMD_QUERY_MAILBOX_body
    {
        /// <summary>
        /// Echoed back in SC_CMD_QUERY_MAILBOX_body, so an answer can be matched to the list asked
        /// for.
        /// </summary>
        public bool isInBox;
    }

    [Serializable]
    public class SC_CMD_QUERY_MAILBOX
    {
        public int cmd;
        public SC_CMD_QUERY_MAILBOX_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_MAILBOX_body
    {
        public bool isInBox;
        /// <summary>
        /// Can be null if the server leaves it out, since the field has no initializer.
        /// </summary>
        public MailItem[] mailList;
    }

    [Serializable]
    public class CS_CMD_READ_MAIL
    {
        public int cmd;
        public CS_CMD_READ_MAIL_body body;
    }

    [Serializable]
    public class CS_CMD_READ_MAIL_body
    {
        public bool isRead;
        public string mailId;
    }

    [Serializable]
    public class SC_CMD_READ_MAIL
    {
        public int cmd;
        public SC_CMD_READ_MAIL_body body;
    }

    [Serializable]
    public class SC_CMD_READ_MAIL_body
    {
        public bool result;
        public string errmsg;
        /// <summary>
        /// Echoes the request's isRead and mailId, so the mail to update can be found without
        /// keeping the request.
        /// </summary>
        public bool isRead;
        public string mailId;
    }

    [Serializable]
    public class CS_CMD_SEND_MAIL
    {
        public int cmd;
        public CS_CMD_SEND_MAIL_body body;
    }

    [Serializable]
    public class CS_CMD_SEND_MAIL_body
    {
        public string target;
        public string title;
        public string information;
    }

    [Serializable]
    public class SC_CMD_SEND_MAIL
    {
        public int cmd;
        public SC_CMD_SEND_MAIL_body body;
    }

    [Serializable]
    public class SC_CMD_SEND_MAIL_body
    {
        public bool result;
        public string errmsg;
    }

    [Serializable]
    public class SC_CMD_BROADCAST
    {
        public int cmd;
        public SC_CMD_BROADCAST_body body;
    }

    [Serializable]
    public class SC_CMD_BROADCAST_body
    {
        public string content;
    }

    [Serializable]
    public class CS_CMD_ROOM_LIST
    {
        public int cmd;
        public CS_CMD_ROOM_LIST_body body;
    }

    [Serializable]
    public class CS_CMD_ROOM_LIST_body
    {
        public string gameid;
        public int roomType;
    }

    [Serializable]
    public class SC_CMD_LOGIN
    {
        public int cmd;
        public SC_CMD_LOGIN_body body;
    }

    [Serializable]
    public class SC_CMD_LOGIN_body
    {
        /// <summary>
        /// Like the other answers with result and errmsg, errmsg gives the reason when result is
        /// false; data holds the account on success.
        /// </summary>
        public bool result;
        public string errmsg;
        public AccountBaseInfo data;
        public string gameDownloadUrlBase;
        public bool isShowCashier;
        public bool isShowChat;
        public bool isShowChat_game5;
        /// <summary>
        /// Ids of the games the lobby offers; newIconGameId is a separate list.
        /// </summary>
        public int[] gameId;
        public bool isChips;
        public int[] newIconGameId;
        public int centerGameId;
        public string logoUrl;
        public string updateUrl;
    }

    [Serializable]
    public class CS_CMD_REGISTER
    {
        public int cmd;
        public CS_CMD_REGISTER_body body;
    }

    [Serializable]
    public class CS_CMD_REGISTER_body
    {
        public string account;
        public string password;
        public string email;
        public string phone;
        public bool website;
        public string appid;
        public int version;
        public string media;
        public string language;
    }

    [Serializable]
    public class SC_CMD_REGISTER
    {
        public int cmd;
        public SC_CMD_REGISTER_body body;
    }

    [Serializable]
    public class SC_CMD_REGISTER_body
    {
        public bool result;
        public string errmsg;
    }

    [Serializable]
    public class SC_CMD_GAMELIST
    {
        public int cmd;
        public SC_CMD_GAMELIST_body body;
    }

    [Serializable]
    public class SC_CMD_GAMELIST_body
    {
    }

    [Serializable]
    public class SC_CMD_SERVERLIST
    {
        public int cmd;
        public SC_CMD_SERVERLIST_body body;
    }

    [Serializable]
    public class SC_CMD_SERVERLIST_body
    {
    }

    [Serializable]
    public class CS_CMD_QUERY_CURRENTFIXROOM
    {
        public int cmd;
        public CS_CMD_QUERY_CURRENTFIXROOM_body body;
    }

    [Serializable]
    public class CS_CMD_QUERY_CURRENTFIXROOM_body
    {
        public string gameid;
    }

    [Serializable]
    public class SC_CMD_QUERY_CURRENTFIXROOM
    {
        public int cmd;
        public SC_CMD_QUERY_CURRENTFIXROOM_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_CURRENTFIXROOM_body
    {
        /// <summary>
        /// When false, gameid and roomid are not meant to be read.
        /// </summary>
        public bool isInRoom;
        public string gameid;
        public string roomid;
    }

    [Serializable]
    public class CS_GET_URL_AD
    {
        public int cmd;
        public string appId;
    }

    [Serializable]
    public class SC_GET_URL_AD
    {
        public int cmd;
        /// <summary>
        /// A flat answer with no body: isShow says whether to show url.
        /// </summary>
        public bool isShow;
        public string url;
    }

    [Serializable]
    public class CS_CMD_RULES_NEWS
    {
        public int cmd;
        public CS_CMD_RULES_NEWS_body body;
    }

    [Serializable]
    public class CS_CMD_RULES_NEWS_body
    {
        /// <summary>
        /// Selects rules or news; the answer echoes it in isRules.
        /// </summary>
        public bool isRules;
    }

    [Serializable]
    public class SC_CMD_RULES_NEWS
    {
        public int cmd;
        public SC_CMD_RULES_NEWS_body body;
    }

    [Serializable]
    public class SC_CMD_RULES_NEWS_body
    {
        public bool result;
        public bool isRules;
        public string content;
    }

    [Serializable]
    public class CS_CMD_ROOM_ENTER
    {
        public int cmd;
        public CS_CMD_ROOM_ENTER_body body;
    }

    [Serializable]
    public class CS_CMD_ROOM_ENTER_body
    {
        public string gameid;
        public string roomid;
        /// <summary>
        /// A long, like CS_CMD_SITDOWN_body.takeCoin.
        /// </summary>
        public long takeCoin;
    }

    [Serializable]
    public class SC_CMD_ROOM_ENTER
    {
        public int cmd;
        public SC_CMD_ROOM_ENTER_body body;
    }

    [Serializable]
    public partial class SC_CMD_ROOM_ENTER_body
    {
        /// <summary>
        /// These four fields are common to every game. The game files add more fields to this
        /// partial class, such as memberlist, chips or dominoRoom. JsonUtility fills only the
        /// fields present in the JSON, so fields of other games keep their defaults, for example an
        /// empty memberlist or a null chips.
        /// </summary>
        public bool result;
        public string errmsg;
        public string gameid;
        public string roomid;
    }
}
