/*
 * Covers start-up and the socket layer: reading the config and connecting, routing incoming JSON
 * by command and by game and sub-command, reconnecting after silence, falling back to login after
 * failed reconnects, and deferring state changes to the state machine's Update. Each test builds
 * its own Client and, apart from the last test, waits for the connection or a page before acting.
 * Server behaviour is shaped through c.Server. A handler returning null leaves a command
 * unanswered, and Push sends an unsolicited message. Stopping the server and listening on its port
 * with a plain TcpListener makes each reconnect fail.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using ClientProto;
using Xunit;

namespace Game.Tests
{
    /// <summary>The start: Boot reads the config, connects through GameSocketManager and keeps the link alive.</summary>
    public class StartTests
    {
        [Fact]
        public void StartReadsConfigConnectsAndGetsTheHeartbeatAnswered()
        {
            using (Client c = new Client())
            {
                JsonTextMessage reply = null;
                // 0x32 is 50, the command of the heartbeat counted below; the listener keeps the
                // answer the client receives for it.
                GameSocketManager.AddListenerJsonTextMessageHandle((CommandId)0x32, m => reply = m);
                c.Start();
                Assert.True(c.RunUntil(() => reply != null));
                GameSocketManager.RemoveListenerJsonTextMessageHandle((CommandId)0x32, m => { });
                Assert.Equal("CStateLogin", ClientStateMachine.GetLastState());
                Assert.Equal(c.Server.Port, GameSocketManager.ServerPort);
                // The heartbeat sent at login carries logicSeq -1000 and isInRoom 0, and the reply
                // echoes the -1000.
                Assert.True(c.CountReceived("\"cmd\":50,\"logicSeq\":-1000,\"isInRoom\":0") >= 1);
                Assert.Contains("-1000", reply.Json);
            }
        }

        [Fact]
        public void HandlersAreFoundByCommandAndGameMessagesByGameAndSubCommand()
        {
            using (Client c = new Client())
            {
                c.Start();
                Assert.True(c.RunUntil(() => GameSocketManager.GetConnectStatus() == enConnectStatus.enConnectStatus_Connected));
                List<string> got = new List<string>();
                // With two listeners on one command only the second is called, so adding replaces
                // rather than appends; it also sees the command number.
                GameSocketManager.AddListenerJsonTextMessageHandle((CommandId)99, m => got.Add("first"));
                GameSocketManager.AddListenerJsonTextMessageHandle((CommandId)99, m => got.Add("second " + m.Command));
                GameSocketManager.AddMessageHandle("6", 3, m => got.Add("game 6/3"));
                GameSocketManager.AddMessageHandle("6", 4, m => got.Add("game 6/4"));
                c.Server.Push("{\"cmd\":99}");
                // Command 10 is routed by gameid and subcmd: game 7 has no handler and is dropped,
                // game 6/3 reaches its handler.
                c.Server.Push("{\"cmd\":10,\"gameid\":\"7\",\"subcmd\":3}");
                c.Server.Push("{\"cmd\":10,\"gameid\":\"6\",\"subcmd\":3,\"body\":{}}");
                // Waiting for exactly two entries and then checking their order shows that the
                // game 7 message reached nothing.
                Assert.True(c.RunUntil(() => got.Count == 2));
                Assert.Equal(new[] { "second 99", "game 6/3" }, got);

                // Removal is given fresh lambdas yet still works, so handlers are removed by
                // command or by game and sub-command; afterwards only the 6/4 handler adds an
                // entry, even for a message without a body.
                GameSocketManager.RemoveListenerJsonTextMessageHandle((CommandId)99, m => { });
                GameSocketManager.RemoveMessageHandle("6", 3, m => { });
                c.Server.Push("{\"cmd\":99}");
                c.Server.Push("{\"cmd\":10,\"gameid\":\"6\",\"subcmd\":3}");
                c.Server.Push("{\"cmd\":10,\"gameid\":\"6\",\"subcmd\":4}");
                Assert.True(c.RunUntil(() => got.Count == 3));
                Assert.Equal("game 6/4", got[2]);
            }
        }

        [Fact]
        public void SilenceOutsideLoginReconnects()
        {
            StringWriter log = new StringWriter();
            using (Client c = new Client())
            {
                // The server log is captured so connection attempts can be counted by its "connect
                // " lines.
                c.Server.Log = log;
                c.Server.Handlers.Register(50, (request, session) => null);
                c.Start();
                Assert.True(c.RunUntil(() => GameSocketManager.GetConnectStatus() == enConnectStatus.enConnectStatus_Connected));
                // The client is moved to the home state before the silence starts and must still
                // be there after reconnecting.
                ClientStateMachine.ChangeState("CStateHome", true);
                // Heartbeats go unanswered: after 5 s without a message the client opens a new connection.
                Assert.True(c.RunUntil(() => Regex.Matches(log.ToString(), "connect ").Count >= 2, 0.25f, 200, 25));
                Assert.Equal("CStateHome", ClientStateMachine.GetLastState());
            }
        }

        [Fact]
        public void ThreeFailedReconnectsGoBackToLoginWithTheReason()
        {
            using (Client c = new Client())
            {
                c.Start();
                Assert.True(c.RunUntil(() => GameSocketManager.GetConnectStatus() == enConnectStatus.enConnectStatus_Connected));
                ClientStateMachine.ChangeState("CStateHome", true);
                int port = c.Server.Port;
                // Listening again on the same port keeps the address the client reconnects to,
                // while every attempt now fails.
                c.Server.Stop();
                // The port now answers each request with 404, so each connection attempt is counted and fails.
                TcpListener refuse = new TcpListener(IPAddress.Loopback, port);
                refuse.Start();
                int attempts = 0;
                try
                {
                    Assert.True(c.RunUntil(() =>
                    {
                        while (refuse.Pending()) if (Refuse(refuse.AcceptTcpClient())) attempts++;
                        return ClientStateMachine.GetLastState() == "CStateLogin";
                    }, 0.25f, 400, 25));
                }
                finally
                {
                    refuse.Stop();
                }
                // Exactly three attempts come before the state returns to login, and the stored
                // reason is the localized reconnect-failure text.
                Assert.Equal(3, attempts);
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_RECONNECT_FAIL_TO_LOGIN_PAGE), LoginManager.GetInstance().mBackLoginReason);
            }
        }

        [Fact]
        public void TheNetworkPageLeftWaitingForTheAdAddressLogsOnceEveryThreeSeconds()
        {
            using (Client c = new Client())
            {
                List<string> errors = new List<string>();
                // Only messages whose text is exactly "abc" are collected.
                UnityEngine.Application.LogCallback log = (text, trace, type) => { if (text == "abc") lock (errors) errors.Add(text); };
                // Command 83 is left unanswered, so the network tips page keeps waiting.
                c.Server.Handlers.Register(83, (request, session) => null);
                c.Start();
                Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/NetTipsPage")));
                UnityEngine.Application.logMessageReceived += log;
                try
                {
                    // The condition never holds, so this just runs a fixed stretch of frames and
                    // its result is ignored.
                    c.RunUntil(() => false, 0.25f, 28, 5);
                }
                finally
                {
                    UnityEngine.Application.logMessageReceived -= log;
                }
                Assert.True(c.Shows("DyUIRoot/NetTipsPage"));
                // Two logs over that stretch, with the page still open, means it logs on an
                // interval rather than every frame.
                Assert.Equal(2, errors.Count);
            }
        }

        [Fact]
        public void AHandlerThatClosesTheSocketEndsThatDrain()
        {
            using (Client c = new Client())
            {
                List<string> exceptions = new List<string>();
                UnityEngine.Application.LogCallback log = (text, trace, type) => { if (type == UnityEngine.LogType.Exception) lock (exceptions) exceptions.Add(text); };
                c.Start();
                Assert.True(c.RunUntil(() => GameSocketManager.GetConnectStatus() == enConnectStatus.enConnectStatus_Connected));
                bool closed = false;
                // The handler closes the socket while incoming messages are being processed;
                // nothing in the rest of that processing or in later frames may log an exception.
                GameSocketManager.AddListenerJsonTextMessageHandle((CommandId)99, m => { closed = true; GameSocketManager.CloseSocket(); });
                UnityEngine.Application.logMessageReceived += log;
                try
                {
                    c.Server.Push("{\"cmd\":99}");
                    Assert.True(c.RunUntil(() => closed));
                    // A few more frames give any later processing a chance to touch the closed
                    // socket before exceptions are checked.
                    c.RunUntil(() => false, 1f / 30f, 5);
                }
                finally
                {
                    UnityEngine.Application.logMessageReceived -= log;
                    // Removed in finally so a failing assertion does not leave the closing handler
                    // registered with GameSocketManager.
                    GameSocketManager.RemoveListenerJsonTextMessageHandle((CommandId)99, m => { });
                }
                Assert.Empty(exceptions);
            }
        }

        /// <summary>Answers a request with 404; true when it was a WebSocket connection attempt.</summary>
        static bool Refuse(TcpClient client)
        {
            // Disposing the client closes the connection after the 404, which makes that attempt
            // fail.
            using (client)
            {
                NetworkStream stream = client.GetStream();
                // The two-second timeout stops a stalled client from blocking the poll; Read then
                // throws an IOException instead of waiting.
                stream.ReadTimeout = 2000;
                byte[] buffer = new byte[4096];
                string head = string.Empty;
                while (!head.Contains("\r\n\r\n")) head += System.Text.Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
                byte[] answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                stream.Write(answer, 0, answer.Length);
                // Other requests are still answered but are not counted as attempts.
                return head.Contains("Upgrade: websocket");
            }
        }

        [Fact]
        public void StateChangesWaitForTheUpdateAndAGameThatCannotLoadGoesToLogin()
        {
            using (Client c = new Client(false))
            {
                c.Start();
                // One frame lets start-up run before any state change is requested.
                UnityEngine.EngineLoop.Frame(0.1f);
                // The change is only requested here; GetLastState reports it after Update has run.
                ClientStateMachine.ChangeState("CStateHome");
                Assert.NotEqual("CStateHome", ClientStateMachine.GetLastState());
                ClientStateMachine.Update();
                Assert.Equal("CStateHome", ClientStateMachine.GetLastState());

                // Game 999 cannot be loaded: on Update the change to the game state ends in login,
                // with 999 in the reason.
                LobbyManager.GetInstance().SetRoomEnter(new SC_CMD_ROOM_ENTER_body { gameid = "999" });
                ClientStateMachine.ChangeState("CStateGame", true);
                Assert.Equal("CStateHome", ClientStateMachine.GetLastState());
                ClientStateMachine.Update();
                Assert.Equal("CStateLogin", ClientStateMachine.GetLastState());
                Assert.Contains("999", LoginManager.GetInstance().mBackLoginReason);

                // With game 4 the game state is reported right after ChangeState, without an
                // Update call here.
                LobbyManager.GetInstance().SetRoomEnter(new SC_CMD_ROOM_ENTER_body { gameid = "4" });
                ClientStateMachine.ChangeState("CStateGame", true);
                Assert.Equal("CStateGame", ClientStateMachine.GetLastState());
            }
        }
    }
}
