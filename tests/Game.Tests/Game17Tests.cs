/*
 * Drives the Five Dragon game (id 17) through a simulated client and server: helpers place a
 * client on the slot page or at a table, and each test clicks scene paths, pushes JSON from the
 * server and asserts on shown text, visibility and the commands the client sent. Sent waits for
 * outgoing command-10 game-17 requests by subcmd, and Result pushes a canned reply carrying
 * logicSeq 7, so a test waits for a request with Sent before pushing its Result. The last test
 * builds the text, sound and symbol tables on a fresh client without entering the lobby.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The Five Dragon slot: the slot page and its carousel, the machine list, the table's panel, the game's tables.</summary>
    public class Game17Tests
    {
        /// <summary>
        /// Scene paths used by the tests; View lies under Slots, so both must change together if
        /// the slot page moves.
        /// </summary>
        const string Slots = "DyUIRoot/UIRoomSlotMachineInLobby";
        const string View = Slots + "/m_DragonView";
        const string Rooms = "DyUIRoot/UIRoomFiveDragonNewForVertical";
        const string Panel = "Game17Root/m_Button";

        /// <summary>The slot page opened from the lobby's carousel, its dragon carousel set up.</summary>
        static Client AtSlots()
        {
            // The account of this lobby starts at 5000 coins, which the panel test reads back as
            // the table's coin text.
            Client c = LobbyTests.InLobby(17);
            // The first click on the game tile only selects it, which shows m_OnlySelectShowGo[0];
            // a second click is needed to open the slot page.
            c.Do("click GameList/17");
            Assert.True(c.RunUntil(() => c.Shows("GameList/17/m_OnlySelectShowGo[0]")));
            // A condition that never holds turns RunUntil into a plain wait, here 15 steps of 1/30
            // second between the two clicks.
            c.RunUntil(() => false, 1f / 30f, 15);
            c.Do("click GameList/17");
            // The page counts as ready once the carousel's third dot, View/2, is shown.
            Assert.True(c.RunUntil(() => c.Shows(View + "/2")));
            return c;
        }

        static Game17.ViewForDragons Carousel()
        {
            // The component is looked up on each call, so assertions read the carousel's current
            // _curIndex and not a stale copy.
            return Host.Program.Find(View).GetComponent<Game17.ViewForDragons>();
        }

        /// <summary>At a Five Dragon table (room 1: bets 1, 2, 5 and 10), entered through the lobby.</summary>
        static Client AtTable()
        {
            Client c = LobbyTests.InLobby(17);
            // Enters room 1 by calling the lobby directly instead of clicking through the machine
            // list.
            LobbyManager.GetInstance().EnterRoomRequest("17", "1", -1L);
            // Bet text "1" is the first of the room's bets and marks the table as loaded.
            Assert.True(c.RunUntil(() => c.Shows("Game17Root/m_BetText text=\"1\"")));
            return c;
        }

        static bool Sent(Client c, int subcmd, int times = 1)
        {
            // Counts the prefix in requests the server received until there are at least times of
            // them; the comma after the subcmd keeps subcmd 1 from also matching 12 or 10.
            return c.RunUntil(() => c.CountReceived("\"cmd\":10,\"gameid\":\"17\",\"subcmd\":" + subcmd + ",") >= times);
        }

        static void Result(Client c, int subcmd, long win, long coin, int freeCount = 0)
        {
            // logicSeq is always 7 here, which the panel test checks through getLogicSeq;
            // freeCount defaults to 0, ending any free-game chain.
            c.Server.Push("{\"cmd\":10,\"gameid\":\"17\",\"subcmd\":" + subcmd + ",\"body\":{\"logicSeq\":7,\"win\":" + win + ",\"coin\":" + coin + ",\"freeCount\":" + freeCount + "}}");
        }

        [Fact]
        public void TheCarouselPagesByArrowsAndDotsAndItsCentredPageListsTheMachinesOfItsTypeToEnter()
        {
            using (Client c = AtSlots())
            {
                // Page 0 starts selected, so its m_SelectGo is shown before any input.
                Assert.True(c.Shows(View + "/Content/0/m_SelectGo"));
                c.Do("click " + View + "/m_RightPageButton");
                Assert.True(c.RunUntil(() => c.Shows(View + "/Content/1/m_SelectGo") && Carousel()._curIndex == 1));
                // Clicking dot 2 jumps straight to the third page, and the second page loses its
                // selection mark, so only one page is marked at a time.
                c.Do("click " + View + "/2");
                Assert.True(c.RunUntil(() => c.Shows(View + "/Content/2/m_SelectGo") && !c.Shows(View + "/Content/1/m_SelectGo")));
                // The left arrow moves from page 2 to page 1, and clicking page 0's button then
                // centres page 0, so the carousel ends at index 0.
                c.Do("click " + View + "/m_LeftPageButton");
                c.Do("click " + View + "/Content/0/m_Button");
                Assert.True(c.RunUntil(() => Carousel()._curIndex == 0 && c.Shows(View + "/Content/0/m_SelectGo")));

                // Clicking the button of the page that is already centred opens the machine list
                // instead of paging.
                c.Do("click " + View + "/Content/0/m_Button");
                Assert.True(c.RunUntil(() => c.Shows(Rooms + "/mContent/0/m_PlayButton")));
                Assert.Equal("FIVE DRAGONS", c.Text(Rooms + "/Title"));
                Assert.Equal("Pick a machine, then PLAY.\nVIEW watches a busy one.", c.Text(Rooms + "/Hint"));
                Assert.Equal("1", c.Text(Rooms + "/mContent/0/m_NumText"));
                Assert.Equal("PLAY", c.Text(Rooms + "/mContent/0/m_PlayBtnText"));

                // A cmd 7 room list for game 17: room 1 is free, room 2 carries a nickname and
                // minor and mini jackpots, so its tile reads VIEW and shows the jackpots through
                // ToMoneyString.
                c.Server.Push("{\"cmd\":7,\"body\":{\"gameid\":\"17\",\"rooms\":[{\"roomId\":\"1\"},{\"roomId\":\"2\",\"nickName\":\"gina001\",\"minor\":1500,\"mini\":300}]}}");
                Assert.True(c.RunUntil(() => c.Shows(Rooms + "/mContent/1/m_PlayButton")));
                Assert.Equal("gina001", c.Text(Rooms + "/mContent/1/m_NickNameText"));
                Assert.Equal("VIEW", c.Text(Rooms + "/mContent/1/m_PlayBtnText"));
                Assert.Equal(UtilityMethodCollection.ToMoneyString(1500.0), c.Text(Rooms + "/mContent/1/m_MinorText"));
                Assert.Equal(UtilityMethodCollection.ToMoneyString(300.0), c.Text(Rooms + "/mContent/1/m_MiniText"));

                // One step of 1/30 second passes before the click on the refreshed list.
                c.RunUntil(() => false, 1f / 30f, 1);
                c.Do("click " + Rooms + "/mContent/1/m_PlayButton");
                // Entering a busy machine still loads scene "17", and the entered room id is the
                // room the tile was built from, "2".
                Assert.True(c.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "17"));
                Assert.Equal("2", LobbyManager.GetInstance().GetRoomEnter().roomid);
            }
        }

        [Fact]
        public void ASwipeMovesTheCarouselByTheWholePagesDraggedForwardAndBack()
        {
            using (Client c = AtSlots())
            {
                GameObject view = Host.Program.Find(View);
                // Drags move by whole pages: 120 to the left goes from page 0 to page 1, 30 more
                // stays on page 1, and 80 more reaches page 2.
                UnityEngine.EventSystems.Pointer.Drag(view, new Vector2(-120f, 0f));
                Assert.Equal(1, Carousel()._curIndex);
                UnityEngine.EventSystems.Pointer.Drag(view, new Vector2(-30f, 0f));
                Assert.Equal(1, Carousel()._curIndex);
                UnityEngine.EventSystems.Pointer.Drag(view, new Vector2(-80f, 0f));
                Assert.Equal(2, Carousel()._curIndex);
                // With three pages the scroll positions are 0, 0.5 and 1, so page 2 settles at 1
                // and page 1 at 0.5.
                Assert.True(c.RunUntil(() => view.GetComponent<ScrollRect>().horizontalNormalizedPosition == 1f));
                UnityEngine.EventSystems.Pointer.Drag(view, new Vector2(120f, 0f));
                Assert.Equal(1, Carousel()._curIndex);
                Assert.True(c.RunUntil(() => view.GetComponent<ScrollRect>().horizontalNormalizedPosition == 0.5f && c.Shows(View + "/Content/1/m_SelectGo")));
            }
        }

        [Fact]
        public void TheTilesShowThePushedPlayersAndJackpotsInDigitsWithCommasAndPadding()
        {
            using (Client c = AtSlots())
            {
                // Opening the slot page sends exactly one subcmd 6 request; its reply is pushed
                // below.
                Assert.True(c.RunUntil(() => c.CountReceived("\"subcmd\":6,") == 1));
                // The jackpots sit in privateData as a JSON string inside the JSON, hence the
                // double escaping; the key spellings grandJackpot and majorJackPot are those the
                // client reads.
                c.Server.Push("{\"cmd\":10,\"gameid\":\"17\",\"subcmd\":6,\"body\":{\"units\":[{\"gameId\":\"17\",\"playerCnt\":3,\"privateData\":\"{\\\"grandJackpot\\\":1234567,\\\"majorJackPot\\\":890}\"}]}}");
                Assert.True(c.RunUntil(() => c.Text(Slots + "/Dragon/m_TotalPlayerText") == "3"));
                // The units list holds game 17 only, and the Birds tile stays in its no-game
                // state.
                Assert.True(c.Shows(Slots + "/Birds/m_NoGameAndHideRoot") && !c.Shows(Slots + "/Birds/m_HaveGameAndShowRoot"));

                Transform top = Host.Program.Find(Slots + "/Dragon/m_TopImgText").transform;
                Game17.UIGame17ImageNumberText bottom = Host.Program.Find(Slots + "/Dragon/m_BotImgText").GetComponent<Game17.UIGame17ImageNumberText>();
                // Reads the nine digit slots, keeps the active ones and joins the character at
                // index 16 of each sprite name, which the assertions compare with the expected
                // digits.
                System.Func<Transform, string> digits = t => string.Concat(Enumerable.Range(0, 9).Select(i => t.Find("m_TextImgChilds[" + i + "]")).Where(d => d.gameObject.activeSelf).Select(d => d.GetComponent<Image>().sprite.name[16]));
                Assert.True(c.RunUntil(() => top.GetComponent<Game17.UIGame17ImageNumberText>().text == "1234567" && bottom.text == "890"));
                Assert.Equal("1234567", digits(top));
                // Seven digits, 1234567, show both comma marks, while the three digits of 890
                // leave the right comma hidden.
                Assert.True(top.Find("m_CommaLeftGo").gameObject.activeSelf && top.Find("m_CommaRightGo").gameObject.activeSelf);
                Assert.Equal("890", digits(bottom.transform));
                Assert.False(bottom.transform.Find("m_CommaRightGo").gameObject.activeSelf);

                c.Server.Push("{\"cmd\":10,\"gameid\":\"17\",\"subcmd\":6,\"body\":{\"units\":[{\"gameId\":\"17\",\"playerCnt\":3,\"privateData\":\"{\\\"grandJackpot\\\":123456789,\\\"majorJackPot\\\":87654321}\"}]}}");
                // Nine- and eight-digit values are polled for up to 40 steps of 0.1 second before
                // the texts match.
                Assert.True(c.RunUntil(() => top.GetComponent<Game17.UIGame17ImageNumberText>().text == "123456789" && bottom.text == "87654321", 0.1f, 40));

                bottom.paddedText = "42";
                // paddedText fills every slot, active or not, so "42" reads as 000000042 across
                // the nine slots.
                Assert.Equal("000000042", string.Concat(Enumerable.Range(0, 9).Select(i => bottom.transform.Find("m_TextImgChilds[" + i + "]").GetComponent<Image>().sprite.name[16])));
            }
        }

        [Fact]
        public void ThePanelStepsAndPicksTheBetSpinsAtItAndShowsThePushedResult()
        {
            using (Client c = AtTable())
            {
                // A fresh table shows the first bet, the account's 5000 coins and no gamble
                // button, since nothing has been won yet.
                Assert.Equal("1", c.Text("Game17Root/m_BetText"));
                Assert.Equal(UtilityMethodCollection.ToMoneyString(5000.0), c.Text("Game17Root/m_CoinText"));
                Assert.False(c.Shows(Panel + "/m_GambleButton"));
                c.Do("click " + Panel + "/m_BetAddButton");
                Assert.Equal("2", c.Text("Game17Root/m_BetText"));
                // Two cuts from bet 2 end at 1: the second cut stays at the first bet and does not
                // go lower.
                c.Do("click " + Panel + "/m_BetCutButton");
                c.Do("click " + Panel + "/m_BetCutButton");
                Assert.Equal("1", c.Text("Game17Root/m_BetText"));
                c.Do("click " + Panel + "/m_BetMenuButton");
                Assert.True(c.Shows(Panel + "/m_BetRootGo"));
                Assert.Equal("10", c.Text(Panel + "/m_BetMenuRoot/3/Label"));
                // Menu entry 3 is the fourth bet of the room, 10, and picking it closes the menu.
                c.Do("click " + Panel + "/m_BetMenuRoot/3");
                Assert.Equal("10", c.Text("Game17Root/m_BetText"));
                Assert.False(c.Shows(Panel + "/m_BetRootGo"));

                c.Do("click " + Panel + "/m_SpinButton");
                Assert.True(Sent(c, 1));
                // The spin request at bet 10 carries privatedata "100".
                Assert.True(c.CountReceived("\"privatedata\":\"100\"") == 1);
                Assert.True(c.Shows(Panel + "/m_BetAddButton [button, disabled]"));
                // A second click while the spin is pending sends nothing; the count of subcmd 1
                // requests is still 1 after the result.
                c.Do("click " + Panel + "/m_SpinButton");
                Result(c, 1, 2500, 7400);
                Assert.True(c.RunUntil(() => c.Text("Game17Root/m_WinText") == UtilityMethodCollection.ToMoneyString(2500.0)));
                Assert.Equal(1, c.CountReceived("\"subcmd\":1,"));
                Assert.Equal(UtilityMethodCollection.ToMoneyString(7400.0), c.Text("Game17Root/m_CoinText"));
                // The logicSeq of the pushed result is kept by the root.
                Assert.Equal(7, Game17.UIGame17Root.Get().getLogicSeq());
                Assert.True(c.Shows(Panel + "/m_BetAddButton [button]") && c.Shows(Panel + "/m_GambleButton"));

                // The skip-animation click comes before the gamble, after the win has shown the
                // gamble button.
                c.Do("click " + Panel + "/m_SpecialForSkipAniButton");
                c.Do("click " + Panel + "/m_GambleButton");
                // Gambling sends subcmd 3 and hides its button until the gamble result, which sets
                // both win and coin.
                Assert.True(Sent(c, 3));
                Assert.False(c.Shows(Panel + "/m_GambleButton"));
                Result(c, 3, 5000, 9900);
                Assert.True(c.RunUntil(() => c.Text("Game17Root/m_CoinText") == UtilityMethodCollection.ToMoneyString(9900.0)));
                Assert.Equal(UtilityMethodCollection.ToMoneyString(5000.0), c.Text("Game17Root/m_WinText"));
            }
        }

        [Fact]
        public void AutoRoundsSpinOneAfterAnotherCountingDownUntilStopped()
        {
            using (Client c = AtTable())
            {
                c.Do("click " + Panel + "/m_AutoButton");
                Assert.True(c.Shows(Panel + "/m_AutoRootGo"));
                // The start button stays hidden until a round count is picked.
                Assert.False(c.Shows(Panel + "/m_AutoStartButton"));
                c.Do("click " + Panel + "/m_Auto50Button");
                // Picking 50 rounds shows the count in brackets on the start button.
                Assert.Equal("(50)", c.Text(Panel + "/m_AutoStartButton/text_unknow"));
                c.Do("click " + Panel + "/m_AutoStartButton");
                Assert.True(Sent(c, 1));
                Assert.False(c.Shows(Panel + "/m_AutoRootGo"));
                // While auto runs, the spin button is disabled and shows the remaining rounds, and
                // the auto button reads STOP.
                Assert.True(c.Shows(Panel + "/m_SpinButton [button, disabled]"));
                Assert.Equal("50", c.Text(Panel + "/m_SpinButton/text_auto"));
                Assert.Equal("STOP", c.Text(Panel + "/m_AutoButton/Label"));

                // Each result counts down by one, 50 to 49, and starts the next spin without
                // another click.
                Result(c, 1, 0, 4990);
                Assert.True(c.RunUntil(() => c.Text(Panel + "/m_SpinButton/text_auto") == "49"));
                Assert.True(Sent(c, 1, 2));
                // Stop is clicked while the second spin is pending; after its result and 20 steps
                // of 0.1 second, no third spin has been sent.
                c.Do("click " + Panel + "/m_AutoStopButton");
                Result(c, 1, 0, 4980);
                c.RunUntil(() => false, 0.1f, 20);
                Assert.Equal(2, c.CountReceived("\"subcmd\":1,"));
                // After stopping, the spin button shows text_des again and the auto button reads
                // AUTO.
                Assert.True(c.Shows(Panel + "/m_SpinButton/text_des") && !c.Shows(Panel + "/m_AutoStartButton"));
                Assert.Equal("AUTO", c.Text(Panel + "/m_AutoButton/Label"));
            }
        }

        [Fact]
        public void FreeGamesPlayOnTheirOwnAndTheOtherButtonsMuteOpenRefreshAndLeave()
        {
            using (Client c = AtTable())
            {
                c.Do("click " + Panel + "/m_FreeGameButton");
                Assert.True(Sent(c, 2));
                // A result with freeCount 1 keeps spin disabled and sends the next free spin on
                // its own; freeCount 0 ends the chain and enables spin.
                Result(c, 2, 100, 5100, 1);
                Assert.True(c.RunUntil(() => c.Shows(Panel + "/m_SpinButton [button, disabled]")));
                Assert.True(Sent(c, 2, 2));
                Result(c, 2, 100, 5200, 0);
                Assert.True(c.RunUntil(() => c.Shows(Panel + "/m_SpinButton [button]")));

                c.Do("click " + Panel + "/m_MusicButton");
                // The music button mutes the effects and disables the image of its "on" state; a
                // second click unmutes them.
                Assert.True(SoundManager.GetInstance().CheckEffIsMute());
                Assert.False(Host.Program.Find(Panel + "/m_MusicButton/on").GetComponent<Image>().enabled);
                c.Do("click " + Panel + "/m_MusicButton");
                Assert.False(SoundManager.GetInstance().CheckEffIsMute());

                c.Do("click " + Panel + "/m_RuleOpenButton");
                Assert.True(c.Shows("DyUIRoot/UIGame17RulePage"));
                // The rule button toggles the rule page: the second click closes it.
                c.Do("click " + Panel + "/m_RuleOpenButton");
                Assert.True(c.RunUntil(() => !c.Shows("DyUIRoot/UIGame17RulePage")));
                c.Do("click " + Panel + "/m_BankButton");
                Assert.True(c.Shows("DyUIRoot/BankPageVertical"));

                c.Do("click " + Panel + "/m_RefreshButton");
                Assert.True(Sent(c, 4));
                // After the refresh request, a cmd 5 push with a coin value replaces the shown
                // coins.
                c.Server.Push("{\"cmd\":5,\"body\":{\"coin\":9000}}");
                Assert.True(c.RunUntil(() => c.Text("Game17Root/m_CoinText") == UtilityMethodCollection.ToMoneyString(9000.0)));

                c.Do("click " + Panel + "/m_LeaveButton");
                Assert.True(Sent(c, 5));
                // Leaving sends subcmd 5, returns to the lobby's game list and clears the entered
                // room.
                Assert.True(c.RunUntil(() => c.Shows("GameList/m_RightButton")));
                Assert.Null(LobbyManager.GetInstance().GetRoomEnter());
            }
        }

        [Fact]
        public void AGameSeventeenBroadcastIsSplitAndItsSecondPartScrollsInTheMarquee()
        {
            using (Client c = AtTable())
            {
                // A broadcast whose content begins with 17 is split at the caret, and the marquee
                // scrolls only the text after it.
                c.Server.Push("{\"cmd\":11,\"body\":{\"content\":\"17Grand jackpot^Gina won 5000\"}}");
                Assert.True(c.RunUntil(() => c.Shows("Marquee/showRoot/mValueText")));
                Assert.Equal("Gina won 5000", c.Text("Marquee/showRoot/mValueText"));
            }
        }

        [Fact]
        public void TheNewDragonTablesLoadTextsByIdAndLanguageSoundsAndSymbolsByPosition()
        {
            using (Client c = new Client())
            {
                // The tables are built on a bare client without entering the lobby, so Init alone
                // must load them.
                SymbolPoolLocManager tables = new SymbolPoolLocManager();
                tables.Init();
                Assert.Equal("ห้ามังกร", tables.GetText((int)KEY.KEY_GAME17NEW_TITLE, LanguageType.KEY_TH));
                Assert.Equal("Pemain", tables.GetText(2, LanguageType.KEY_IN));
                // Id 6 in English gives an empty string.
                Assert.Equal(string.Empty, tables.GetText(6, LanguageType.KEY_EN));
                Assert.Equal("FIVEDRAGON_CLICK_SPIN", tables.GetSoundName((int)SoundManager.Game17Sound.FIVEDRAGON_CLICK_SPIN));
                // Sound names are looked up by position; id 3 gives the string "xx".
                Assert.Equal("xx", tables.GetSoundName(3));
                Assert.Equal(7, tables.GetSymbolCount());
                Assert.Equal(new[] { "W", "S", "D", "T", "F", "A", "K" }, tables.GetSymbolShorthands());
                // Each symbol's info holds nine strings; for the turtle the first and last are
                // both its shorthand "T".
                Assert.Equal(new[] { "T", "icon_turtle", "jackpot_turtle", "20|50|200", "20|50|200", "20|50|200", "20|50|200", "20|50|200", "T" }, tables.GetSymbolInfo(SymbolType.TURTLE));
                Assert.Equal(5, tables.GetSymbolPools().Length);
                Assert.NotNull(tables.GetReelProbability(ReelType.REEL_5));
                // With seven symbols, the cast value 7 returns null instead of throwing.
                Assert.Null(tables.GetSymbolInfo((SymbolType)7));
            }
        }
    }
}
