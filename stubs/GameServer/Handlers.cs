// Part of the plain stand-in of the game server (not the real server).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
    /// <summary>In-memory state shared by all sessions.</summary>
    public class State
    {
        /// <summary>The server's own address for what the client downloads over plain HTTP.</summary>
        public string BaseUrl = "http://127.0.0.1/";
        /// <summary>Logins older than this version are told to update (errmsg "329").</summary>
        public int MinVersion = 0;
        public string UpdateUrl = "http://127.0.0.1/update";
        public string RulesNews = "Welcome! Play fair and have fun.";
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public readonly List<Room> Rooms = new List<Room>();
        public readonly List<Mail> Mails = new List<Mail>();
        /// <summary>Every message pushed from the console, oldest first (what only a real server would decide).</summary>
        public readonly List<string> Pushed = new List<string>();
    }

    public class Mail
    {
        public string Id;
        public string From;
        public string To;
        public string Title;
        public string Text;
        public string Date;
        public bool Read;
    }

    public class Room
    {
        public string GameId;
        public string Id;
        public int Type;
        public int Players;
        public int MaxPlayers;
        public long SmallBlind;
        public long MinCoin;
        public long MaxCoin;
    }

    public class Account
    {
        public string Id;
        public string Name;
        public string Password;
        public long Coin;
        public string Token;
        public string Language;
        public string Nick;
        public string Icon = "0";
        public int[] Games = Lobby.Games;
        public Room InRoom;
    }

    /// <summary>One client connection.</summary>
    public class Session
    {
        private readonly Func<string, Task> send;

        public Session(State state, string remote, Func<string, Task> send)
        {
            State = state;
            Remote = remote;
            this.send = send;
        }

        public State State { get; }
        public string Remote { get; }

        /// <summary>The logged-in account; null until login.</summary>
        public string Account;

        /// <summary>Sends a text message to this connection (logged as "send ...").</summary>
        public Task Send(string json) => send(json);
    }

    /// <summary>Table from cmd to a handler that computes a reply (null: no reply).</summary>
    public class Handlers
    {
        private readonly Dictionary<int, Func<JsonObject, Session, JsonObject>> table = new Dictionary<int, Func<JsonObject, Session, JsonObject>>();

        public Handlers()
        {
            Register(50, Heartbeat);
            Lobby.Register(this);
        }

        public void Register(int cmd, Func<JsonObject, Session, JsonObject> handler)
        {
            table[cmd] = handler;
        }

        /// <summary>Reply for a request, or null when the cmd is unknown or needs no reply.</summary>
        public JsonObject Handle(int cmd, JsonObject request, Session session)
        {
            return table.TryGetValue(cmd, out var handler) ? handler(request, session) : null;
        }

        private static JsonObject Heartbeat(JsonObject req, Session session)
        {
            return new JsonObject
            {
                ["cmd"] = 50,
                ["logicSeq"] = req["logicSeq"]?.DeepClone() ?? (JsonNode)0,
                ["isInRoom"] = req["isInRoom"]?.DeepClone() ?? (JsonNode)0,
            };
        }
    }
}
