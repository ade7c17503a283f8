using ClientProto;
using TexaspokerProto;

/// <summary>Whether a seat shows the game view (the local player is seated) or the watch view.</summary>
public enum enPlayerMode
{
    enPlayerMode_Game,
    enPlayerMode_Watch,
}

/// <summary>A table game message of game 4 (GlobalEvent.Game4Event): eventType is its sub-command and one field carries it.</summary>
public class Game4Event
{
    public int eventType;
    public SC_SUBS_SEND_PUBLIC_CARD sendPublicCard;
    public SC_SUBS_BET_RESULT betResult;
    public SC_SUBS_NOTICE_BET noticeBet;
    public SC_SUBS_TURN_END turnEnd;
    public SC_SUBS_GAME_RESULT gameResult;
    public SC_SUBS_GAME_START gameStart;
    public SC_SUBS_UPDATE_POTLIST updatePotList;
    public SC_SUBS_PLAYER_STANDUP playerStandUp;
}

/// <summary>A seat taken (GlobalEvent.Game4SitDown): model is its chair, -1 when the sit-down failed.</summary>
public class Game4SitDownEvent
{
    public int model;
    public SC_CMD_SITDOWN_body member;
}

/// <summary>The jackpot's new amount (GlobalEvent.Game4Jackpot).</summary>
public class Game4JackpotEvent
{
    public SC_CMD_JACKPOT_PUSH jackpotPush;
}
