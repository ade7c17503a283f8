/// <summary>Command numbers of the client's messages, as the client sends them; a reply carries its request's number.</summary>
public enum CommandId
{
    CMD_LOGIN = 1,
    CMD_REGISTER = 2,
    CMD_GAMELIST = 3,
    CMD_SERVERLIST = 4,
    CMD_ASSET_CHG = 5,
    CMD_ROOM_ENTER = 6,
    CMD_ROOM_LIST = 7,
    CMD_CHANGE_PROFILE = 8,
    CMD_CHANGE_PASSWORD = 9,
    CMD_RECONNECT_LOGIN = 0x34,
    CMD_GAME_MESSAGE = 10,
    CMD_BROADCAST = 11,
    CMD_SITDOWN = 12,
    CMD_CHAT = 13,
    CMD_JACKPOT_PUSH = 14,
    CMD_QUERY_MAILBOX = 39,
    CMD_READ_MAIL = 40,
    CMD_SEND_MAIL = 41,
    CMD_QUERY_CURRENTFIXROOM = 46,
    CMD_QUERY_GAMEHISTORY = 49,
    CMD_QUERY_RULES_NEWS = 66,
    CMD_GET_URL_AD = 83,
}

public enum enConnectStatus
{
    enConnectStatus_DisConnected,
    enConnectStatus_Connecting,
    enConnectStatus_Connected,
}
