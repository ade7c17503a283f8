/*
 * Drives the roulette table of game 7 through a test client. InRoom sets the account coin, can
 * swap the room's chip list in the server's enter answer, enters the room through LobbyManager,
 * and then opens betting. Table phases are pushed as subcmds 101 (betting open), 102 (wheel
 * turning, with the table tilted) and 103 (result), each carrying a higher logicSeq. Push waits
 * until the table handles a message, by default until LogicSeq changes, and Sent parses what the
 * client sent. Cell, Chip and Btn resolve paths in the table's layouts and chip rail.
 */
using System;
using Game7;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The roulette table (game 7) in a room entered from the lobby; the table's messages pushed by the server stand-in.</summary>
    public class Game7Tests
    {
        /// <summary>
        /// Path prefix of the table's button panel, which holds the chip rail, bet actions, tabs
        /// and the keypad.
        /// </summary>
        const string B = "Game7Root/mTableButtons/";

        /// <summary>A client in roulette room 1, 2 or 3 (24, 36, 50 numbers; smallest bet 1K, 10K, 100K), betting open if asked; chips replace the room's chips.</summary>
        static Client InRoom(string room, bool betting = true, int[] chips = null)
        {
            Client c = LobbyTests.InLobby(7);
            // Sets the coin before entering so that every test starts from 1,000,000. For example,
            // a 10K bet leaves 990,000.
            c.Server.State.Accounts["frank01"].Coin = 1000000;
            var fill = GameServer.Lobby.EnterBodies["7"];
            if (chips != null) GameServer.Lobby.EnterBodies["7"] = (s, r, a, b) => { fill(s, r, a, b); b["chips"] = new System.Text.Json.Nodes.JsonArray(Array.ConvertAll(chips, v => (System.Text.Json.Nodes.JsonNode)v)); };
            LobbyManager.GetInstance().EnterRoomRequest("7", room, -1L);
            // The table counts as ready only once the instance exists and CurAllBlind is set from
            // the enter answer.
            Assert.True(c.RunUntil(() => UIGame7Root.Instance != null && UIGame7Root.Instance.CurAllBlind != null));
            GameServer.Lobby.EnterBodies["7"] = fill;
            // logicSeq 4 opens betting. Without it, clicks on cells place nothing, which the first
            // test relies on.
            if (betting) Push(c, 101, "\"logicSeq\":4");
            return c;
        }

        /// <summary>Pushes a game message of the table and runs frames until its handling shows.</summary>
        static void Push(Client c, int subcmd, string body, Func<bool> handled = null)
        {
            // The sequence is read before pushing so the default wait sees a change. Answers that
            // leave LogicSeq unchanged, such as bet or history answers, must pass their own
            // predicate or the assertion fails after the wait.
            int seq = UIGame7Root.Instance.LogicSeq;
            c.Server.Push("{\"cmd\":10,\"gameid\":\"7\",\"subcmd\":" + subcmd + ",\"body\":{" + body + "}}");
            Assert.True(c.RunUntil(handled ?? (() => UIGame7Root.Instance.LogicSeq != seq)));
            // Runs 15 more frames of 1/30 s after handling so that animations and page changes
            // settle; the false result is ignored.
            c.RunUntil(() => false, 1f / 30f, 15);
        }

        /// <summary>
        /// Path of a cell in the layout named by its number count ("24", "36" or "50"); numbered
        /// cells and extra cells such as "E0" sit under the same row.
        /// </summary>
        static string Cell(string layout, string cell) { return "Game7Root/mTableChips/mTableChipsItem" + layout + "/mHorizontalRect/" + cell; }

        static Button Chip(int i) { return Host.Program.Find(B + "mBetChipsButtonsK[" + i + "]").GetComponent<Button>(); }

        [Fact]
        public void TheRoomsLayoutTakesChipsOnItsCellsWhileBettingIsOpenAndTiltsWhileTheWheelTurns()
        {
            using (Client c = InRoom("2", false))
            {
                // Room 2 uses the 36 layout only: cells 36 and E11 exist there and 37 does not.
                // Before betting opens, a click leaves the cell without a bet.
                Assert.Equal(enTableType.T36, UIGame7Root.Instance.CurTableType);
                Assert.False(c.Shows("Game7Root/mTableChips/mTableChipsItem24") || c.Shows("Game7Root/mTableChips/mTableChipsItem50"));
                Assert.True(c.Shows(Cell("36", "36")) && c.Shows(Cell("36", "E11")) && !c.Shows(Cell("36", "37")));
                c.Do("click " + Cell("36", "17"));
                Assert.Equal("", c.Text(Cell("36", "17/Bet")));

                Push(c, 101, "\"logicSeq\":4");
                c.Do("click " + Cell("36", "17"));
                c.Do("click " + Cell("36", "E0"));
                // Room 2's smallest chip, 10K, is preselected. It is drawn with chip sprite 2 on
                // both the number cell and the extra cell.
                Assert.Equal("10K", c.Text(Cell("36", "17/Bet")));
                Assert.Equal("10K", c.Text(Cell("36", "E0/Bet")));
                Assert.Equal("mChipsSprite[2]", Host.Program.Find(Cell("36", "17/Chip")).GetComponent<Image>().sprite.name);

                // Only cell 17 is confirmed. When the wheel starts, the unconfirmed E0 chip is
                // dropped and the table tilts 40 degrees about x, showing the frame and hiding the
                // mask.
                Push(c, 1, "\"result\":true,\"cells\":[17],\"chips\":[10000],\"coin\":990000", Coin(c, 990000));
                Push(c, 102, "\"logicSeq\":5");
                Assert.False(c.Shows(Cell("36", "E0/Chip")));
                Assert.Equal("10K", c.Text(Cell("36", "17/Bet")));
                Assert.Equal(40f, Host.Program.Find("Game7Root/mTableChips/mTableImgH").transform.localEulerAngles.x, 1);
                Assert.True(c.Shows("Game7Root/mTableChips/mTableFrameGoH") && !c.Shows("Game7Root/mTableChips/mTableMaskGo"));

                // The result highlights cell 17 on a blue background, lays the table flat, writes
                // the result text and sets the coin. The client then sends a cmd 50 message
                // carrying logicSeq 6 within 40 steps of 0.25 s.
                Push(c, 103, "\"logicSeq\":6,\"number\":17,\"coin\":1350000");
                Assert.True(c.Shows(Cell("36", "17/mHighLightGo")));
                Assert.Equal("mBlueBkgSprite", Host.Program.Find(Cell("36", "17")).GetComponent<Image>().sprite.name);
                Assert.Equal(0f, Host.Program.Find("Game7Root/mTableChips/mTableImgH").transform.localEulerAngles.x, 1);
                Assert.Equal(string.Format(LocManager.GetInstance().GetText(KEY.KEY_GAME7_RESULT), 17), c.Text("Game7Root/mResultText"));
                Assert.True(Coin(c, 1350000)());
                Assert.True(c.RunUntil(() => c.CountReceived("\"cmd\":50,\"logicSeq\":6,") > 0, 0.25f, 40));

                // The next betting round removes the highlight, the chip and the cell's background
                // sprite.
                Push(c, 101, "\"logicSeq\":7");
                Assert.False(c.Shows(Cell("36", "17/mHighLightGo")) || c.Shows(Cell("36", "17/Chip")));
                Assert.Null(Host.Program.Find(Cell("36", "17")).GetComponent<Image>().sprite);
            }
        }

        static Func<bool> Coin(Client c, long coin) { return () => c.Text("Game7Root/mCoinText") == UtilityMethodCollection.ToMoneyString((double)coin); }

        static Button Btn(string name) { return Host.Program.Find(B + name).GetComponent<Button>(); }

        /// <summary>The privatedata of the nth game message of the sub-command the server got.</summary>
        static string Sent(Client c, int subcmd, int nth = 1)
        {
            // The trailing comma keeps subcmd 1 from also matching 10x or 101.
            string part = "\"subcmd\":" + subcmd + ",";
            Assert.True(c.RunUntil(() => c.CountReceived(part) >= nth));
            // Searches the received list under its lock, takes the nth match (counting from 1),
            // parses it as a game message and returns the body's privatedata.
            lock (c.Received) return JsonUtility.FromJson<ClientProto.CS_CMD_GAME_MESSAGE>(c.Received.FindAll(r => r.Contains(part))[nth - 1]).body.privatedata;
        }

        [Fact]
        public void ThePanelPicksChipsSendsTheBetsAndTheTabRequestsAndSlidesWithTheBetting()
        {
            using (Client c = InRoom("1"))
            {
                // While betting is open the panel sits at its home position. Same is enabled and
                // Confirm is disabled because nothing is pending.
                Assert.True(c.Shows(B + "mMoveTfBgH"));
                Assert.Equal(Vector3.zero, Host.Program.Find(B + "mMoveTfBgH").transform.localPosition);
                Assert.True(Btn("mSameButtonH").enabled && !Btn("mConfirmButtonH").enabled);
                // Chip 3 in room 1 is 50K. A pending bet enables Confirm and Undo and disables
                // Same.
                c.Do("click " + B + "mBetChipsButtonsK[3]");
                c.Do("click " + Cell("24", "5"));
                Assert.Equal(50000, UIGame7Root.Instance.CurOneChips);
                Assert.True(Btn("mConfirmButtonH").enabled && Btn("mUndoButtonV").enabled && !Btn("mSameButtonH").enabled);
                c.Do("click " + B + "mConfirmButtonH");
                // The bet sends the cells and their amounts as parallel arrays.
                Game7Proto.CS_BET bet = JsonUtility.FromJson<Game7Proto.CS_BET>(Sent(c, 1));
                Assert.Equal(new[] { 5 }, bet.cells);
                Assert.Equal(new[] { 50000L }, bet.chips);
                Assert.False(Btn("mConfirmButtonH").enabled);
                Push(c, 1, "\"result\":true,\"cells\":[5],\"chips\":[50000],\"coin\":950000", Coin(c, 950000));
                Assert.True(Btn("mSameButtonH").enabled && !Btn("mConfirmButtonH").enabled);
                // Clear removes only the unconfirmed bet on cell 6; the confirmed 50K on cell 5
                // stays.
                c.Do("click " + Cell("24", "6"));
                c.Do("click " + B + "mClearButtonV");
                Assert.Equal("", c.Text(Cell("24", "6/Bet")));
                Assert.Equal("50K", c.Text(Cell("24", "5/Bet")));

                // The history tab sends subcmd 3 with empty privatedata and takes the pressed
                // sprite, and its answer lists the numbers separated by spaces. The statistics tab
                // then sends subcmd 4 and resets the history tab's sprite.
                c.Do("click " + B + "mHistoryButton");
                Assert.Equal("", Sent(c, 3));
                Assert.Equal("mOnClickSprite", Host.Program.Find(B + "mHistoryButton/Tab").GetComponent<Image>().sprite.name);
                Push(c, 3, "\"numbers\":[7,17,0]", () => c.Text("Game7Root/mDataText") == "7 17 0");
                c.Do("click " + B + "mStatisticButton");
                Sent(c, 4);
                Push(c, 4, "\"hot\":[7,9],\"cold\":[3]", () => c.Text("Game7Root/mDataText").EndsWith(": 3"));
                Assert.Equal("mNoClickSprite", Host.Program.Find(B + "mHistoryButton/Tab").GetComponent<Image>().sprite.name);
                c.Do("click " + B + "mPayoutButton");
                // Payout and limit are shown from the room's own data, without a request; room 1's
                // limits are 1,000 and 10,000.
                Assert.Equal(string.Format(LocManager.GetInstance().GetText(KEY.KEY_GAME7_PAYOUT), 23), c.Text("Game7Root/mDataText"));
                c.Do("click " + B + "mLimitButton");
                Assert.Equal(string.Format(LocManager.GetInstance().GetText(KEY.KEY_GAME7_LIMIT), UtilityMethodCollection.ToMoneyString(1000.0), UtilityMethodCollection.ToMoneyString(10000.0)), c.Text("Game7Root/mDataText"));

                // The panel hides once the wheel turns. Leave sends subcmd 2, and an accepted
                // answer loads the Lobby scene and clears the entered room.
                Push(c, 102, "\"logicSeq\":5");
                Assert.False(c.Shows(B + "mMoveTfBgH"));
                c.Do("click " + B + "mLeaveButton");
                Sent(c, 2);
                Push(c, 2, "\"result\":true", () => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Lobby");
                Assert.Null(LobbyManager.GetInstance().GetRoomEnter());
            }
        }

        [Fact]
        public void TheKeypadGivesTheCustomChipItsAmount()
        {
            using (Client c = InRoom("1"))
            {
                string pad = B + "mInputChips/";
                // Chip 6 is the custom chip and opens the keypad. Typing 1, 2, 0 shows 120, Delete
                // drops the last digit, and OK closes the pad with the amount set to 12.
                c.Do("click " + B + "mBetChipsButtonsK[6]");
                Assert.True(c.Shows(B + "mInputChips"));
                foreach (char d in "120") c.Do("click " + pad + d);
                Assert.Equal(UtilityMethodCollection.ToMoneyString(120.0), c.Text(pad + "mNumText"));
                c.Do("click " + pad + "mDeleteBtn");
                c.Do("click " + pad + "mOkBtn");
                Assert.False(c.Shows(B + "mInputChips"));
                Assert.Equal("12", c.Text(B + "mBetChipsButtonsK[6]/Label"));
                c.Do("click " + Cell("24", "3"));
                Assert.Equal("12", c.Text(Cell("24", "3/Bet")));

                // Reopening starts from an empty entry. OK with nothing typed shows the
                // input-error tip and keeps the pad open, and closing it keeps the earlier 12.
                c.Do("click " + B + "mBetChipsButtonsK[6]");
                Assert.Equal("", c.Text(pad + "mNumText"));
                c.Do("click " + pad + "mOkBtn");
                Assert.True(c.Shows(pad + "mOkBtn"));
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_GAME7_INPUT_ERROR), c.Text("DyUIRoot/TipsPageVertical/mTipsText"));
                c.Do("click " + pad + "mCloseBtn");
                Assert.False(c.Shows(B + "mInputChips"));
                Assert.Equal(12, UIGame7Root.Instance.CurOneChips);
            }
        }

        [Fact]
        public void TheKeypadTakesEighteenCharactersAndClosingItEmptyGoesBackToTheChipBefore()
        {
            using (Client c = InRoom("1"))
            {
                string pad = B + "mInputChips/";
                // Chip 2 (10K) is selected before the custom chip. Thirty nines are typed, and the
                // shown text must stop at 18 to 21 characters.
                c.Do("click " + B + "mBetChipsButtonsK[2]");
                c.RunUntil(() => false, 1f / 30f, 3);
                c.Do("click " + B + "mBetChipsButtonsK[6]");
                c.RunUntil(() => false, 1f / 30f, 3);
                for (int i = 0; i < 30; i++) c.Do("click " + pad + "9");
                string shown = c.Text(pad + "mNumText");
                Assert.True(shown.Length >= 18 && shown.Length < 22, shown);
                c.Do("click " + pad + "mCloseBtn");
                c.RunUntil(() => false, 1f / 30f, 3);
                // Closing the pad with no amount leaves the custom label as "?" and returns the
                // choice to chip 2, raised to 15 again, with 10000 as the chip amount.
                Assert.Equal("?", c.Text(B + "mBetChipsButtonsK[6]/Label"));
                Assert.Equal(15f, Chip(2).transform.localPosition.y);
                Assert.Equal(0f, Chip(6).transform.localPosition.y);
                Assert.Equal(10000, UIGame7Root.Instance.CurOneChips);
            }
        }

        [Fact]
        public void ChipButtonsPastTheRoomsChipsAreCustomSlotsThatKeepTheAmount()
        {
            using (Client c = InRoom("1", true, new[] { 1000, 5000, 10000, 50000 }))
            {
                // With four room chips, buttons 4 and 5 show "?". Clicking them keeps 1000 as the
                // amount while each one is raised as the chosen button; button 6 still opens the
                // keypad.
                Assert.Equal("?", c.Text(B + "mBetChipsButtonsK[4]/Label"));
                foreach (int i in new[] { 4, 5 })
                {
                    c.Do("click " + B + "mBetChipsButtonsK[" + i + "]");
                    c.RunUntil(() => false, 1f / 30f, 3);
                    Assert.Equal(1000, UIGame7Root.Instance.CurOneChips);
                    Assert.Equal(15f, Chip(i).transform.localPosition.y);
                }
                c.Do("click " + B + "mBetChipsButtonsK[6]");
                Assert.True(c.Shows(B + "mInputChips"));
            }
        }

        [Fact]
        public void AResultDuringTheTiltTurnsTheTableFlatWithoutShowingTheTiltsFrames()
        {
            using (Client c = InRoom("1"))
            {
                string frame = "Game7Root/mTableChips/mTableFrameGoH";
                // Pushes without the helper and waits in 0.001 s steps so that the tilt has barely
                // started when the result arrives.
                c.Server.Push("{\"cmd\":10,\"gameid\":\"7\",\"subcmd\":102,\"body\":{\"logicSeq\":5}}");
                Assert.True(c.RunUntil(() => UIGame7Root.Instance.LogicSeq == 5, 0.001f));
                c.RunUntil(() => false, 0.05f, 3);
                c.Server.Push("{\"cmd\":10,\"gameid\":\"7\",\"subcmd\":103,\"body\":{\"logicSeq\":6,\"number\":3,\"coin\":1000000}}");
                Assert.True(c.RunUntil(() => UIGame7Root.Instance.LogicSeq == 6, 0.001f));
                bool tilted = false;
                // Across 12 steps of 0.05 s after the result, the tilt frame never shows, the mask
                // shows, and the table is flat.
                c.RunUntil(() => { tilted |= c.Shows(frame); return false; }, 0.05f, 12);
                Assert.False(tilted);
                Assert.True(c.Shows("Game7Root/mTableChips/mTableMaskGo"));
                Assert.Equal(0f, Host.Program.Find("Game7Root/mTableChips/mTableImgH").transform.localEulerAngles.x, 1);
            }
        }

        [Fact]
        public void HoldingATableChipOpensTheBoxWithItsBet()
        {
            using (Client c = InRoom("1"))
            {
                // The click places room 1's smallest chip, 1K. Holding the moved chip opens the
                // float box at the chip's position with its bet, and releasing the chip hides it.
                c.Do("click " + Cell("24", "7"));
                GameObject chip = Host.Program.Find(Cell("24", "7/Chip"));
                chip.transform.position = new Vector3(30, 40, 0);
                Pointer.Press(chip);
                Assert.True(c.Shows("Game7Root/mFloatBoxText"));
                Assert.Equal(UtilityMethodCollection.ToMoneyString(1000.0), c.Text("Game7Root/mFloatBoxText"));
                Assert.Equal(new Vector3(30, 40, 0), Host.Program.Find("Game7Root/mFloatBoxText").transform.position);
                Pointer.Release(chip);
                Assert.False(c.Shows("Game7Root/mFloatBoxText"));
            }
        }

        [Fact]
        public void TheMarqueeDropsTheBroadcastsForAnotherTableTypeAndShowsThoseForThisOne()
        {
            using (Client c = InRoom("2", false))
            {
                // Broadcasts start with "7" followed by a table type, "24" or "36", neither of
                // which is shown. Room 2 is a 36 table, so only the second broadcast shows, and
                // the first one is not left in the queue.
                c.Server.Push("{\"cmd\":11,\"body\":{\"content\":\"724For the 24 table\"}}");
                c.Server.Push("{\"cmd\":11,\"body\":{\"content\":\"736For the 36 table\"}}");
                Assert.True(c.RunUntil(() => c.Shows("Marquee/showRoot/mValueText")));
                Assert.Equal("For the 36 table", c.Text("Marquee/showRoot/mValueText"));
                Assert.Empty(LobbyManager.GetInstance().GetBroadCasterQueue());
            }
        }

        [Fact]
        public void ChipsBelowTheRoomsSmallestBetAreGreyedAndTheFirstOtherIsChosen()
        {
            using (Client c = InRoom("3"))
            {
                // Room 3's smallest bet is 100K. Chips 0 to 3 are disabled and grey (116/255),
                // chips 4 and 5 are enabled and white, and chip 4 is chosen and raised.
                for (int i = 0; i < 6; i++)
                {
                    Assert.Equal(i >= 4, Chip(i).enabled);
                    Assert.Equal(i >= 4 ? Color.white : new Color(116f / 255f, 116f / 255f, 116f / 255f), Chip(i).GetComponent<Image>().color);
                }
                Assert.Equal(100000, UIGame7Root.Instance.CurOneChips);
                Assert.Equal(15f, Chip(4).transform.localPosition.y);
                // Clicking a disabled chip keeps 100000 as the amount.
                c.Do("click " + B + "mBetChipsButtonsK[1]");
                Assert.Equal(100000, UIGame7Root.Instance.CurOneChips);
            }
        }

        [Fact]
        public void UndoTakesBackEachStepAndTwoXAndSameAddToThePlacedBets()
        {
            using (Client c = InRoom("1"))
            {
                // Two clicks on 7 make 2K and one on E1 makes 1K, and 2x doubles these pending
                // bets to 4K and 2K. The first Undo reverses the doubling, and the second removes
                // E1.
                c.Do("click " + Cell("24", "7"));
                c.Do("click " + Cell("24", "7"));
                c.Do("click " + Cell("24", "E1"));
                c.Do("click " + B + "mBet2xButtonH");
                Assert.Equal("4K", c.Text(Cell("24", "7/Bet")));
                Assert.Equal("2K", c.Text(Cell("24", "E1/Bet")));
                c.Do("click " + B + "mUndoButtonH");
                Assert.Equal("2K", c.Text(Cell("24", "7/Bet")));
                Assert.Equal("1K", c.Text(Cell("24", "E1/Bet")));
                c.Do("click " + B + "mUndoButtonV");
                Assert.Equal("", c.Text(Cell("24", "E1/Bet")));
                // Only cell 7 is confirmed. After that, 2x doubles the confirmed 2K on 7 as well,
                // so the second bet sends 7 and 26 (E1's cell) at 2000 each.
                c.Do("click " + B + "mConfirmButtonV");
                Assert.Equal(new[] { 7 }, JsonUtility.FromJson<Game7Proto.CS_BET>(Sent(c, 1)).cells);
                Push(c, 1, "\"result\":true,\"cells\":[7],\"chips\":[2000],\"coin\":998000", Coin(c, 998000));
                c.Do("click " + Cell("24", "E1"));
                c.Do("click " + B + "mBet2xButtonH");
                c.Do("click " + B + "mConfirmButtonH");
                Game7Proto.CS_BET doubled = JsonUtility.FromJson<Game7Proto.CS_BET>(Sent(c, 1, 2));
                Assert.Equal(new[] { 7, 26 }, doubled.cells);
                Assert.Equal(new[] { 2000L, 2000L }, doubled.chips);
                // A refused bet marks E1's chip with the error sprite and shows errmsg in the
                // message box.
                Push(c, 1, "\"result\":false,\"errmsg\":\"Over the limit\"", () => c.Shows("DyUIRoot/MessageBoxPageVertical"));
                Assert.Equal("mErrorBetSprite", Host.Program.Find(Cell("24", "E1/Chip")).GetComponent<Image>().sprite.name);
                Assert.Equal("Over the limit", c.Text("DyUIRoot/MessageBoxPageVertical/mMessageText"));

                // After a full round, Same replaces the last accepted bet, 2K on 7, and not the
                // refused bet on E1.
                Push(c, 102, "\"logicSeq\":5");
                Push(c, 103, "\"logicSeq\":6,\"number\":3,\"coin\":998000");
                Push(c, 101, "\"logicSeq\":7");
                Assert.Equal("", c.Text(Cell("24", "7/Bet")));
                c.Do("click " + B + "mSameButtonV");
                Assert.Equal("2K", c.Text(Cell("24", "7/Bet")));
                Assert.Equal("", c.Text(Cell("24", "E1/Bet")));
            }
        }
    }
}
