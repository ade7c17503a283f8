// Part of the plain stand-in of the game server (not the real server).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    /// <summary>
    /// Game 6: one player a room plays the machine (the first to enter it), later ones watch. The
    /// room list tells who plays each room; the room enter gives the role, the exchange (10 cash a
    /// chip, a unit of the room's small blind) and the chips in the machine (none on entering).
    /// </summary>
    public static class Game6
    {
        public static readonly Dictionary<Room, string> Players = new Dictionary<Room, string>();

        public static void Register(Handlers h)
        {
            h.Register(7, (req, s) =>
            {
                JsonObject list = Lobby.RoomList(req, s);
                foreach (JsonObject row in list["body"]["rooms"].AsArray())
                {
                    Room room = s.State.Rooms.FirstOrDefault(r => r.GameId == "6" && r.Id == row["roomId"].GetValue<string>());
                    if (room == null) continue;
                    string player;
                    Players.TryGetValue(room, out player);
                    Account a = player == null ? null : s.State.Accounts.GetValueOrDefault(player);
                    row["controlSeatName"] = a == null ? string.Empty : a.Nick ?? a.Name;
                    row["jackpot"] = 0;
                    row["gameHistory"] = new JsonArray();
                }
                return list;
            });
            Lobby.EnterBodies["6"] = (state, room, account, body) =>
            {
                if (!Players.ContainsKey(room)) Players[room] = account.Name;
                body["role"] = Players[room] == account.Name ? 0 : 1;
                body["ratio"] = 10;
                body["unit"] = room.SmallBlind;
                body["credit"] = 0;
            };
        }
    }
}
