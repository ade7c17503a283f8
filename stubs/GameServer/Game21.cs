// Part of the plain stand-in of the game server (not the real server).
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    /// <summary>Game 21 (BirdsParty): the room's table in the room-enter answer.</summary>
    public static class Game21
    {
        public static void Register()
        {
            // Bets from the room's stake up; one chip a coin; the first of three levels.
            Lobby.EnterBodies["21"] = (state, room, account, body) => body["game21"] = new JsonObject
            {
                ["bets"] = new JsonArray(new[] { 1, 2, 5, 10, 20 }.Select(m => (JsonNode)(m * room.SmallBlind)).ToArray()),
                ["chipsRate"] = 1, ["level"] = 1, ["maxLevel"] = 3,
            };
        }
    }
}
