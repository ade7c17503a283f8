/*
 * Drives the lottery game, reached from a lobby whose account holds game 100 through DirectGame.
 * Helpers type on the game's keypad, build paths of the cloned option panels, decode the bet the
 * client sent last and push bet answers from the server. Tests check the odds, discounts and bet
 * codes each option gives, how answers are accepted or dropped by logicSeq, room re-entry without
 * duplicate panels, the server's leave message, the rolling amount panel, the item pool, default
 * labels and the live stream controls. Most tests share the lottery reached by InLottery; the pool
 * and label tests use no client.
 */
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The lottery (game 40) entered from the lobby, its answers pushed on the server stand-in.</summary>
    public class LotteryTests
    {
        /// <summary>
        /// Path prefixes of the game root, its keypad and the live stream panel.
        /// </summary>
        const string G = "Game40/", Keys = "Game40/keysObj/", Live = "Game40/smallGamePage/liveStream/";

        /// <summary>
        /// The game counts as entered only once its name label shows the logged-in account, using
        /// the Shows filter on the label's text.
        /// </summary>
        static Client InLottery()
        {
            Client c = LobbyTests.InLobby(100);
            UILobby.Instance().DirectGame("100");
            Assert.True(c.RunUntil(() => c.Shows(G + "myName text=\"frank01\"")));
            return c;
        }

        /// <summary>
        /// Clicks one keypad key, then each digit in turn; Type(c, "numKey", 1, 2, 3, 4) clicks
        /// numKey and then digits[1] through digits[4].
        /// </summary>
        static void Type(Client c, string key, params int[] digits)
        {
            c.Do("click " + Keys + key);
            foreach (int d in digits) c.Do("click " + Keys + "digits[" + d + "]");
        }

        /// <summary>
        /// Panel(3) gives Game40/gameMiddle/AllGame[3](Clone)/, the panel cloned for that option.
        /// </summary>
        static string Panel(int game) { return G + "gameMiddle/AllGame[" + game + "](Clone)/"; }

        /// <summary>The bet the client sent last, from the game message's private data.</summary>
        static JsonNode SentBet(Client c)
        {
            // Searches the received list under its lock for the last message with subcmd 1. Its
            // body.privatedata is a JSON string, so it is parsed a second time to give the bet
            // object. Last throws if no such message exists.
            lock (c.Received) return JsonNode.Parse(JsonNode.Parse(c.Received.Last(r => r.Contains("\"subcmd\":1")))["body"]["privatedata"].GetValue<string>());
        }

        /// <summary>
        /// Wraps the given members in a cmd 10, game 40, subcmd 1 message, so body is written
        /// without its braces.
        /// </summary>
        static void PushBet(Client c, string body)
        {
            c.Server.Push("{\"cmd\":10,\"gameid\":\"40\",\"subcmd\":1,\"body\":{" + body + "}}");
        }

        [Fact]
        public void ANumberBetIsTypedSentAndItsAnswerOpensTheDetails()
        {
            using (Client c = InLottery())
            {
                Assert.Equal("frank01", c.Text(G + "myName"));
                Assert.Equal(UtilityMethodCollection.ToMoneyString(5000.0), c.Text(G + "myCoin"));
                // Nine play types are offered, in this order.
                Assert.Equal(new[] { "QUICK BET", "4D/3D/2D KOMBINASI", "2D KOMBINASI", "COLOK JITU", "SHIO", "TENGAH TEPI", "DASAR", "SILANG HOMO", "KEMBANG KEMPIS" },
                    UIGame40Root.GetInstance().GetComponentInChildren<Dropdown>().options.Select(o => o.text));
                c.Do("click Game40/smallGamePage/games[3]");
                // Option 3 shows the CHINA4D label and a close time ending at 11:30.
                Assert.Equal("CHINA4D", c.Text(Panel(3) + "ctry"));
                Assert.EndsWith(" 11:30", c.Text(Panel(3) + "dTimee"));

                // Typing 1234, then delete and 5, leaves 1235: delete drops the last digit before
                // the 5 is added.
                Type(c, "numKey", 1, 2, 3, 4);
                Type(c, "deleteKey", 5);
                Assert.Equal("1235", c.Text(Panel(3) + "numText"));
                Assert.Equal("93x", c.Text(Panel(3) + "oddsText"));
                // An amount of 200 shows a discount of 50 on this option.
                Type(c, "betKey", 2, 0, 0);
                Assert.Equal(UtilityMethodCollection.ToMoneyString(200.0), c.Text(Panel(3) + "betText"));
                Assert.Equal(UtilityMethodCollection.ToMoneyString(50.0), c.Text(Panel(3) + "discText"));
                c.Do("click " + Keys + "submitKey");
                Assert.True(c.RunUntil(() => c.CountReceived("\"subcmd\":1") == 1));
                JsonNode bet = SentBet(c);
                // The decoded bet carries the option index 3 as betType, along with the typed
                // number and the amount.
                Assert.Equal(new[] { 3, 1235, 200 }, new[] { (int)bet["betType"], (int)bet["betNum"], (int)bet["money"] });

                // A success answer with logicSeq 1 opens the bet details and clears the number
                // field. The pushed odds 930000 appear as 93x, and the root keeps the sequence 1.
                PushBet(c, "\"isOk\":true,\"logicSeq\":1,\"countryType\":1,\"roomType\":3,\"betNum\":1235,\"money\":200,\"odds\":930000");
                Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/LotteryBetList/mPlayText")));
                Assert.Equal(new[] { "CHINA4D", "COLOK JITU", "1235", "93x" }, new[] { "mLotteryText", "mPlayText", "mNumText", "mOddsText" }.Select(t => c.Text("DyUIRoot/LotteryBetList/" + t)));
                Assert.Equal(string.Empty, c.Text(Panel(3) + "numText"));
                Assert.Equal(1, UIGame40Root.GetInstance().GetLogicSeq());
            }
        }

        [Fact]
        public void AFourDRowShowsTheRoomsOddsAndCloseTimeAndItsBetIsSentWithItsCode()
        {
            using (Client c = InLottery())
            {
                // Option 0 sends roomType 0 and betType 0 with the typed number 4321, and its odds
                // label reads 90x.
                c.Do("click Game40/smallGamePage/games[0]");
                Assert.EndsWith(" 11:30", c.Text(Panel(0) + "dTimee"));
                Type(c, "numKey", 4, 3, 2, 1);
                Assert.Equal("90x", c.Text(Panel(0) + "oddsText"));
                Type(c, "betKey", 1, 0, 0);
                c.Do("click " + Keys + "submitKey");
                Assert.True(c.RunUntil(() => c.CountReceived("\"subcmd\":1") == 1));
                Assert.Equal(new[] { 0, 0, 4321 }, new[] { (int)SentBet(c)["roomType"], (int)SentBet(c)["betType"], (int)SentBet(c)["betNum"] });
            }
        }

        [Fact]
        public void SilangHomoAndKembangKempisShowTheirRoomsOddsAndSendTheirCodes()
        {
            using (Client c = InLottery())
            {
                // Option 11 shows two odds labels and option 12 shows three, which is game - 9.
                // The received count game - 10 is cumulative, one after 11 and two after 12, and
                // the bet codes sent are 902 and 1002.
                foreach (int game in new[] { 11, 12 })
                {
                    string o = Panel(game) + "mOptions/";
                    c.Do("click Game40/smallGamePage/games[" + game + "]");
                    Assert.Equal(new[] { "1.910", "1.920", "1.930" }.Take(game - 9), Enumerable.Range(0, game - 9).Select(i => c.Text(o + "oddsT[" + i + "]")));
                    c.Do("click " + o + "toogleType[1]");
                    // Clear, then 5 and 0, sets an amount of 50.
                    Type(c, "clearKey", 5, 0);
                    c.Do("click " + Keys + "submitKey");
                    Assert.True(c.RunUntil(() => c.CountReceived("\"subcmd\":1") == game - 10));
                    Assert.Equal(game == 11 ? 902 : 1002, (int)SentBet(c)["betType"]);
                    // Back returns to the option list before the next option is opened.
                    c.Do("click Game40/btnBack");
                }
            }
        }

        [Fact]
        public void AnEmptyBetIsNotSentAndARefusedOneShowsTheServersError()
        {
            using (Client c = InLottery())
            {
                c.Do("click Game40/smallGamePage/games[3]");
                // A number with no amount is refused on the client with a tip, and nothing is
                // sent.
                Type(c, "numKey", 7);
                c.Do("click " + Keys + "submitKey");
                Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/TipsPageVertical/mTipsText")));
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_LOTTERY_BET_EMPTY), c.Text("DyUIRoot/TipsPageVertical/mTipsText"));
                Assert.Equal(0, c.CountReceived("\"subcmd\":1"));

                // A refused answer shows the server's error text unchanged and opens no bet list.
                PushBet(c, "\"isOk\":false,\"error\":\"Betting is closed\",\"logicSeq\":1");
                Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/TipsPageVertical/mTipsText text=\"Betting is closed\"")));
                Assert.False(c.Shows("DyUIRoot/LotteryBetList"));
            }
        }

        [Fact]
        public void TheOptionPanelsGiveTheirBetCodesAndOdds()
        {
            using (Client c = InLottery())
            {
                c.Do("click Game40/smallGamePage/games[9]");
                string o = Panel(9) + "mOptions/";
                // The panel of option 9 is a Game16Item2, whose bet type and odds are read
                // directly.
                Game16Item2 dasar = UIGame40Root.GetInstance().GetComponentInChildren<Game16Item2>();
                Assert.Equal(new[] { "1.930", "1.940", "1.910", "1.920" }, Enumerable.Range(0, 4).Select(i => c.Text(o + "oddsT[" + i + "]")));
                // Clicking toggle 2 and then toggle 0 leaves only toggle 0 selected: code 703,
                // odds 1.93, and only its Image shown.
                c.Do("click " + o + "toogleType[2]");
                c.Do("click " + o + "toogleType[0]");
                Assert.Equal(703, dasar.GetBetType());
                Assert.Equal(1.93f, dasar.GetOdds());
                Assert.True(c.Shows(o + "toogleType[0]/Image") && !c.Shows(o + "toogleType[2]/Image"));
                // Clear, then 3, 0, 0, sets 300, which is sent together with code 703.
                Type(c, "clearKey", 3, 0, 0);
                c.Do("click " + Keys + "submitKey");
                Assert.True(c.RunUntil(() => c.CountReceived("\"subcmd\":1") == 1));
                Assert.Equal(new[] { 703, 300 }, new[] { (int)SentBet(c)["betType"], (int)SentBet(c)["money"] });
                // Clicking the selected toggle again deselects it, so the bet type falls to 0.
                c.Do("click " + o + "toogleType[0]");
                Assert.Equal(0, dasar.GetBetType());

                c.Do("click Game40/btnBack");
                c.Do("click Game40/smallGamePage/games[8]");
                c.Do("click " + Panel(8) + "mOptions/toogleType[1]");
                // On option 8, toggle 1 gives code 602.
                Assert.Equal(602, UIGame40Root.GetInstance().GetComponentInChildren<Game16Item3>().GetBetType());

            }
        }

        [Fact]
        public void OddsAndDiscountAreTheRoomTypes()
        {
            using (Client c = InLottery())
            {
                UIGame40Root root = UIGame40Root.GetInstance();
                // Odds are looked up by bet code and room type together: 703 gives 19300 in room 9
                // and 0 in room 8.
                Assert.Equal(19300, root.GetOdds(703, 9).odds);
                Assert.Equal(0, root.GetOdds(703, 8).odds);
                // The discount depends on the selected option: 25.0 for option 3, 0.0 for option
                // 9, and 0.0 when the first argument is 0.
                root.SelectGame(3);
                Assert.Equal(25.0, root.calcDiscount(5000, 100));
                root.SelectGame(9);
                Assert.Equal(0.0, root.calcDiscount(5000, 100));
                // GetRoomOdds uses the selected option's room, so after selecting 9 it matches
                // GetOdds(703, 9).
                Assert.Equal(19300, root.GetRoomOdds(703).odds);
                Assert.Equal(0.0, root.calcDiscount(0, 100));
            }
        }

        [Fact]
        public void AnOutOfSequenceAnswerIsDroppedAndTheRoomIsEnteredAgainWithoutDuplicates()
        {
            using (Client c = InLottery())
            {
                c.Do("click Game40/smallGamePage/games[9]");
                // An answer with logicSeq 3 is dropped. No details open, a second cmd 6 message
                // reaches the server, and the client's sequence ends at 0.
                PushBet(c, "\"isOk\":true,\"logicSeq\":3");
                Assert.True(c.RunUntil(() => c.CountReceived("\"cmd\":6,") == 2, 1f / 30f, 120));
                Assert.False(c.Shows("DyUIRoot/LotteryBetList"));
                Assert.True(c.RunUntil(() => UIGame40Root.GetInstance().GetLogicSeq() == 0));
                // Entering again adds nothing: still nine play types, one panel for room type 9,
                // and its first odds label filled again.
                Assert.Equal(9, UIGame40Root.GetInstance().GetComponentInChildren<Dropdown>().options.Count);
                Assert.Single(UIGame40Root.GetInstance().GetComponentsInChildren<GameIDManager>(true), g => g.curRoomType == 9);
                Assert.Equal("1.930", c.Text(Panel(9) + "mOptions/oddsT[0]"));

                // An answer with logicSeq 2 and roomType 9 is then accepted and opens the bet
                // details.
                PushBet(c, "\"isOk\":true,\"logicSeq\":2,\"roomType\":9");
                Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/LotteryBetList/mPlayText")));

                // A room status whose list holds two 4D/3D/2D types still gives the group's rows once.
                JsonNode status = JsonNode.Parse(LobbyManager.GetInstance().GetRoomEnter().roomInfo.fixRoomPrivate);
                // The first room entry is cloned with room type 1 and pushed back inside a cmd 6
                // answer. The wait makes sure the client stored the new status before anything is
                // counted.
                JsonNode threeD = status["roomLists"][0].DeepClone();
                threeD["roomType"] = 1;
                status["roomLists"].AsArray().Add(threeD);
                c.Server.Push(new JsonObject { ["cmd"] = 6, ["body"] = new JsonObject { ["result"] = true, ["gameid"] = "40", ["roomid"] = "1", ["roomInfo"] = new JsonObject { ["fixRoomPrivate"] = status.ToJsonString() } } }.ToJsonString());
                Assert.True(c.RunUntil(() => LobbyManager.GetInstance().GetRoomEnter().roomInfo.fixRoomPrivate.Contains("\"roomType\":1,")));
                // Nine play types and nine GameIDManager panels, counting inactive ones, show that
                // nothing was added.
                Assert.Equal(9, UIGame40Root.GetInstance().GetComponentInChildren<Dropdown>().options.Count);
                Assert.Equal(9, UIGame40Root.GetInstance().GetComponentsInChildren<GameIDManager>(true).Length);
            }
        }

        [Fact]
        public void TheServersLeaveTakesThePlayerToTheLobbyWithHisCoinsAndReason()
        {
            const string Box = "DyUIRoot/MessageBoxPageVertical";
            using (Client c = InLottery())
            {
                // A leave template: RESULT and ID are replaced for each push, with a jetton of
                // 4321 and reason 115.
                string leave = "{\"cmd\":10,\"gameid\":\"40\",\"subcmd\":12,\"body\":{\"result\":RESULT,\"levelPlayerId\":\"ID\",\"jetton\":4321,\"reason\":\"115\"}}";
                // A leave for the other player id and a failed leave for this player are both
                // ignored, so the scene stays 40 and the coin stays 5000.
                c.Server.Push(leave.Replace("RESULT", "true").Replace("ID", "8"));
                c.Server.Push(leave.Replace("RESULT", "false").Replace("ID", "7"));
                c.RunUntil(() => false, 1f / 30f, 10);
                Assert.Equal("40", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.Equal(5000, LoginManager.GetInstance().GetAccountBaseInfo().coin);

                // A successful leave for id 7 returns to the lobby, sets the coin to the jetton
                // 4321 and shows the not-enough-coin message. OK on it clears the stored reason.
                c.Server.Push(leave.Replace("RESULT", "true").Replace("ID", "7"));
                Assert.True(c.RunUntil(() => c.Shows("GameList/m_RightButton")));
                Assert.Equal(4321, LoginManager.GetInstance().GetAccountBaseInfo().coin);
                Assert.True(c.RunUntil(() => c.Shows(Box)));
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_ROOM_COIN_NOT_ENOUGH), c.Text(Box + "/mMessageText"));
                c.Do("click " + Box + "/mOkButton");
                Assert.Equal(string.Empty, LobbyManager.GetInstance().GetBackReason());

                // Game 100 is clicked twice, after 15 and then 30 more steps, before the game is
                // awaited again.
                foreach (int frames in new[] { 15, 30 })
                {
                    c.RunUntil(() => false, 1f / 30f, frames);
                    c.Do("click GameList/100");
                }
                Assert.True(c.RunUntil(() => c.Shows(G + "myName")));
                // A leave with reason 0 returns to the lobby with no message box.
                c.Server.Push(leave.Replace("RESULT", "true").Replace("ID", "7").Replace("115", "0"));
                Assert.True(c.RunUntil(() => c.Shows("GameList/m_RightButton")));
                c.RunUntil(() => false, 1f / 30f, 10);
                Assert.False(c.Shows(Box));
            }
        }

        [Fact]
        public void TheLastAmountRollsDigitByDigitAndClosesThroughTheRoot()
        {
            using (Client c = InLottery())
            {
                LastAmountManager last = UIGame40Root.GetInstance().GetComponentInChildren<LastAmountManager>(true);
                string[] digits = { "localBouns[0]/mNum", "localBouns[1]/mNum", "localBouns[2]/mNum", "localBouns[3]/mNum" };
                last.gameObject.SetActive(true);
                // Rolls four digits from 37 to 1205. The panel stays active through the first
                // steps, then hides itself and leaves 1, 2, 0, 5 in its four digit labels.
                last.NumTo(4, 37, 1205);
                c.RunUntil(() => false, 0.1f, 3);
                Assert.True(last.gameObject.activeSelf);
                c.RunUntil(() => !last.gameObject.activeSelf, 0.1f, 15);
                Assert.Equal("1205", string.Concat(digits.Select(d => last.transform.Find(d).GetComponent<Text>().text)));

                last.gameObject.SetActive(true);
                // A second roll from 1205 to 1295 ends the same way, with 1295 in the labels.
                last.NumTo(4, 1205, 1295);
                c.RunUntil(() => !last.gameObject.activeSelf, 0.1f, 15);
                Assert.Equal("1295", string.Concat(digits.Select(d => last.transform.Find(d).GetComponent<Text>().text)));

                last.gameObject.SetActive(true);
                // Equal start and end values hide the panel within the call, before any step runs.
                last.NumTo(4, 1295, 1295);
                Assert.False(last.gameObject.activeSelf);
            }
        }

        [Fact]
        public void ThePoolGivesRowsBackByTypeOldestFirst()
        {
            // Builds a bare pool on a new object, with no client running.
            LotteryItemPool pool = new GameObject("pool").AddComponent<LotteryItemPool>();
            pool.InitPool();
            GameObject a = new GameObject("a"), b = new GameObject("b");
            pool.PushItem(a, LotteryItemPool.ItemType.SHIO);
            pool.PushItem(b, LotteryItemPool.ItemType.SHIO);
            // Rows are kept per type: nothing was stored as DASAR, the SHIO rows come back in the
            // order pushed, and the emptied type gives null.
            Assert.Null(pool.PopItem(LotteryItemPool.ItemType.DASAR));
            Assert.Same(a, pool.PopItem(LotteryItemPool.ItemType.SHIO));
            Assert.Same(b, pool.PopItem(LotteryItemPool.ItemType.SHIO));
            Assert.Null(pool.PopItem(LotteryItemPool.ItemType.SHIO));
        }

        [Fact]
        public void UnknownTypesGetTheDefaultLabels()
        {
            // The unknown code 99 gives the 4D/3D/2D play label and an empty lottery name, while
            // 14 and 3 map to their own labels.
            Assert.Equal("4D/3D/2D", WriteAllCoinData.getBetDetailPlayType(99));
            Assert.Equal("QUICK BET", WriteAllCoinData.getBetDetailPlayType(14));
            Assert.Equal(string.Empty, WriteAllCoinData.getLotteryType(99));
            Assert.Equal("KOREA", WriteAllCoinData.getLotteryType(3));
        }

        [Fact]
        public void TheLiveStreamPlaysTheChosenSourceAndItsControlsSlideAndHide()
        {
            using (Client c = InLottery())
            {
                c.Do("click Game40/smallGamePage/liveButton");
                UMP.UniversalMediaPlayer player = UIGame40Root.GetInstance().GetComponentInChildren<UMP.UniversalMediaPlayer>(true);
                // The live button starts the player on the first configured address.
                Assert.True(c.RunUntil(() => player.IsPlaying()));
                Assert.Equal(GameSetting.mLotteryLiveUrls[0], player.VideoPath);
                Assert.Equal("Source 2", c.Text(Live + "cn2/Text"));
                // Choosing the second source switches the address, marks its check image and shows
                // the network tip, which is gone after seven half-second steps.
                c.Do("click " + Live + "cn2");
                Assert.Equal(GameSetting.mLotteryLiveUrls[1], player.VideoPath);
                Assert.True(player.IsPlaying() && c.Shows(Live + "cn2/ImageCheck") && c.Shows(Live + "m_NetTipsRootGo"));
                c.RunUntil(() => false, 0.5f, 7);
                Assert.False(c.Shows(Live + "m_NetTipsRootGo"));

                // The play button toggles: the first click stops playback and shows the off
                // notice, the second hides the notice and plays again.
                c.Do("click " + Live + "m_VedioPlayButton");
                Assert.True(c.RunUntil(() => c.Shows(Live + "m_LiveOffInfoGo")));
                Assert.False(player.IsPlaying());
                c.Do("click " + Live + "m_VedioPlayButton");
                Assert.True(c.RunUntil(() => !c.Shows(Live + "m_LiveOffInfoGo")) && player.IsPlaying());

                Transform controls = Host.Program.Find(Live + "m_MoveVideoRoot").transform;
                // The controls reach x 60 after the first click and 11 one-second steps, and 0
                // after a second click and 9 steps. They are back at 60 after 2 more steps with no
                // click.
                c.Do("click " + Live + "m_LiveStreamButtom");
                c.RunUntil(() => false, 1f, 11);
                Assert.Equal(60f, controls.localPosition.x);
                c.Do("click " + Live + "m_LiveStreamButtom");
                c.RunUntil(() => false, 1f, 9);
                Assert.Equal(0f, controls.localPosition.x);
                c.RunUntil(() => false, 1f, 2);
                Assert.Equal(60f, controls.localPosition.x);

                // Close stops playback and hides the source buttons.
                c.Do("click " + Live + "close");
                Assert.False(player.IsPlaying() || c.Shows(Live + "cn1"));
            }
        }
    }
}
