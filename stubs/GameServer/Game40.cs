// Part of the plain stand-in of the game server (not the real server).
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    /// <summary>The lottery (game 40): the room-enter answer carries its status (period, bet games, odds, discounts) in roomInfo.</summary>
    public static class Game40
    {
        // A bet game: its room type (4D is 0, the type a client with no saved preference asks for), then the bet codes its odds are for (a number game's code is its type).
        static readonly int[][] BetGames = { new[] { 0, 0 }, new[] { 3, 3 }, new[] { 7, 7 }, new[] { 8, 601, 602 }, new[] { 9, 701, 702, 703, 704 }, new[] { 11, 901, 902 }, new[] { 12, 1001, 1002, 1003 } };

        public static void Register()
        {
            Lobby.EnterBodies["40"] = (state, room, account, body) =>
            {
                JsonArray games = new JsonArray();
                foreach (int[] g in BetGames)
                {
                    bool number = g[0] < 8;
                    games.Add(new JsonObject
                    {
                        ["roomType"] = g[0],
                        ["closeTime"] = (11 + 4 * room.Type) + ":30",
                        ["odds"] = new JsonArray(g.Skip(1).Select(c => (JsonNode)new JsonObject { ["betType"] = c, ["odds"] = number ? 900000 + 10000 * c : 19000 + 100 * (c % 100) }).ToArray()),
                        ["disc"] = new JsonObject { ["disc_normal"] = number ? 2500 : 0 },
                    });
                }
                JsonObject status = new JsonObject
                {
                    ["logicSeq"] = 0, ["countryType"] = room.Type + 1, ["gameUniqueId"] = DateTime.Now.ToString("yyyyMMdd") + "-" + room.Id,
                    ["dateStr"] = DateTime.Now.ToString("yyyy-MM-dd"), ["roomLists"] = games,
                };
                body["roomInfo"] = new JsonObject { ["fixRoomPrivate"] = status.ToJsonString() };
            };
        }
    }
}
