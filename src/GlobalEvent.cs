/// <summary>The events GlobalEventNotify carries; each is a slot of its table.</summary>
public enum GlobalEvent
{
    CUR_LANGUAGE_CHANGE,
    SC_LOGINSUCC,
    UpdataAccountCoin,
    OnProfileChange,
    RoomStatus,
    DebugRevert,
    DownLinkReconnect,
    Game4Event,
    Game4SitDown,
    Game4Jackpot,
    GameHistory,
    ChatMessage,
}

/// <summary>A listener of a GlobalEventNotify event: the event's id and its payload.</summary>
public delegate void GlobalEventHandler(int eventId, object param);
