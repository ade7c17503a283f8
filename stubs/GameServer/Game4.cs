// Part of the plain stand-in of the game server (not the real server).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    /// <summary>
    /// The Texas hold'em table (game "4"): its room-enter answer, sit-downs, the hands it pushed as
    /// the history, and the table chat of every game. Hands themselves are pushed from the console.
    /// </summary>
    public static class Game4
    {
        /// <summary>A taken seat of a room.</summary>
        class Seat
        {
            public string Id, Name, Icon;
            public long Jetton;
        }

        static readonly Dictionary<Room, Dictionary<int, Seat>> seats = new Dictionary<Room, Dictionary<int, Seat>>();
        static readonly Dictionary<Room, int> sequences = new Dictionary<Room, int>();

        public static void Register(Handlers h)
        {
            Lobby.EnterBodies["4"] = Enter;
            h.Register(13, Chat);
            h.Register(49, History);
        }

        static Dictionary<int, Seat> Seats(Room room)
        {
            lock (seats)
            {
                if (!seats.ContainsKey(room)) seats[room] = new Dictionary<int, Seat>();
                return seats[room];
            }
        }

        /// <summary>The table's next logic sequence: past its own and past every one pushed.</summary>
        static int NextSeq(State st, Room room)
        {
            int seq;
            lock (sequences) sequences.TryGetValue(room, out seq);
            foreach (JsonObject m in Pushed(st))
            {
                JsonObject data = Data(m);
                seq = Math.Max(seq, data?["logicSeq"]?.GetValue<int>() ?? m["body"]?["logicSeq"]?.GetValue<int>() ?? 0);
            }
            lock (sequences) sequences[room] = seq + 1;
            return seq + 1;
        }

        static IEnumerable<JsonObject> Pushed(State st)
        {
            string[] all;
            lock (st.Pushed) all = st.Pushed.ToArray();
            foreach (string json in all)
            {
                JsonObject m = null;
                try { m = JsonNode.Parse(json) as JsonObject; } catch (System.Text.Json.JsonException) { }
                if (m != null) yield return m;
            }
        }

        /// <summary>The game message's data (its privatedata) when it is one of game 4's.</summary>
        static JsonObject Data(JsonObject m)
        {
            if ((m["cmd"]?.GetValue<int>() ?? 0) != 10 || m["gameid"]?.GetValue<string>() != "4") return null;
            string text = m["body"]?["privatedata"]?.GetValue<string>();
            return text == null ? null : JsonNode.Parse(text) as JsonObject;
        }

        static int SubCmd(JsonObject m) => m["subcmd"]?.GetValue<int>() ?? 0;

        static JsonObject Member(int chair, Seat s) => new JsonObject { ["id"] = s.Id, ["name"] = s.Name, ["icon"] = s.Icon, ["chair"] = chair, ["jetton"] = s.Jetton };

        /// <summary>The room's rules, its seated players, the jackpot (as last pushed) and a table with no hand running.</summary>
        static void Enter(State st, Room room, Account a, JsonObject body)
        {
            JsonObject fix = new JsonObject
            {
                ["minGold"] = room.MinCoin, ["maxGold"] = room.MaxCoin, ["smallBlind"] = room.SmallBlind, ["bigBlind"] = room.SmallBlind * 2,
                ["maxPlayer"] = room.MaxPlayers, ["roomType"] = room.Type, ["jackpotPrices"] = new JsonArray(room.SmallBlind, room.SmallBlind * 2, room.SmallBlind * 5),
            };
            body["roomInfo"] = new JsonObject { ["fixRoomPrivate"] = fix.ToJsonString() };
            JsonArray members = new JsonArray();
            lock (seats) foreach (var kv in Seats(room)) members.Add(Member(kv.Key, kv.Value));
            body["memberlist"] = members;
            long jackpot = 1000000;
            foreach (JsonObject m in Pushed(st)) if ((m["cmd"]?.GetValue<int>() ?? 0) == 14) jackpot = m["body"]?["coin"]?.GetValue<long>() ?? jackpot;
            body["jackpot"] = jackpot;
            body["gameStatus"] = new JsonObject { ["logicSeq"] = NextSeq(st, room), ["gameStatus"] = 1, ["button"] = 0 };
        }

        /// <summary>A free chair of the room taken with coins in the room's range that the account has; the coins leave the account.</summary>
        internal static JsonObject SitDown(JsonObject req, Session s)
        {
            JsonObject b = req["body"] as JsonObject ?? new JsonObject();
            Account a = s.Account == null ? null : s.State.Accounts.GetValueOrDefault(s.Account);
            Room room = a?.InRoom;
            int chair = b["chair"]?.GetValue<int>() ?? -1;
            long take = b["takeCoin"]?.GetValue<long>() ?? 0;
            string error = null;
            if (room == null) error = Lobby.RoomNotExist;
            else if (take < room.MinCoin || take > room.MaxCoin || take > a.Coin) error = Lobby.CoinNotEnough;
            else lock (seats) if (chair < 0 || chair >= room.MaxPlayers || Seats(room).ContainsKey(chair) || Seats(room).Values.Any(x => x.Id == a.Id)) error = "1004";
            JsonObject body = new JsonObject { ["result"] = error == null, ["errmsg"] = error ?? string.Empty, ["logicSeq"] = room == null ? 0 : NextSeq(s.State, room) };
            if (error != null)
            {
                body["member"] = new JsonObject { ["id"] = a?.Id, ["name"] = a?.Nick ?? a?.Name, ["chair"] = -1 };
                return new JsonObject { ["cmd"] = 12, ["body"] = body };
            }
            Seat seat = new Seat { Id = a.Id, Name = a.Nick ?? a.Name, Icon = a.Icon, Jetton = take };
            lock (seats) Seats(room)[chair] = seat;
            a.Coin -= take;
            s.Send(new JsonObject { ["cmd"] = 5, ["body"] = new JsonObject { ["coin"] = a.Coin } }.ToJsonString()).Wait();
            body["member"] = Member(chair, seat);
            return new JsonObject { ["cmd"] = 12, ["body"] = body };
        }

        /// <summary>The line goes back to the table, which here is the sender: who sent it and what.</summary>
        static JsonObject Chat(JsonObject req, Session s)
        {
            Account a = s.Account == null ? null : s.State.Accounts.GetValueOrDefault(s.Account);
            JsonObject b = req["body"] as JsonObject ?? new JsonObject();
            return new JsonObject
            {
                ["cmd"] = 13,
                ["body"] = new JsonObject { ["playerid"] = a?.Id, ["name"] = a?.Nick ?? a?.Name, ["icon"] = a?.Icon, ["isEmoj"] = b["isEmoj"]?.DeepClone(), ["content"] = b["content"]?.DeepClone() },
            };
        }

        /// <summary>The hands of game 4 pushed so far, oldest first: each from its start (sub-command 7) to its result (5), with the board, the seats (as taken here or pushed), the account's hole cards and the jackpot buy accepted (6) before it started.</summary>
        static JsonObject History(JsonObject req, Session s)
        {
            Account a = s.Account == null ? null : s.State.Accounts.GetValueOrDefault(s.Account);
            Room room = a?.InRoom ?? s.State.Rooms.First(r => r.GameId == "4");
            Dictionary<string, (int chair, string name, string icon)> known = new Dictionary<string, (int, string, string)>();
            lock (seats) foreach (var kv in Seats(room)) known[kv.Value.Id] = (kv.Key, kv.Value.Name, kv.Value.Icon);
            JsonArray list = new JsonArray();
            JsonObject hand = null;
            JsonArray board = null, mine = null;
            long buy = 0, bought = 0;
            foreach (JsonObject m in Pushed(s.State))
            {
                JsonObject member = (m["cmd"]?.GetValue<int>() ?? 0) == 12 ? m["body"]?["member"] as JsonObject : null;
                if (member != null) known[member["id"]?.GetValue<string>() ?? ""] = (member["chair"]?.GetValue<int>() ?? -1, member["name"]?.GetValue<string>(), member["icon"]?.GetValue<string>());
                JsonObject d = Data(m);
                if (d == null) continue;
                switch (SubCmd(m))
                {
                    case 6:
                        if (d["result"]?.GetValue<bool>() == true) buy = d["jackpotVal"]?.GetValue<long>() ?? 0;
                        break;
                    case 7:
                        hand = d; board = new JsonArray(); mine = new JsonArray(); bought = buy; buy = 0;
                        break;
                    case 1:
                        foreach (JsonNode c in d["cardList"] as JsonArray ?? new JsonArray()) board?.Add(c.DeepClone());
                        break;
                    case 11:
                        mine = d["cardList"]?.DeepClone() as JsonArray;
                        break;
                    case 5:
                        if (hand == null) break;
                        int self = a != null && known.ContainsKey(a.Id) ? known[a.Id].chair : 0;
                        JsonArray members = new JsonArray();
                        foreach (JsonNode p in d["players"] as JsonArray ?? new JsonArray())
                        {
                            string id = p["playerid"]?.GetValue<string>() ?? "";
                            if (!known.ContainsKey(id)) continue;
                            JsonNode cards = p["handCards"] is JsonArray h && h.Count > 0 ? h.DeepClone() : id == a?.Id ? mine?.DeepClone() : new JsonArray();
                            members.Add(new JsonObject { ["iChairId"] = known[id].chair, ["bIsSet"] = true, ["name"] = known[id].name, ["icon"] = known[id].icon, ["handCards"] = cards, ["winJetton"] = p["winJetton"]?.GetValue<long>() ?? 0 });
                        }
                        list.Add(new JsonObject
                        {
                            ["uniqueId"] = hand["gameUniqueId"]?.DeepClone(), ["time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ["roomId"] = int.Parse(room.Id), ["roomType"] = room.Type,
                            ["mxPlayer"] = room.MaxPlayers, ["selfChair"] = self, ["smallBlindCount"] = room.SmallBlind, ["bigBlindCount"] = room.SmallBlind * 2, ["JackPot"] = bought,
                            ["Button"] = hand["button"]?.DeepClone(), ["publicCardList"] = board, ["memList"] = members,
                        }.ToJsonString());
                        hand = null;
                        break;
                }
            }
            return new JsonObject { ["cmd"] = 49, ["body"] = new JsonObject { ["gameid"] = "4", ["Historys"] = list } };
        }
    }
}
