// Part of the plain stand-in of the game server (not the real server).
using System.Text.Json.Nodes;

namespace GameServer
{
    /// <summary>The Five Dragon slot's room: its bets, in tenths, from its stakes; a win may be gambled.</summary>
    public static class Game17
    {
        public static void Register()
        {
            Lobby.EnterBodies["17"] = (state, room, account, body) =>
            {
                body["dragonBets"] = new JsonArray(room.SmallBlind, room.SmallBlind * 2, room.SmallBlind * 5, room.SmallBlind * 10);
                body["dragonRatioGame"] = true;
            };
        }
    }
}
