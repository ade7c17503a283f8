// Part of the plain stand-in of the game server (not the real server).
using System.Text.Json.Nodes;

namespace GameServer
{
    /// <summary>The roulette room's table in the room-enter answer: rooms 1, 2, 3 have the 24, 36 and 50 layouts.</summary>
    public static class Game7
    {
        public static void Register()
        {
            Lobby.EnterBodies["7"] = (state, room, account, body) =>
            {
                body["tableType"] = room.Type == 0 ? 24 : room.Type == 1 ? 36 : 50;
                body["chips"] = new JsonArray(1000, 5000, 10000, 50000, 100000, 500000);
                body["minBet"] = room.SmallBlind * 100;
                body["maxBet"] = room.MaxCoin;
            };
        }
    }
}
