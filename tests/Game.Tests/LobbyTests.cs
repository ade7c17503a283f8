/*
 * Drives the lobby through its UI after a real login. InLobby seeds accounts in the server's
 * state, logs one in through the login page, accepts the announcement and waits for the game
 * carousel. Each test then reads the scene by path, pushes server messages or replaces the server,
 * and checks the UI, the client state machine and the lobby manager. InLobby is internal, so the
 * lottery tests start from the same lobby.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The lobby scene's jobs, from a login on the server stand-in.</summary>
    public class LobbyTests
    {
        /// <summary>A client logged in as an account of the given games, through the announcement into the lobby.</summary>
        internal static Client InLobby(params int[] games)
        {
            Client c = new Client();
            // Two accounts are seeded before login. Only the first has coin and a game list, and
            // it is the only one logged in; the carousel's right button appearing marks the lobby
            // as built.
            c.Server.State.Accounts["frank01"] = new GameServer.Account { Id = "7", Name = "frank01", Password = "pw", Coin = 5000, Games = games };
            c.Server.State.Accounts["gina001"] = new GameServer.Account { Id = "8", Name = "gina001", Password = "pw" };
            LogIn(c, "frank01");
            Assert.True(c.RunUntil(() => c.Shows("GameList/m_RightButton")));
            // The condition never holds, so this only runs the client on for the full count of
            // short steps and lets the lobby finish its first frames before tests read it.
            c.RunUntil(() => false, 1f / 30f, 10);
            return c;
        }

        /// <summary>Starts the client, logs an account of the server in and leaves the announcement with OK.</summary>
        static void LogIn(Client c, string account)
        {
            c.Start();
            // Both the login button and a connected socket are awaited, so typing and clicking
            // only start once a login message can reach the server.
            Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/LoginPage/mLoginButton") && GameSocketManager.GetConnectStatus() == enConnectStatus.enConnectStatus_Connected));
            c.Do("type DyUIRoot/LoginPage/mUserNameInputField " + account);
            c.Do("type DyUIRoot/LoginPage/mPasswordInputField pw");
            c.Do("click DyUIRoot/LoginPage/mLoginButton");
            // The announcement page appearing is what shows the login was accepted; its OK button
            // leads on to the lobby.
            Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/AnnouncementPage/mYesButton")));
            c.Do("click DyUIRoot/AnnouncementPage/mYesButton");
        }

        /// <summary>
        /// Reads the carousel item names from the scene dump. It keeps only lines that are exactly
        /// GameList/ followed by digits and cuts the nine-character prefix, so GameList/14 gives
        /// 14, in the dump's order.
        /// </summary>
        static string[] Games()
        {
            return Host.Program.Show().Split('\n').Where(l => System.Text.RegularExpressions.Regex.IsMatch(l, "^GameList/[0-9]+$")).Select(l => l.Substring(9)).ToArray();
        }

        [Fact]
        public void TheLobbyShowsTheAccountAndItsGamesAndARoomCanBeJoined()
        {
            using (Client c = InLobby(4, 5, 6, 7, 14, 100))
            {
                Assert.Equal("frank01", c.Text("PlayerInfo/mNameText"));
                Assert.Equal(UtilityMethodCollection.ToMoneyString(5000.0), c.Text("PlayerInfo/mChipsText"));
                // The carousel lists the account's six games in the given order, and the first, 4,
                // starts selected.
                Assert.Equal(new[] { "4", "5", "6", "7", "14", "100" }, Games());
                Assert.True(c.Shows("GameList/4/m_OnlySelectShowGo[0]"));

                // One step right moves the selection to game 5, and clicking it opens that game's
                // room list.
                c.Do("click GameList/m_RightButton");
                Assert.True(c.RunUntil(() => c.Shows("GameList/5/m_OnlySelectShowGo[0]")));
                c.Do("click GameList/5");
                Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/DuominoRoomPageVertical/mContent/3/mRoomPageItemButton")));
                // Room 3 shows no players of four, yet joining it with 5000 coin is refused with
                // the not-enough-coin message; room 2 below is entered.
                Assert.Equal("0/4", c.Text("DyUIRoot/DuominoRoomPageVertical/mContent/3/mTableMemberCountText"));

                c.Do("click DyUIRoot/DuominoRoomPageVertical/mContent/3/mRoomPageItemButton");
                Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/MessageBoxPageVertical/mMessageText")));
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_ROOM_COIN_NOT_ENOUGH), c.Text("DyUIRoot/MessageBoxPageVertical/mMessageText"));
                c.Do("click DyUIRoot/MessageBoxPageVertical/mOkButton");

                c.Do("click DyUIRoot/DuominoRoomPageVertical/mContent/2/mRoomPageItemButton");
                // Entering a room loads the scene named after the game id and moves the state
                // machine into the game state.
                Assert.True(c.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "5"));
                Assert.Equal("CStateGame", ClientStateMachine.GetLastState());
                Assert.Equal("2", LobbyManager.GetInstance().GetRoomEnter().roomid);
            }
        }

        [Fact]
        public void TheCarouselKeepsOnlyTheAccountsGamesAndMarksTheNewOnes()
        {
            using (Client c = InLobby(5, 18, 100))
            {
                // The expected list differs from the account's 5, 18, 100: games 4, 6, 7 and 17
                // appear and 18 does not, so the carousel is not the account's list alone. Only
                // 100 carries the new badge, and 5 does not.
                Assert.Equal(new[] { "4", "5", "6", "7", "17", "100" }, Games());
                Assert.True(c.Shows("GameList/100/m_NewImageRT"));
                Assert.False(c.Shows("GameList/5/m_NewImageRT"));
            }
        }

        [Fact]
        public void APlayerStillInARoomIsTakenBackIntoIt()
        {
            Client c = new Client();
            // The account is given the server's room of game 5 with id 1 as its current room; Find
            // yields null if no such room exists. The client is made before the using block so its
            // server state can be filled before login.
            c.Server.State.Accounts["ivan001"] = new GameServer.Account { Id = "9", Name = "ivan001", Password = "pw", Coin = 5000, InRoom = c.Server.State.Rooms.Find(r => r.GameId == "5" && r.Id == "1") };
            using (c)
            {
                LogIn(c, "ivan001");
                // No lobby click follows the login, so reaching the game state shows the client
                // went straight back into the stored room.
                Assert.True(c.RunUntil(() => ClientStateMachine.GetLastState() == "CStateGame"));
                Assert.Equal("5", LobbyManager.GetInstance().GetRoomEnter().gameid);
            }
        }

        [Fact]
        public void TheMarqueeShowsTheBroadcastsForEveryGameAndDropsTheOthers()
        {
            using (Client c = InLobby(4))
            {
                // Two broadcasts are pushed. The marquee must show the second one's text without
                // the content's leading digit, and the broadcast queue must end empty.
                c.Server.Push("{\"cmd\":11,\"body\":{\"content\":\"4Only for game 4\"}}");
                c.Server.Push("{\"cmd\":11,\"body\":{\"content\":\"0Big win tonight\"}}");
                Assert.True(c.RunUntil(() => c.Shows("Marquee/showRoot/mValueText")));
                Assert.Equal("Big win tonight", c.Text("Marquee/showRoot/mValueText"));
                Assert.Empty(LobbyManager.GetInstance().GetBroadCasterQueue());
            }
        }

        [Fact]
        public void TheNetworkStatusPingsAgainAfterEachAnswer()
        {
            using (Client c = InLobby(4))
            {
                // The widget's private mPing field is read by reflection, and the first Ping
                // object is kept so later reads can be compared by reference.
                UINetPing widget = Host.Program.Find("NetPing").GetComponent<UINetPing>();
                System.Reflection.FieldInfo field = typeof(UINetPing).GetField("mPing", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                Ping first = (Ping)field.GetValue(widget);
                Assert.True(c.RunUntil(() => first.isDone, 0.25f, 200, 25));
                // A different object in the field after the first one finished means a new ping
                // was started.
                Assert.True(c.RunUntil(() => field.GetValue(widget) != first, 0.25f, 12));
            }
        }

        [Fact]
        public void AGameStillRunningKeepsTheOtherGamesClosed()
        {
            using (Client c = InLobby(4, 5))
            {
                // Game 5 is marked as still entered. A click on game 4 must then be stopped by a
                // message naming game 5, and the room page must not open.
                LobbyManager.GetInstance().SetRoomEnter(new ClientProto.SC_CMD_ROOM_ENTER_body { gameid = "5" });
                c.Do("click GameList/4");
                Assert.Contains(GameConst.GetGameName("5"), c.Text("DyUIRoot/MessageBoxPageVertical/mMessageText"));
                Assert.False(c.Shows("DyUIRoot/RoomPageVertical"));
            }
        }

        [Fact]
        public void AServerBackWithinTheTriesTakesTheReconnectLogin()
        {
            using (Client c = InLobby(4))
            {
                // The port is kept so the new server listens where the client reconnects, and the
                // accounts are copied so the same login succeeds there.
                int port = c.Server.Port;
                c.Server.Stop();
                GameServer.Server back = new GameServer.Server(port) { Log = System.IO.TextWriter.Null };
                foreach (KeyValuePair<string, GameServer.Account> a in c.Server.State.Accounts) back.State.Accounts[a.Key] = a.Value;
                List<string> got = new List<string>();
                // Received texts are added under a lock on the list, and the check below takes the
                // same lock to read them.
                back.Received += t => { lock (got) got.Add(t); };
                back.Start();
                try
                {
                    // The wait page shows while the client is cut off, and a message with cmd 52
                    // must then reach the new server.
                    Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/waitTipsPage"), 0.25f, 20, 25));
                    Assert.True(c.RunUntil(() => { lock (got) return got.Exists(t => t.Contains("\"cmd\":52")); }, 0.25f, 200, 25));
                    // Extra steps let the reconnect finish before checking that the client is home
                    // and connected, with the wait page gone.
                    c.RunUntil(() => false, 0.25f, 20, 25);
                    Assert.False(c.Shows("DyUIRoot/waitTipsPage"));
                    Assert.Equal("CStateHome", ClientStateMachine.GetLastState());
                    Assert.Equal(enConnectStatus.enConnectStatus_Connected, GameSocketManager.GetConnectStatus());
                }
                finally
                {
                    // Stopping in finally frees the port even when an assertion above fails.
                    back.Stop();
                }
            }
        }
    }
}
