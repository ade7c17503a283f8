/*
 * Drives the game-6 table end to end through a test client. Each test joins room 1 through the
 * lobby carousel and room list, clicks UI objects by path, pushes server messages with cmd 10 and
 * gameid "6", and checks the shown texts and what the server received. InRoom is the shared entry
 * for these tests. Push builds the server messages, Sent waits for a client message with a given
 * subcmd and privatedata, and Frames advances two frames so a page opened or closed by a click
 * settles before the next assertion. The last test calls the static config helpers directly and
 * needs no client.
 */
using System.Collections.Generic;
using System.Linq;
using Game6;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game-6 table, entered from the lobby's room list, against the server stand-in.</summary>
    public class Game6Tests
    {
        /// <summary>
        /// Path prefix of the player's bar on the table; tests append child names such as
        /// "mBetButton" or "mCoinBtnRoot/mConvertButton".
        /// </summary>
        const string Bar = "Table/mUserBar/";
        /// <summary>
        /// The room-list entry for room "1" in the vertical list, where the join button and the
        /// occupant's name are read.
        /// </summary>
        const string Rooms = "DyUIRoot/SevenPokerRootVertical/mContent/1/";
        const string Chips = "DyUIRoot/Game6BuyChipsPage/";
        const string Tishi = "DyUIRoot/Game6TishiPage/";

        /// <summary>A client in room 1 of game 6, joined through the carousel and the room list; player names who already plays it.</summary>
        static Client InRoom(string player = null)
        {
            // Starts from a client that is already in the lobby, with the carousel and room list
            // not yet used.
            Client c = LobbyTests.InLobby(6);
            // With a player name, room 1 of game 6 in the server state is marked as held by that
            // player before the list is fetched. The entry then reads "View" and the client enters
            // as a watcher. First throws if the state has no such room.
            if (player != null) GameServer.Game6.Players[c.Server.State.Rooms.First(r => r.GameId == "6" && r.Id == "1")] = player;
            // Steps the carousel right twice and waits after each click until entry "5", then "6",
            // shows its selected marker. The click on GameList/6 only comes after game 6 is the
            // selected entry.
            foreach (string g in new[] { "5", "6" })
            {
                c.Do("click GameList/m_RightButton");
                Assert.True(c.RunUntil(() => c.Shows("GameList/" + g + "/m_OnlySelectShowGo[0]")));
            }
            c.Do("click GameList/6");
            Assert.True(c.RunUntil(() => c.Shows(Rooms + "mJoinButton")));
            Assert.Equal(player == null ? "Play" : "View", c.Text(Rooms + "mJoinButton/Label"));
            Assert.Equal(player ?? string.Empty, c.Text(Rooms + "mNameText"));
            Frames(c);
            c.Do("click " + Rooms + "mJoinButton");
            // The credit text showing is taken as the sign that the table has loaded; the two
            // frames after it let the bar finish its setup.
            Assert.True(c.RunUntil(() => c.Shows("Table/mCreditText")));
            Frames(c);
            return c;
        }

        /// <summary>
        /// Formats amounts with the same helper the table uses, so assertions compare against
        /// exactly the string the UI shows.
        /// </summary>
        static string Money(long v)
        {
            return UtilityMethodCollection.ToMoneyString((double)v);
        }

        static void Push(Client c, int subcmd, string body)
        {
            // The body is inserted as raw JSON text. For example, Push(c, 6, "{\"credit\":100}")
            // sends {"cmd":10,"gameid":"6","subcmd":6,"body":{"credit":100}}.
            c.Server.Push("{\"cmd\":10,\"gameid\":\"6\",\"subcmd\":" + subcmd + ",\"body\":" + body + "}");
        }

        static void Frames(Client c)
        {
            // The predicate is never true, so this always runs exactly two steps of 1/30 s and its
            // false result is ignored.
            c.RunUntil(() => false, 1f / 30f, 2);
        }

        static bool Sent(Client c, int subcmd, string data = "")
        {
            // Matches the exact serialized text, including privatedata. Sent(c, 6, "11") looks for
            // "gameid":"6","subcmd":6,"body":{"privatedata":"11"}, and the default "" matches an
            // empty privatedata. It returns false if the wait runs out.
            return c.RunUntil(() => c.CountReceived("\"gameid\":\"6\",\"subcmd\":" + subcmd + ",\"body\":{\"privatedata\":\"" + data + "\"}") > 0);
        }

        [Fact]
        public void ThePlayersBarSendsItsMessagesAndAFailedCheckShowsTheNoChipsToast()
        {
            using (Client c = InRoom())
            {
                // With zero credit the Bet click only shows the no-chips tip. The tip must hide by
                // itself within 40 steps of 0.1 s, and no subcmd 5 may reach the server.
                Assert.Equal("Bet", c.Text(Bar + "mBetButton/Label"));
                Assert.Equal(Money(0), c.Text("Table/mCreditText"));
                c.Do("click " + Bar + "mBetButton");
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_GAME6_INFO_NOCHIPS), c.Text("DyUIRoot/Game6TipsPage/mContentText"));
                Assert.True(c.RunUntil(() => !c.Shows("DyUIRoot/Game6TipsPage"), 0.1f, 40));
                Assert.Equal(0, c.CountReceived("\"subcmd\":5"));

                // Once credit 100 is pushed, Bet sends subcmd 5, the refresh button sends subcmd
                // 4, and the full-house button goes through a two-button confirmation.
                Push(c, 6, "{\"credit\":100,\"cash\":4000}");
                Assert.True(c.RunUntil(() => c.Text("Table/mCreditText") == Money(100)));
                c.Do("click " + Bar + "mBetButton");
                Assert.True(Sent(c, 5));
                c.Do("click " + Bar + "mCashRefreshButton");
                Assert.True(Sent(c, 4));
                c.Do("click " + Bar + "mFullCahRoot/mFullHouseBtn");
                // The confirmation shows Cancel and not the single OK. Cancelling sends nothing,
                // so after OK on the second try exactly one subcmd 3 must have been received.
                Assert.True(c.Shows(Tishi + "mCancelButton") && !c.Shows(Tishi + "mSingleOkButton"));
                c.Do("click " + Tishi + "mCancelButton");
                c.Do("click " + Bar + "mFullCahRoot/mFullHouseBtn");
                c.Do("click " + Tishi + "mOkButton");
                Assert.True(Sent(c, 3));
                Assert.Equal(1, c.CountReceived("\"subcmd\":3"));
            }
        }

        [Theory]
        [InlineData(null)]
        [InlineData("gina001")]
        public void TheBarIsSetUpForThePlayerOrForAWatcher(string player)
        {
            using (Client c = InRoom(player))
            {
                // A watcher gets none of these bar parts, and the player gets all of them.
                foreach (string part in new[] { "mBetButton", "mFoldButton", "mCoinBtnRoot", "mFullCahRoot", "mCashText" })
                {
                    Assert.Equal(player == null, c.Shows(Bar + part));
                }
                foreach (string button in new[] { "mConvertButton", "mCoinInButton", "mCoinOutButton", "mFullHouseBtn" })
                {
                    // Checks whether the text returned by Host.Program.Show() contains each
                    // button's name preceded by "/" and followed by a space, so these buttons must
                    // be absent for a watcher and present for the player.
                    Assert.Equal(player == null, Host.Program.Show().Contains("/" + button + " "));
                }
            }
        }

        [Fact]
        public void AWatchersTableShowsTheAmountsAndFollowsAPushedResultWithoutAnException()
        {
            // Collects exceptions logged while the watcher's table handles a pushed result; the
            // list must still be empty at the end.
            List<string> errors = DominoTests.Logs(LogType.Exception);
            using (Client c = InRoom("gina001"))
            {
                Assert.Equal(Money(0), c.Text("Table/mCreditText"));
                // Before any push, a watcher's cash text shows the logged-in account's coin.
                Assert.Equal(Money(LoginManager.GetInstance().GetAccountBaseInfo().coin), c.Text("Table/mCashText"));
                // A result push updates credit, cash and the sport text even for a watcher, and
                // the bet button stays hidden.
                Push(c, 8, "{\"credit\":150,\"cash\":4000,\"win\":60,\"sport\":20}");
                Assert.True(c.RunUntil(() => c.Text("Table/mCreditText") == Money(150)));
                Assert.Equal(Money(4000), c.Text("Table/mCashText"));
                Assert.Equal("4", c.Text("Table/mSportText"));
                Assert.False(c.Shows(Bar + "mBetButton"));
                Assert.Empty(errors);
            }
        }

        [Fact]
        public void BackSendsNothingAndLeavesForTheLobby()
        {
            using (Client c = InRoom())
            {
                // Leaving returns to the game list and clears the entered room, without sending
                // any game message (cmd 10).
                c.Do("click Table/mBackButton");
                Assert.True(c.RunUntil(() => c.Shows("GameList/m_RightButton")));
                Assert.Null(LobbyManager.GetInstance().GetRoomEnter());
                Assert.Equal(0, c.CountReceived("\"cmd\":10,"));
            }
        }

        [Fact]
        public void AGameSixBroadcastScrollsInTheMarqueeAndPutsItsNoticeOnTheTable()
        {
            using (Client c = InRoom())
            {
                // The broadcast starts with "6", and that leading character is not shown. The part
                // before "^" goes to the marquee and the part after it to the table notice.
                c.Server.Push("{\"cmd\":11,\"body\":{\"content\":\"6Jackpot tonight^Table notice\"}}");
                Assert.True(c.RunUntil(() => c.Text("Table/mNoticeText") == "Table notice"));
                Assert.Equal("Jackpot tonight", c.Text("Marquee/showRoot/mValueText"));
            }
        }

        [Fact]
        public void TheChipExchangeChangesCoinsInAndOutThroughTheRoot()
        {
            using (Client c = InRoom())
            {
                // Coin In with the default page values. Add One plus Add Ten is 11 steps, or 110
                // chips, costing 1100 of 5000 cash and leaving 3900. The confirm sends "11", which
                // is the chip count divided by the unit of 10.
                c.Do("click " + Bar + "mCoinBtnRoot/mConvertButton");
                Frames(c);
                Assert.Equal("Coin In", c.Text(Chips + "mTitleText"));
                Assert.Equal("Coin:  = 10: 1", c.Text(Chips + "mRatioText"));
                c.Do("click " + Chips + "mAddOneButton");
                c.Do("click " + Chips + "mAddTenButton");
                Assert.Equal("110", c.Text(Chips + "mBuyCountText"));
                Assert.Equal("Cash: " + Money(3900), c.Text(Chips + "mCashText"));
                c.Do("click " + Chips + "mConfirmButton");
                Assert.True(Sent(c, 6, "11"));
                Assert.True(c.RunUntil(() => !c.Shows("DyUIRoot/Game6BuyChipsPage")));

                // Coin Out after credit becomes 110. One step takes 100 chips, leaving 10 coin,
                // and the confirm sends subcmd 7 with "10", which is 100 / 10.
                Push(c, 6, "{\"credit\":110,\"cash\":3900}");
                Assert.True(c.RunUntil(() => c.Text("Table/mCashText") == Money(3900)));
                c.Do("click " + Bar + "mCoinBtnRoot/mCoinOutButton");
                Frames(c);
                Assert.Equal("Coin Out", c.Text(Chips + "mTitleText"));
                c.Do("click " + Chips + "mAddOneButton");
                Assert.Equal("100", c.Text(Chips + "mBuyCountText"));
                Assert.Equal("Coin: " + Money(10), c.Text(Chips + "mCashText"));
                c.Do("click " + Chips + "mConfirmButton");
                Assert.True(Sent(c, 7, "10"));
            }
        }

        [Fact]
        public void TheExchangeStartsOverBelowZeroSendsNoZeroAndBuysWhatTheCashLeaves()
        {
            using (Client c = InRoom())
            {
                // Add One then Reduce Ten would go below zero, so the count starts over at 0 and
                // the cash goes back to the full 5000.
                c.Do("click " + Bar + "mCoinBtnRoot/mConvertButton");
                Frames(c);
                c.Do("click " + Chips + "mAddOneButton");
                c.Do("click " + Chips + "mReduceTenButton");
                Assert.Equal("0", c.Text(Chips + "mBuyCountText"));
                Assert.Equal("Cash: " + Money(5000), c.Text(Chips + "mCashText"));
                // Confirming a zero count sends no subcmd 6 and leaves the page open.
                c.Do("click " + Chips + "mConfirmButton");
                Frames(c);
                Assert.True(c.Shows("DyUIRoot/Game6BuyChipsPage"));
                Assert.Equal(0, c.CountReceived("\"subcmd\":6"));

                // Ratio 1, unit 2, cash 41: a step leaves 1 over, so the chips the cash buys are taken at once.
                Host.Program.Find("DyUIRoot/Game6BuyChipsPage").GetComponent<UIGame6ButChipsPage>().OpenBuyChipPage(1, 2, 41, 1);
                // Per the note above, 41 cash with unit 2 buys 40 chips and leaves 1, and the
                // confirm sends 40 / 2 = "20".
                c.Do("click " + Chips + "mAddOneButton");
                Assert.Equal("40", c.Text(Chips + "mBuyCountText"));
                Assert.Equal("Cash: " + Money(1), c.Text(Chips + "mCashText"));
                c.Do("click " + Chips + "mConfirmButton");
                Assert.True(Sent(c, 6, "20"));
            }
        }

        [Fact]
        public void TheExchangeTakesNoMoreThanTheBalanceAndAnOtherTypeCountsAsCoinIn()
        {
            using (Client c = InRoom())
            {
                // Unit 10, ratio 10: a step out takes 100 chips, a step in costs 100 cash.
                Push(c, 6, "{\"credit\":50,\"cash\":450}");
                // Coin Out with only 50 credit: one step would take 100 chips, so the count is
                // capped at the balance of 50, leaving 0.
                Assert.True(c.RunUntil(() => c.Text("Table/mCreditText") == Money(50)));
                c.Do("click " + Bar + "mCoinBtnRoot/mCoinOutButton");
                Frames(c);
                c.Do("click " + Chips + "mAddOneButton");
                Assert.Equal("50", c.Text(Chips + "mBuyCountText"));
                Assert.Equal("Coin: " + Money(0), c.Text(Chips + "mCashText"));
                // Reducing by one step goes back to 0 with the full 50 restored. Adding again and
                // confirming sends 50 / 10 = "5".
                c.Do("click " + Chips + "mReduceOneButton");
                Assert.Equal("0", c.Text(Chips + "mBuyCountText"));
                Assert.Equal("Coin: " + Money(50), c.Text(Chips + "mCashText"));
                c.Do("click " + Chips + "mAddOneButton");
                c.Do("click " + Chips + "mConfirmButton");
                Assert.True(Sent(c, 7, "5"));

                // Coin In with 450 cash: 11 steps would cost 1100, so the count is capped at the
                // 40 chips that 400 cash buys, leaving 50. The confirm sends 40 / 10 = "4".
                c.Do("click " + Bar + "mCoinBtnRoot/mConvertButton");
                Frames(c);
                c.Do("click " + Chips + "mAddTenButton");
                c.Do("click " + Chips + "mAddOneButton");
                Assert.Equal("40", c.Text(Chips + "mBuyCountText"));
                Assert.Equal("Cash: " + Money(50), c.Text(Chips + "mCashText"));
                c.Do("click " + Chips + "mConfirmButton");
                Assert.True(Sent(c, 6, "4"));

                c.Do("click " + Bar + "mCoinBtnRoot/mConvertButton");
                Frames(c);
                // The last argument 0 is neither Coin In nor Coin Out, and the page still acts as
                // Coin In: one step costs 100 of 5000 and sends "1".
                Host.Program.Find("DyUIRoot/Game6BuyChipsPage").GetComponent<UIGame6ButChipsPage>().OpenBuyChipPage(10, 10, 5000, 0);
                c.Do("click " + Chips + "mAddOneButton");
                Assert.Equal("Cash: " + Money(4900), c.Text(Chips + "mCashText"));
                c.Do("click " + Chips + "mConfirmButton");
                Assert.True(Sent(c, 6, "1"));
            }
        }

        [Fact]
        public void TheAnswersDealShowTheResultAndTheBallAndARefusalOpensTheMessagePage()
        {
            using (Client c = InRoom())
            {
                // Gives the player credit, then pushes a deal answer whose cards become
                // "♥A-♠10-♦K" and whose credit of 90 replaces the 100.
                Push(c, 6, "{\"credit\":100}");
                Push(c, 5, "{\"credit\":90,\"cards\":[\"AH\",\"0S\",\"KD\"]}");
                Assert.True(c.RunUntil(() => c.Text("Table/mCardText") == "♥A-♠10-♦K"));
                Assert.Equal(Money(90), c.Text("Table/mCreditText"));
                // Coin Out is hidden while a hand is in play and shows again after the result
                // push.
                Assert.False(c.Shows(Bar + "mCoinBtnRoot/mCoinOutButton"));
                // The first Fold click sends nothing, even after 1.2 s; only a second click sends
                // subcmd 1. The trailing comma in the match keeps longer subcmd numbers from
                // counting.
                c.Do("click " + Bar + "mFoldButton");
                c.RunUntil(() => false, 0.1f, 12);
                Assert.Equal(0, c.CountReceived("\"subcmd\":1,"));
                c.Do("click " + Bar + "mFoldButton");
                Assert.True(Sent(c, 1));

                // The result push turns Bet into "Save". Its sport value of 20 shows as "4" with
                // sprite index 3 in red, and Save then sends subcmd 2.
                Push(c, 8, "{\"credit\":150,\"win\":60,\"sport\":20}");
                Assert.True(c.RunUntil(() => c.Text(Bar + "mBetButton/Label") == "Save"));
                Image ball = Host.Program.Find("Table/mSportImage").GetComponent<Image>();
                Assert.Equal("mSportSprites[3]", ball.sprite.name);
                Assert.Equal(Color.red, ball.color);
                Assert.Equal("4", c.Text("Table/mSportText"));
                Assert.True(c.Shows(Bar + "mCoinBtnRoot/mCoinOutButton"));
                c.Do("click " + Bar + "mBetButton");
                Assert.True(Sent(c, 2));

                // A refused answer turns its errmsg into localized text on the message page, which
                // shows the single OK only. Pressing it closes the page.
                Push(c, 7, "{\"result\":false,\"errmsg\":\"115\"}");
                Assert.True(c.RunUntil(() => c.Shows(Tishi + "mContentText")));
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_ROOM_COIN_NOT_ENOUGH), c.Text(Tishi + "mContentText"));
                Assert.False(c.Shows(Tishi + "mOkButton"));
                c.Do("click " + Tishi + "mSingleOkButton");
                Assert.True(c.RunUntil(() => !c.Shows("DyUIRoot/Game6TishiPage")));
            }
        }

        [Fact]
        public void TheMessagePageShowsItsTypesButtonsHandsThePressedOneOnAndTurnsWithTheScreen()
        {
            using (Client c = InRoom())
            {
                // Closing the confirmation with its close button sends no subcmd 3.
                c.Do("click " + Bar + "mFullCahRoot/mFullHouseBtn");
                Frames(c);
                c.Do("click " + Tishi + "mCloseButton");
                Assert.True(c.RunUntil(() => !c.Shows("DyUIRoot/Game6TishiPage")));
                Assert.Equal(0, c.CountReceived("\"subcmd\":3"));

                c.Do("click " + Bar + "mFullCahRoot/mFullHouseBtn");
                Frames(c);
                UIGame6TishiPage page = Host.Program.Find("DyUIRoot/Game6TishiPage").GetComponent<UIGame6TishiPage>();
                GAME_MSGBOX_BTN_TYPE? got = null;
                // OK_NO_CLOSE shows only the single OK button. Pressing it hands OK to the
                // callback and leaves the page open; a later full-house click reopens it with
                // close and OK.
                page.OpenMessageBox(MESSAGE_BOX_TYPE.enMessageBoxType_OK_NO_CLOSE, "T", "X", b => got = b);
                Assert.False(c.Shows(Tishi + "mCloseButton") || c.Shows(Tishi + "mOkButton") || c.Shows(Tishi + "mCancelButton"));
                c.Do("click " + Tishi + "mSingleOkButton");
                Assert.Equal(GAME_MSGBOX_BTN_TYPE.OK, got);
                Assert.True(c.Shows(Tishi + "mSingleOkButton"));
                c.Do("click " + Bar + "mFullCahRoot/mFullHouseBtn");
                Assert.True(c.Shows(Tishi + "mCloseButton") && c.Shows(Tishi + "mOkButton"));

                // Root turns to 90 degrees about z in landscape and back to 0 in portrait. The
                // finally block restores portrait so a failed wait does not leave the screen
                // turned for other tests.
                Transform root = page.transform.Find("Root");
                try
                {
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                    Assert.True(c.RunUntil(() => Mathf.Abs(root.localEulerAngles.z - 90f) < 0.5f, 0.05f, 40));
                }
                finally
                {
                    Screen.orientation = ScreenOrientation.Portrait;
                }
                Assert.True(c.RunUntil(() => root.localEulerAngles.z < 0.5f, 0.05f, 40));
            }
        }

        [Fact]
        public void TheRulesShowOnePageAtATimeAndClose()
        {
            using (Client c = InRoom())
            {
                const string rules = "DyUIRoot/Game6RulesPage/";
                c.Do("click Table/mRulesButton");
                Frames(c);
                // Each arrow click is followed by a check that only the page in the matching entry
                // of shown (2, 3, 2, 1) is visible among mPg1 to mPg3.
                string[] arrows = { "mPage1RightBtn", "mPage2RightBtn", "mPage3LeftBtn", "mPage2LeftBtn" };
                int[] shown = { 2, 3, 2, 1 };
                for (int i = 0; i < arrows.Length; i++)
                {
                    c.Do("click " + rules + arrows[i]);
                    for (int p = 1; p <= 3; p++) Assert.Equal(p == shown[i], c.Shows(rules + "mPg" + p));
                }
                c.Do("click " + rules + "mCloseButton");
                Assert.True(c.RunUntil(() => !c.Shows("DyUIRoot/Game6RulesPage")));
            }
        }

        [Fact]
        public void CardsReadAsSuitAndRankJoinedByDashesAndBallsByTheirBlock()
        {
            // Each card is suit then rank, and "0" reads as 10. The empty entry is skipped and "X"
            // passes through unchanged; a null array gives an empty string.
            string[] cards = { "AH", "0S", "", "KD", "2C", "X" };
            Assert.Equal("♥A-♠10-♦K-♣2-X", UIGame6Config.GetPokerString(cards));
            Assert.Equal(string.Empty, UIGame6Config.GetPokerString(null));
            // Each triple is a ball value with its expected number and symbol. The color output is
            // not checked here.
            int[][] balls = { new[] { 13, 13, 2 }, new[] { 17, 1, 4 }, new[] { 45, 13, 1 }, new[] { 49, 1, 3 }, new[] { 66, -1, 5 }, new[] { 14, -1, -1 } };
            foreach (int[] b in balls)
            {
                int num, symbol;
                Color color;
                UIGame6Config.GetSportModeImage(b[0], out num, out symbol, out color);
                Assert.Equal(new[] { b[1], b[2] }, new[] { num, symbol });
            }
        }
    }
}
