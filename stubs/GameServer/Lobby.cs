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
        public static readonly int[] Games = { 4, 5, 6, 7, 14, 17, 21, 40 };

        public static void Register(Handlers h)
        {
            h.Register(1, Login);
            h.Register(2, Register);
            h.Register(46, QueryCurrentFixRoom);
            h.Register(66, RulesNews);
            h.Register(83, UrlAd);
            h.Register(102, LanguageChoose);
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
                    ["data"] = new JsonObject { ["id"] = a.Id, ["token"] = a.Token, ["name"] = a.Name, ["coin"] = a.Coin },
                    ["gameDownloadUrlBase"] = st.BaseUrl,
                    ["isShowCashier"] = true,
                    ["isShowChat"] = true,
                    ["isShowChat_game5"] = true,
                    ["gameId"] = new JsonArray(Games.Select(g => (JsonNode)g).ToArray()),
                    ["isChips"] = false,
                    ["newIconGameId"] = new JsonArray((JsonNode)40),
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

        static JsonObject QueryCurrentFixRoom(JsonObject req, Session s)
        {
            return new JsonObject { ["cmd"] = 46, ["body"] = new JsonObject { ["isInRoom"] = false, ["gameid"] = Text(Body(req), "gameid"), ["roomid"] = string.Empty } };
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
