using System;

/// <summary>The lottery's (game 40) JSON messages, as JsonUtility writes and reads them.</summary>
namespace LotteryProto
{
    /// <summary>The play types, numbered as the room types of the bet games.</summary>
    public enum PlayType
    {
        BigSmall2Value = 1, BigSmall3Value, Colo1_4Value, Colo1_3_4_5Value, Colo1_2_3_4_5_6Value, ColoMore1_6Value, Animal1_2_3_4Value,
        DXDSValue, BaseValue, BigSmallDSValue, BigSmallHeadTailValue, LimitValue, Combination1Value, ClickValue
    }

    /// <summary>The lotteries (the room's country type).</summary>
    public enum GameType
    {
        china4DValue = 1, indo1lottery_2D_L3DValue, kor2D3DLotteryValue, singaporeValue, sgp49Value, indo2lottery_2D_L3DValue
    }

    /// <summary>The lottery's status: the room-enter body's fixRoomPrivate.</summary>
    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public int logicSeq;
        public int countryType;
        public string gameUniqueId;
        public string dateStr;
        public oneRoom[] roomLists = new oneRoom[0];
    }

    /// <summary>One bet game: its type, when its bets close, its odds (scaled by 10000) and discount.</summary>
    [Serializable]
    public class oneRoom
    {
        public int roomType;
        public string closeTime;
        public roomOdds[] odds = new roomOdds[0];
        public specialOdds[] specailOdds = new specialOdds[0];
        public roomDisc disc = new roomDisc();
    }

    [Serializable]
    public class roomOdds
    {
        public int betType;
        public int odds;
    }

    [Serializable]
    public class specialOdds
    {
        public int betType;
        public specialDetail[] detail = new specialDetail[0];
    }

    [Serializable]
    public class specialDetail
    {
        public string specalNum;
        public int odds;
    }

    [Serializable]
    public class roomDisc
    {
        public int disc_normal;
    }

    /// <summary>A bet sent: the game, the bet type (the room type or an option's code), the number and the amount.</summary>
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public int roomType;
        public int countryType;
        public string gameUniqueId;
        public int betType;
        public int betNum;
        public long money;
    }

    /// <summary>The answer to a bet (game sub-command 1).</summary>
    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public bool isOk;
        public string error;
        public int logicSeq;
        public int countryType;
        public int roomType;
        public int betNum;
        public long money;
        public int odds;
    }

    [Serializable]
    public class SC_SEND_BET
    {
        public SC_SUBS_SEND_BET body;
    }

    /// <summary>A player leaves the room for the lobby (game sub-command 12); jetton is his coin.</summary>
    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public bool result;
        public string levelPlayerId;
        public long jetton;
        public string reason;
    }

    [Serializable]
    public class SC_ROOM_BACKLOBBY
    {
        public SC_SUBS_ROOM_BACKLOBBY body;
    }
}
