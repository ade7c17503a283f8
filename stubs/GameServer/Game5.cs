// Part of the plain stand-in of the game server (not the real server).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

namespace GameServer
{
    /// <summary>The domino table (game "5"): its room-enter answer, and sitting down at a chair with coins taken from the account.</summary>
    public static class Game5
    {
        public const int SitDownCmd = 12;
        /// <summary>Text key of the client's text table: the chair is taken.</summary>
        public const string ChairTaken = "1210";

        /// <summary>The members seated in each room, by chair.</summary>
        static readonly ConditionalWeakTable<Room, SortedDictionary<int, JsonObject>> seats = new ConditionalWeakTable<Room, SortedDictionary<int, JsonObject>>();

        public static void Register(Handlers h)
        {
            Lobby.EnterBodies["5"] = Enter;
        }

        static void Enter(State st, Room room, Account a, JsonObject body)
        {
            JsonObject fix = new JsonObject { ["minGold"] = room.MinCoin, ["maxGold"] = room.MaxCoin };
            body["roomInfo"] = new JsonObject { ["fixRoomPrivate"] = fix.ToJsonString() };
            body["memberlist"] = new JsonArray(seats.GetOrCreateValue(room).Values.Select(m => m.DeepClone()).ToArray());
            long b = room.SmallBlind;
            body["dominoRoom"] = new JsonObject
            {
                ["maxPlayer"] = room.MaxPlayers, ["button"] = 0, ["baseBet"] = b, ["turnTime"] = 15000,
                ["jackpotTiers"] = new JsonArray((JsonNode)(b * 5), b * 10, b * 20),
            };
        }

        /// <summary>A free chair of the room the account is in, with takeCoin between the room's minimum and its maximum or the account's coins.</summary>
        internal static JsonObject SitDown(JsonObject req, Session s)
        {
            JsonObject b = req["body"] as JsonObject ?? new JsonObject();
            Account a = null;
            if (s.Account != null) s.State.Accounts.TryGetValue(s.Account, out a);
            Room room = a?.InRoom;
            int chair = b["chair"]?.GetValue<int>() ?? -1;
            long take = b["takeCoin"]?.GetValue<long>() ?? 0;
            SortedDictionary<int, JsonObject> taken = room == null ? null : seats.GetOrCreateValue(room);
            string error = room == null || room.GameId != (string)b["gameid"] || room.Id != (string)b["roomid"] ? Lobby.RoomNotExist
                : chair < 0 || chair >= room.MaxPlayers || taken.ContainsKey(chair) || taken.Values.Any(m => (string)m["id"] == a.Id) ? ChairTaken
                : take < room.MinCoin || take > Math.Min(room.MaxCoin, a.Coin) ? Lobby.CoinNotEnough : null;
            if (error != null) return new JsonObject { ["cmd"] = SitDownCmd, ["body"] = new JsonObject { ["result"] = false, ["errmsg"] = error } };
            a.Coin -= take;
            JsonObject member = new JsonObject { ["id"] = a.Id, ["name"] = a.Nick ?? a.Name, ["chair"] = chair, ["jetton"] = take };
            taken[chair] = member;
            s.Send(new JsonObject { ["cmd"] = 5, ["body"] = new JsonObject { ["coin"] = a.Coin } }.ToJsonString()).Wait();
            return new JsonObject { ["cmd"] = SitDownCmd, ["body"] = new JsonObject { ["result"] = true, ["member"] = member.DeepClone() } };
        }
    }
}
