// Part of the plain stand-in of the game server (not the real server).
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    /// <summary>The lobby's requests, answered from the accounts of the in-memory state.</summary>
    public static class Lobby
    {
        // Text keys of the client's text table, sent as a numeric errmsg.
        public const string PasswordError = "101";
        public const string AccountNotExist = "102";
        public const string AccountExists = "103";
        public const string VersionTooOld = "329";
        public const string CoinNotEnough = "115";
        public const string RoomNotExist = "116";
        public const string TargetNotExist = "121";
        public const string MailNotExist = "122";
        // The games an account has, as the lobby names them ("100" is the lottery, game 40), and the games with rooms.
        public static readonly int[] Games = { 4, 5, 6, 7, 14, 17, 21, 100 };
        public static readonly int[] RoomGames = { 4, 5, 6, 7, 14, 17, 21, 40 };

        /// <summary>What a game adds to the room-enter answer (its table, seats, …), by game id.</summary>
        public static readonly System.Collections.Generic.Dictionary<string, Action<State, Room, Account, JsonObject>> EnterBodies = new System.Collections.Generic.Dictionary<string, Action<State, Room, Account, JsonObject>>();

        public static void Register(Handlers h)
        {
            h.Register(1, Login);
            h.Register(2, Register);
            h.Register(46, QueryCurrentFixRoom);
            h.Register(66, RulesNews);
            h.Register(83, UrlAd);
            h.Register(102, LanguageChoose);
            h.Register(6, RoomEnter);
            h.Register(10, GameMessage);
            h.Register(7, RoomList);
            h.Register(8, ChangeProfile);
            h.Register(9, ChangePassword);
            h.Register(0x34, ReconnectLogin);
            h.Register(39, QueryMailbox);
            h.Register(40, ReadMail);
            h.Register(41, SendMail);
            Game21.Register();
            Game6.Register(h);
            Game7.Register();
            // Sitting down (cmd 12) is the domino's or the Texas table's, by the room's game.
            h.Register(12, (req, s) => ((string)req["body"]?["gameid"] == "5" ? Game5.SitDown(req, s) : Game4.SitDown(req, s)));
            Game17.Register();
            Game40.Register();
            Game5.Register(h);
            Game4.Register(h);
        }

        /// <summary>Three rooms a game, from the smallest stakes up.</summary>
        public static void AddRooms(State st)
        {
            foreach (int g in RoomGames)
                for (int i = 1; i <= 3; i++)
                {
                    long blind = (long)Math.Pow(10, i);
                    st.Rooms.Add(new Room { GameId = g.ToString(), Id = i.ToString(), Type = i - 1, MaxPlayers = g == 5 ? 4 : 9, SmallBlind = blind, MinCoin = blind * 10, MaxCoin = blind * 1000 });
                }
        }

        static Account Me(Session s)
        {
            Account a = null;
            if (s.Account != null) s.State.Accounts.TryGetValue(s.Account, out a);
            return a;
        }

        internal static JsonObject RoomList(JsonObject req, Session s)
        {
            JsonObject b = Body(req);
            string game = Text(b, "gameid");
            int type = b["roomType"]?.GetValue<int>() ?? -10;
            JsonArray rooms = new JsonArray();
            foreach (Room r in s.State.Rooms.Where(r => r.GameId == game && (type == -10 || r.Type == type)))
            {
                rooms.Add(new JsonObject
                {
                    ["roomId"] = r.Id, ["serverType"] = r.Type, ["curPlayerCount"] = r.Players, ["maxPlayerCount"] = r.MaxPlayers,
                    ["smallBlind"] = r.SmallBlind, ["minCoin"] = r.MinCoin, ["maxCoin"] = r.MaxCoin, ["isFastTable"] = false,
                });
            }
            return new JsonObject { ["cmd"] = 7, ["body"] = new JsonObject { ["gameid"] = game, ["rooms"] = rooms } };
        }

        static JsonObject RoomEnter(JsonObject req, Session s)
        {
            JsonObject b = Body(req);
            Account a = Me(s);
            Room room = s.State.Rooms.FirstOrDefault(r => r.GameId == Text(b, "gameid") && r.Id == Text(b, "roomid"));
            string error = room == null ? RoomNotExist : a == null || a.Coin < room.MinCoin ? CoinNotEnough : null;
            if (error != null) return new JsonObject { ["cmd"] = 6, ["body"] = new JsonObject { ["result"] = false, ["errmsg"] = error } };
            if (a.InRoom != room) room.Players++;
            a.InRoom = room;
            JsonObject body = new JsonObject { ["result"] = true, ["gameid"] = room.GameId, ["roomid"] = room.Id };
            Action<State, Room, Account, JsonObject> fill;
            if (EnterBodies.TryGetValue(room.GameId, out fill)) fill(s.State, room, a, body);
            return new JsonObject { ["cmd"] = 6, ["body"] = body };
        }

        /// <summary>The games' own messages that take the player out of the room (gameid/subcmd): leave in 7, 17 and 21, stand up in 4 and 5.</summary>
        static readonly string[] Leaves = { "7/2", "17/5", "21/2", "4/14", "5/8" };

        /// <summary>A game message that leaves the room undoes the room enter; the others are only logged.</summary>
        static JsonObject GameMessage(JsonObject req, Session s)
        {
            Account a = Me(s);
            if (a?.InRoom != null && a.InRoom.GameId == Text(req, "gameid") && Leaves.Contains(a.InRoom.GameId + "/" + req["subcmd"]))
            {
                a.InRoom.Players--;
                a.InRoom = null;
            }
            return null;
        }

        /// <summary>The inbox (mail to the account) or the outbox (mail from it).</summary>
        static JsonObject QueryMailbox(JsonObject req, Session s)
        {
            bool inBox = Body(req)["isInBox"]?.GetValue<bool>() ?? true;
            JsonArray list = new JsonArray();
            foreach (Mail m in s.State.Mails.Where(m => (inBox ? m.To : m.From) == s.Account))
            {
                list.Add(new JsonObject { ["mailid"] = m.Id, ["title"] = m.Title, ["date"] = m.Date, ["information"] = m.Text, ["isReaded"] = m.Read });
            }
            return new JsonObject { ["cmd"] = 39, ["body"] = new JsonObject { ["isInBox"] = inBox, ["mailList"] = list } };
        }

        /// <summary>Marks a mail read, or (isRead false) deletes it.</summary>
        static JsonObject ReadMail(JsonObject req, Session s)
        {
            JsonObject b = Body(req);
            bool read = b["isRead"]?.GetValue<bool>() ?? true;
            Mail m = s.State.Mails.FirstOrDefault(x => x.Id == Text(b, "mailId") && (x.To == s.Account || x.From == s.Account));
            if (m != null && read) m.Read = true;
            if (m != null && !read) s.State.Mails.Remove(m);
            return new JsonObject { ["cmd"] = 40, ["body"] = new JsonObject { ["result"] = m != null, ["errmsg"] = m == null ? MailNotExist : string.Empty, ["isRead"] = read, ["mailId"] = Text(b, "mailId") } };
        }

        static JsonObject SendMail(JsonObject req, Session s)
        {
            JsonObject b = Body(req);
            bool known = s.State.Accounts.ContainsKey(Text(b, "target"));
            if (known)
            {
                s.State.Mails.Add(new Mail { Id = (s.State.Mails.Count + 1) + "-" + Guid.NewGuid().ToString("N").Substring(0, 6), From = s.Account, To = Text(b, "target"), Title = Text(b, "title"), Text = Text(b, "information"), Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm") });
            }
            return new JsonObject { ["cmd"] = 41, ["body"] = new JsonObject { ["result"] = known, ["errmsg"] = known ? string.Empty : TargetNotExist } };
        }

        /// <summary>A connection that comes back with the token of its login is that account again.</summary>
        static JsonObject ReconnectLogin(JsonObject req, Session s)
        {
            JsonObject b = Body(req);
            Account a = s.State.Accounts.Values.FirstOrDefault(x => x.Id == Text(b, "playerId") && x.Token == Text(b, "token"));
            if (a != null) s.Account = a.Name;
            return new JsonObject { ["cmd"] = 0x34, ["body"] = new JsonObject { ["result"] = a != null } };
        }

        static JsonObject ChangeProfile(JsonObject req, Session s)
        {
            JsonObject b = Body(req);
            Account a = Me(s);
            a.Nick = Text(b, "name");
            a.Icon = Text(b, "icon");
            return new JsonObject { ["cmd"] = 8, ["body"] = new JsonObject { ["result"] = true, ["name"] = a.Nick, ["icon"] = a.Icon } };
        }

        static JsonObject ChangePassword(JsonObject req, Session s)
        {
            JsonObject b = Body(req);
            Account a = Me(s);
            bool ok = a.Password == Text(b, "oldPassword");
            if (ok) a.Password = Text(b, "newPassword");
            return new JsonObject { ["cmd"] = 9, ["body"] = new JsonObject { ["result"] = ok, ["errmsg"] = ok ? string.Empty : PasswordError } };
        }

        static JsonObject Body(JsonObject req) => req["body"] as JsonObject ?? new JsonObject();
        static string Text(JsonObject o, string name) => o[name]?.GetValue<string>() ?? string.Empty;

        static JsonObject Login(JsonObject req, Session s)
        {
            JsonObject b = Body(req);
            State st = s.State;
            Account a;
            string error = null;
            if ((b["version"]?.GetValue<int>() ?? 0) < st.MinVersion) error = VersionTooOld;
            else if (!st.Accounts.TryGetValue(Text(b, "account"), out a)) error = AccountNotExist;
            else if (a.Password != Text(b, "password")) error = PasswordError;
            if (error != null)
            {
                return new JsonObject { ["cmd"] = 1, ["body"] = new JsonObject { ["result"] = false, ["errmsg"] = error, ["updateUrl"] = st.UpdateUrl } };
            }
            a = st.Accounts[Text(b, "account")];
            a.Token = Guid.NewGuid().ToString("N");
            a.Language = Text(b, "language");
            s.Account = a.Name;
            JsonObject reply = new JsonObject
            {
                ["cmd"] = 1,
                ["body"] = new JsonObject
                {
                    ["result"] = true,
                    ["data"] = new JsonObject { ["id"] = a.Id, ["token"] = a.Token, ["name"] = a.Nick ?? a.Name, ["coin"] = a.Coin, ["icon"] = a.Icon },
                    ["gameDownloadUrlBase"] = st.BaseUrl,
                    ["isShowCashier"] = true,
                    ["isShowChat"] = true,
                    ["isShowChat_game5"] = true,
                    ["gameId"] = new JsonArray(a.Games.Select(g => (JsonNode)g).ToArray()),
                    ["isChips"] = false,
                    ["newIconGameId"] = new JsonArray((JsonNode)100),
                    ["centerGameId"] = 4,
                    ["logoUrl"] = st.BaseUrl + "logo.png",
                },
            };
            // The answer goes first; the server and game lists follow it.
            s.Send(reply.ToJsonString()).Wait();
            s.Send(new JsonObject { ["cmd"] = 4, ["body"] = new JsonObject() }.ToJsonString()).Wait();
            return new JsonObject { ["cmd"] = 3, ["body"] = new JsonObject() };
        }

        static JsonObject Register(JsonObject req, Session s)
        {
            JsonObject b = Body(req);
            string name = Text(b, "account");
            if (s.State.Accounts.ContainsKey(name))
            {
                return new JsonObject { ["cmd"] = 2, ["body"] = new JsonObject { ["result"] = false, ["errmsg"] = AccountExists } };
            }
            s.State.Accounts[name] = new Account { Id = (100000 + s.State.Accounts.Count + 1).ToString(), Name = name, Password = Text(b, "password"), Coin = 10000 };
            return new JsonObject { ["cmd"] = 2, ["body"] = new JsonObject { ["result"] = true } };
        }

        /// <summary>The room the account is still in, so that the client enters it again.</summary>
        static JsonObject QueryCurrentFixRoom(JsonObject req, Session s)
        {
            Room room = Me(s)?.InRoom;
            return new JsonObject { ["cmd"] = 46, ["body"] = new JsonObject { ["isInRoom"] = room != null, ["gameid"] = room?.GameId ?? Text(Body(req), "gameid"), ["roomid"] = room?.Id ?? string.Empty } };
        }

        static JsonObject RulesNews(JsonObject req, Session s)
        {
            bool rules = Body(req)["isRules"]?.GetValue<bool>() ?? false;
            return new JsonObject { ["cmd"] = 66, ["body"] = new JsonObject { ["result"] = true, ["isRules"] = rules, ["content"] = s.State.RulesNews } };
        }

        static JsonObject UrlAd(JsonObject req, Session s)
        {
            return new JsonObject { ["cmd"] = 83, ["isShow"] = true, ["url"] = s.State.BaseUrl + "ad.png" };
        }

        static JsonObject LanguageChoose(JsonObject req, Session s)
        {
            Account a;
            if (s.Account != null && s.State.Accounts.TryGetValue(s.Account, out a)) a.Language = Text(req, "language");
            return null;
        }
    }
}
