using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using DominoProto;
using IxlaRio;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>The domino table (game 5) from a room of the lobby, with the game's messages pushed on the server stand-in.</summary>
    public class DominoTests
    {
        /// <summary>
        /// Path of the seated player's own 2D seat. The table always turns the player's chair to
        /// slot 0, so this holds whichever chair they took.
        /// </summary>
        const string Me = "Table/PlayerInfo_0 (0)/mUIGame4PlayerPokerGame/";
        const string T = "Table/mController/";

        /// <summary>A game message of the domino game as the server pushes it (quotes written ').</summary>
        static void Push(Client c, DOMINO_CMD_GAMEPLAYER_MSG sub, string body)
        {
            // The body is turned into JSON by swapping ' for ", then serialized again as a JSON
            // string, so privatedata carries the body as a string and not as an object. For
            // example, DOMINO_STAND_UP with "{'chair':0}" pushes a privatedata string that holds
            // {"chair":0}.
            c.Server.Push("{\"cmd\":10,\"gameid\":\"5\",\"subcmd\":" + (int)sub + ",\"body\":{\"privatedata\":" + JsonSerializer.Serialize(body.Replace('\'', '"')) + "}}");
        }

        /// <summary>
        /// Expected texts are built with the client's own money formatter, so the asserts follow
        /// its grouping and symbols rather than a hard-coded format.
        /// </summary>
        static string Money(long value)
        {
            return UtilityMethodCollection.ToMoneyString((double)value);
        }

        static string Text3D(string path)
        {
            return Host.Program.Find(T + path).GetComponent<TextMesh>().text;
        }

        static int Pile()
        {
            // Counts the lines of the screen dump that start with the pile path. Each visible tile
            // of the pile in the middle is one such line.
            return Host.Program.Show().Split('\n').Count(l => l.StartsWith(T + "m_FakeCardInMid["));
        }

        internal static List<string> Logs(LogType type)
        {
            List<string> logs = new List<string>();
            // The handler stays subscribed after the test, and the list keeps filling with every
            // message of that type logged from this call on. The lock guards against logs that
            // arrive from another thread while a test reads the list.
            Application.logMessageReceived += (text, trace, t) => { if (t == type) lock (logs) logs.Add(text); };
            return logs;
        }

        /// <summary>frank01 (5000 coins) watching room 1 (4 chairs, 100 to 10000 coins to take, base bet 10).</summary>
        static Client InRoom()
        {
            Client c = LobbyTests.InLobby(5);
            LobbyManager.GetInstance().EnterRoomRequest("5", "1", -1);
            // Waits until the jackpot button is shown and tile row 2 is gone.
            Assert.True(c.RunUntil(() => c.Shows("Table/mJackpotButton") && !c.Shows(T + "m_CardItems[2]")));
            return c;
        }

        static void SitDown(Client c, int slot, string coins)
        {
            // Opens the take-coin page, then the number pad, and enters the amount one digit at a
            // time. Each character of coins must be a digit, because it names a key button of the
            // pad.
            c.Do("click Table/PlayerInfo_0 (" + slot + ")/mSitdownButton");
            c.Do("click DyUIRoot/TakeCoinPageForVertical/mInputButton");
            // The condition never holds, so this runs exactly two frames between opening the pad
            // and clicking its keys.
            c.RunUntil(() => false, 1f / 30f, 2);
            foreach (char d in coins) c.Do("click DyUIRoot/TakeCoinPageForVertical/mInputNumPage/" + d);
            c.Do("click DyUIRoot/TakeCoinPageForVertical/mInputNumPage/mOkBtn");
            c.Do("click DyUIRoot/TakeCoinPageForVertical/mOkButton");
        }

        /// <summary>Seated at chair 2 (slot 3 while watching) with 500 coins; the table turns it to slot 0.</summary>
        static Client Seated()
        {
            Client c = InRoom();
            SitDown(c, 3, "500");
            // The name text at slot 0 appears only once the server has seated the player.
            Assert.True(c.RunUntil(() => c.Shows(Me + "mNameText")));
            return c;
        }

        [Fact]
        public void SittingDownChecksTheCoinsTakesThemToTheChairAndTurnsTheTableToIt()
        {
            using (Client c = InRoom())
            {
                // Seven slots are tried, but only 0, 1, 3 and 5 offer a seat for the four chairs.
                // Slot 2 does not exist on screen.
                Assert.Equal(new[] { 0, 1, 3, 5 }, Enumerable.Range(0, 7).Where(i => c.Shows("Table/PlayerInfo_0 (" + i + ")/mSitdownRootObj")));
                Assert.False(c.Shows("Table/PlayerInfo_0 (2)"));
                Assert.Equal(16, Pile());

                // 50 coins is below the room's 100 minimum, so the click shows a tip and no
                // take-coin page.
                LoginManager.GetInstance().SetAllCoin(50);
                c.Do("click Table/PlayerInfo_0 (1)/mSitdownButton");
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH), c.Text("DyUIRoot/Game5TopTipsPage/mTipsText"));
                Assert.False(c.Shows("DyUIRoot/TakeCoinPageForVertical"));

                LoginManager.GetInstance().SetAllCoin(5000);
                // 99999 is entered with 5000 coins held. The request carries 5000 and the account
                // drops to 0, as the next lines check.
                SitDown(c, 1, "99999");
                Assert.True(c.RunUntil(() => c.Shows(Me + "mNameText")));
                Assert.Equal(1, c.CountReceived("\"chair\":1,\"takeCoin\":5000"));
                Assert.Equal(0, LoginManager.GetInstance().GetAccountBaseInfo().coin);
                Assert.Equal(Money(5000), c.Text(Me + "mChipText"));
                Assert.Equal("frank01", Text3D("m_PlayerInfoItems[0]/m_NameText"));
                Assert.Equal(Money(5000), Text3D("m_PlayerChipsItems[0]/m_ValueText"));
                // Once the player is seated, an empty slot offers an invite instead of a seat. The
                // click only plays a sound, seen through the log.
                Assert.True(c.Shows("Table/PlayerInfo_0 (5)/mInviteRootObj") && !c.Shows("Table/PlayerInfo_0 (5)/mSitdownRootObj"));
                List<string> logs = Logs(LogType.Log);
                c.Do("click Table/PlayerInfo_0 (5)/mInviteButton");
                Assert.Contains(logs, l => l.Contains("play DOMINO_CLICK"));

                // cmd 12 seats a second member. With the player at chair 1, chair 3 is expected at
                // slot 3 in both the 2D and the 3D seat.
                c.Server.Push("{\"cmd\":12,\"body\":{\"result\":true,\"member\":{\"id\":\"8\",\"name\":\"gina001\",\"chair\":3,\"jetton\":800}}}");
                Assert.True(c.RunUntil(() => c.Shows("Table/PlayerInfo_0 (3)/mUIGame4PlayerPokerGame/mNameText")));
                Assert.Equal("gina001", c.Text("Table/PlayerInfo_0 (3)/mUIGame4PlayerPokerGame/mNameText"));
                Assert.Equal("gina001", Text3D("m_PlayerInfoItems[3]/m_NameText"));

                LoginManager.GetInstance().SetAllCoin(5000);
                // The coins are reset so that this sit-down passes the money check. The expected
                // answer is the seat-taken message box.
                SitDown(c, 5, "200");
                Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/MessageBoxPageVertical/mMessageText")));
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_GAME5_SEAT_TAKEN), c.Text("DyUIRoot/MessageBoxPageVertical/mMessageText"));
            }
        }

        [Fact]
        public void BackStandsASeatedPlayerUpAndLeavesTheRoomForTheLobby()
        {
            using (Client c = Seated())
            {
                c.Do("click Table/mBackButton");
                Assert.True(c.RunUntil(() => c.Shows("GameList/m_RightButton") && c.Server.State.Accounts["frank01"].InRoom == null));
                Assert.Null(LobbyManager.GetInstance().GetRoomEnter());
                Assert.Equal(1, c.CountReceived("\"gameid\":\"5\",\"subcmd\":8,\"body\":{\"privatedata\":\"{\\u0022chair\\u0022:2,"));
            }
        }

        [Fact]
        public void AHandIsDealtBetPottedAndWonAndThePlayersStandUp()
        {
            using (Client c = Seated())
            {
                // gina001 takes chair 0, which the tests then expect at slot 3.
                c.Server.Push("{\"cmd\":12,\"body\":{\"result\":true,\"member\":{\"id\":\"8\",\"name\":\"gina001\",\"chair\":0,\"jetton\":800}}}");
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_GAME_START, "{'button':0,'chairList':[2,0],'logicSeq':5}");
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_SEND_CARD, "{'chairList':[2,0],'cardCount':4,'cardList':[12,33,45,66],'points':[5,9],'logicSeq':6}");
                // Dealing is animated. The pile is checked at 12 while the player's last tile is
                // already shown, and it shrinks to 8 once both hands of four have been dealt from
                // 16.
                Assert.True(c.RunUntil(() => c.Shows(T + "m_CardItems[0]/m_Tiles[3] mesh=m_CardMesh[27]")));
                Assert.Equal(12, Pile());
                Assert.True(c.RunUntil(() => Pile() == 8));
                Assert.Contains(T + "m_CardItems[0]/m_Tiles[0] mesh=m_CardMesh[8]", Host.Program.Show());
                // Another player's tiles are dealt face down and get no mesh. The points [5,9] are
                // shown as "5:9".
                Assert.False(c.Shows(T + "m_CardItems[3]/m_Tiles[0] mesh"));
                Assert.Equal("5:9", c.Text(Me + "mPointText"));
                Assert.Equal("5:9", Text3D("m_CardItems[0]/m_PointText"));

                // A turn for chair 2 shows the call button and the head mask on the player's slot.
                // The raise button shows raiseValue (40).
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_NOTICE_BET, "{'chair':2,'leftTime':9000,'totalTime':15000,'callValue':20,'raiseValue':40,'logicSeq':7}");
                Assert.True(c.RunUntil(() => c.Shows(Me + "mCallButton")));
                Assert.True(c.Shows(T + "m_PlayerInfoItems[0]/m_HeadMask"));
                Assert.Equal(Money(40), c.Text(Me + "mAddChipText"));
                c.Do("click " + Me + "mCallButton");
                // Calling sends subcmd 5 with betState 2 and the callValue of 20 as bet, and hides
                // the call button.
                Assert.True(c.RunUntil(() => c.CountReceived("\"subcmd\":5,\"body\":{\"privatedata\":\"{\\u0022betState\\u0022:2,\\u0022bet\\u0022:20}\"}") == 1));
                Assert.False(c.Shows(Me + "mCallButton"));

                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_SEND_BET, "{'chair':2,'betState':2,'jetton':480,'totalBet':20,'logicSeq':8}");
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_SEND_BET, "{'chair':0,'betState':1,'jetton':780,'totalBet':20,'logicSeq':9}");
                // Each chair's bet (totalBet) goes to its own chip stack and its jetton to its
                // player stack. A later bet from chair 0 with betState 1 puts the black mask on
                // slot 3 and takes the turn mask off slot 0.
                Assert.True(c.RunUntil(() => Text3D("m_SendChipsItems[3]/m_ValueText") == Money(20)));
                Assert.Equal(Money(20), Text3D("m_SendChipsItems[0]/m_ValueText"));
                Assert.Equal(Money(480), Text3D("m_PlayerChipsItems[0]/m_ValueText"));
                Assert.Equal(Money(20), c.Text(Me + "mBetText"));
                Assert.False(c.Shows(T + "m_PlayerInfoItems[0]/m_HeadMask"));
                Assert.True(c.Shows(T + "m_PlayerInfoItems[3]/m_BlackMask"));

                // A pot update moves the bets into pot 0 and clears both the bet stacks and the 2D
                // bet text. The total text is nine digits grouped by three, so 40 shows as
                // 000,000,040.
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_UPDATE_POT, "{'potList':[40],'logicSeq':10}");
                Assert.True(c.RunUntil(() => Text3D("m_SendChipsItems[0]/m_ValueText") == string.Empty));
                Assert.Equal(Money(40), Text3D("m_PoolChipsItems[0]/m_ValueText"));
                Assert.Equal("000,000,040", Text3D("m_TableChipPoolCountText"));
                Assert.Equal(string.Empty, c.Text(Me + "mBetText"));
                Assert.True(c.Shows(T + "m_PoolChipsItems[0]/m_ChipItems[3] mesh=m_ChipsMesh[3]"));

                // The result empties the pot, sets the winner's stack to its new jetton and turns
                // the other hand face up. Chair 0's point 36 shows as "3:6", and the win shows
                // with a plus sign.
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_GAME_RESULT, "{'players':[{'chair':2,'cardList':[12,33,45,66],'point':59,'jetton':520,'win':40},{'chair':0,'cardList':[0,1,2,3],'point':36,'jetton':780,'win':0}],'winChair':2,'logicSeq':12}");
                Assert.True(c.RunUntil(() => Text3D("m_PoolChipsItems[0]/m_ValueText") == string.Empty));
                Assert.Equal(Money(520), Text3D("m_PlayerChipsItems[0]/m_ValueText"));
                Assert.True(c.Shows(T + "m_CardItems[3]/m_Tiles[0] mesh=m_CardMesh[0]"));
                Assert.Equal("3:6", Text3D("m_CardItems[3]/m_PointText"));
                Assert.Equal("+" + Money(40), Text3D("m_PlayerInfoItems[0]/m_WinText"));
                Assert.Equal("000,000,000", Text3D("m_TableChipPoolCountText"));
                // The result's logicSeq is stored, and the client answers with cmd 50 and that
                // logicSeq within 40 quarter-second frames.
                Assert.Equal(12, RootForIxlaRio.Get().GetLogicSeq());
                Assert.True(c.RunUntil(() => c.CountReceived("\"cmd\":50,\"logicSeq\":12") > 0, 0.25f, 40));

                // Stand-ups clear a seat: chair 0's slot 3 goes back to invite with its 3D name
                // emptied. When the player's own chair 2 stands up, slot 0 offers a seat again.
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_STAND_UP, "{'chair':0,'jetton':780,'logicSeq':13}");
                Assert.True(c.RunUntil(() => c.Shows("Table/PlayerInfo_0 (3)/mInviteRootObj")));
                Assert.Equal(string.Empty, Text3D("m_PlayerInfoItems[3]/m_NameText"));
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_STAND_UP, "{'chair':2,'jetton':520,'logicSeq':14}");
                Assert.True(c.RunUntil(() => c.Shows("Table/PlayerInfo_0 (0)/mSitdownRootObj")));
                Assert.False(c.Shows(Me + "mNameText"));
            }
        }

        [Fact]
        public void TheTurnRingRunsOutWithAWarningInItsLastSeconds()
        {
            using (Client c = Seated())
            {
                List<string> logs = Logs(LogType.Log);
                // leftTime 4000 shows as "4" seconds.
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_NOTICE_BET, "{'chair':2,'leftTime':4000,'totalTime':15000,'logicSeq':3}");
                Assert.True(c.RunUntil(() => c.Shows(T + "m_PlayerInfoItems[0]/m_HeadMask")));
                Assert.Equal("4", c.Text(Me + "mTimeText"));
                Assert.DoesNotContain(logs, l => l.Contains("play DOMINO_TIME_OUT"));
                // After 1.5 s of game time (2.5 s left) the time-out sound has played and the turn
                // is still running. Within 3 s more the mask goes away, and the sound has played
                // once in all.
                c.RunUntil(() => false, 0.25f, 6);
                Assert.Contains(logs, l => l.Contains("play DOMINO_TIME_OUT"));
                Assert.True(c.Shows(T + "m_PlayerInfoItems[0]/m_HeadMask"));
                Assert.True(c.RunUntil(() => !c.Shows(T + "m_PlayerInfoItems[0]/m_HeadMask"), 0.25f, 12));
                Assert.Single(logs, l => l.Contains("play DOMINO_TIME_OUT"));
            }
        }

        [Fact]
        public void TheLastTileIsPeekedByDraggingThenTurnedUpWithTheHandType()
        {
            using (Client c = Seated())
            {
                // A last tile of -1 is hidden. The drag card appears in its place, and tile 3
                // stays without a mesh.
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_SEND_CARD, "{'chairList':[2],'cardCount':4,'cardList':[15,24,33,-1],'points':[1,2],'logicSeq':4}");
                Assert.True(c.RunUntil(() => c.Shows("Table/mDragCard")));
                Assert.False(c.Shows(T + "m_CardItems[0]/m_Tiles[3] mesh"));
                GameObject drag = Host.Program.Find("Table/mDragCard");
                Transform card = drag.transform.Find("mCardGo");
                // A short drag moves the card right. Over 30 frames (1 s) it springs back, and a
                // click after that sends no reveal request (subcmd 16).
                Pointer.Drag(drag, new Vector2(10, 0));
                Assert.True(card.localPosition.x > 0.1f);
                c.RunUntil(() => false, 1f / 30f, 30);
                Assert.True(card.localPosition.x < 0.01f);
                Pointer.Click(drag);
                c.RunUntil(() => false, 1f / 30f, 20);
                Assert.Equal(0, c.CountReceived("\"subcmd\":16"));

                // A drag of 100 followed by a click sends the reveal request with an empty body.
                // The pushed last card then shows tile 6, the six-god hand type and the special
                // mark, and point 82 shows as "8:2".
                Pointer.Drag(drag, new Vector2(100, 0));
                Pointer.Click(drag);
                Assert.True(c.RunUntil(() => c.CountReceived("\"subcmd\":16,\"body\":{\"privatedata\":\"{}\"}") == 1));
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_SHOW_LAST_CARD, "{'chair':2,'cardList':[15,24,33,6],'point':82,'logicSeq':5}");
                Assert.True(c.RunUntil(() => c.Shows(T + "m_CardItems[0]/m_Tiles[3] mesh=m_CardMesh[6]")));
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_GAME5_WIN_TYPE_SIX_GOD), c.Text(Me + "mTipText"));
                Assert.True(c.Shows(T + "m_CardItems[0]/m_SpecialGo"));
                Assert.Equal("8:2", c.Text(Me + "mPointText"));
                Assert.False(c.Shows("Table/mDragCard"));
            }
        }

        [Fact]
        public void TheJackpotSideBetIsChosenCheckedAskedAndAnsweredAndAWinPopsUp()
        {
            using (Client c = Seated())
            {
                const string P = "DyUIRoot/Game5JackpotPage/";
                c.Do("click Table/mJackpotButton");
                // The three side-bet buttons show 50, 100 and 200.
                Assert.Equal(new[] { Money(50), Money(100), Money(200) }, new[] { c.Text(P + "m500Text"), c.Text(P + "m1000Text"), c.Text(P + "m2000Text") });
                // With 60 coins the 100 bet is refused with a tip and never sent, while the 50 bet
                // is sent as subcmd 9.
                LoginManager.GetInstance().SetAllCoin(60);
                c.Do("click " + P + "m1000Button");
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_GAME5_BUY_JACKPOT_TIPS_0), c.Text("DyUIRoot/TipsPageVertical/mTipsText"));
                c.Do("click " + P + "m500Button");
                Assert.True(c.RunUntil(() => c.CountReceived("\"subcmd\":9,\"body\":{\"privatedata\":\"{\\u0022jackpotVal\\u0022:50}\"}") == 1));
                Assert.Equal(0, c.CountReceived("\\u0022jackpotVal\\u0022:100"));

                // A successful answer ticks the option matching jackpotVal, and the tick stays
                // when the page is opened again. jackpotVal 0 clears it, and a failed answer shows
                // the failure tip with the value and ticks nothing.
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_BUY_JACKPOT, "{'result':true,'jackpotVal':50}");
                Assert.True(c.RunUntil(() => c.Shows(P + "m500CheckImg")));
                Assert.Equal(string.Format(LocManager.GetInstance().GetText(KEY.KEY_GAME5_BUY_JACKPOT_TIPS_1), 50), c.Text("DyUIRoot/TipsPageVertical/mTipsText"));
                c.Do("click Table/mJackpotButton");
                Assert.True(c.Shows(P + "m500CheckImg"));
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_BUY_JACKPOT, "{'result':true,'jackpotVal':0}");
                Assert.True(c.RunUntil(() => !c.Shows(P + "m500CheckImg")));
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_GAME5_BUY_JACKPOT_TIPS_4), c.Text("DyUIRoot/TipsPageVertical/mTipsText"));
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_BUY_JACKPOT, "{'result':false,'jackpotVal':200}");
                Assert.True(c.RunUntil(() => c.Text("DyUIRoot/TipsPageVertical/mTipsText") == string.Format(LocManager.GetInstance().GetText(KEY.KEY_GAME5_BUY_JACKPOT_TIPS_2), 200)));
                Assert.False(c.Shows(P + "m2000CheckImg"));

                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_JACKPOT_WIN, "{'winJetton':1234}");
                Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/Game5WinJackpotPage/mContentText")));
                // The win amount starts as four characters other than the final text and reaches
                // "1234" within 16 quarter-second frames. The page then closes within 12 more.
                Assert.Equal(4, c.Text("DyUIRoot/Game5WinJackpotPage/mContentText").Length);
                Assert.True(c.RunUntil(() => c.Text("DyUIRoot/Game5WinJackpotPage/mContentText") == "1234", 0.25f, 16));
                Assert.True(c.RunUntil(() => !c.Shows("DyUIRoot/Game5WinJackpotPage"), 0.25f, 12));
            }
        }

        [Fact]
        public void AStatusSnapshotRebuildsSeatsTilesBetsPotsAndTheTurn()
        {
            using (Client c = Seated())
            {
                c.Server.Push("{\"cmd\":12,\"body\":{\"result\":true,\"member\":{\"id\":\"8\",\"name\":\"gina001\",\"chair\":0,\"jetton\":800}}}");
                // The snapshot seats frank01 at chair 2 with the last tile hidden and gina001 at
                // chair 0 with all tiles hidden. Chairs 1 and 3 are empty, there are two pots, and
                // it is chair 2's turn. buyJackpot 100 matches the m1000 option.
                const string Status = "{'button':0,'potList':[100,50],'buyJackpot':100,'logicSeq':30,"
                    + "'curOp':{'chair':2,'leftTime':5000,'totalTime':15000,'callValue':10,'raiseValue':20},'memberList':["
                    + "{'bIsSet':true,'iChairId':2,'name':'frank01','jetton':400,'totalBet':30,'betState':2,'handCards':[12,33,45,-1]},"
                    + "{'bIsSet':true,'iChairId':0,'name':'gina001','jetton':700,'totalBet':30,'betState':1,'handCards':[-1,-1,-1,-1]},"
                    + "{'bIsSet':false,'iChairId':1},{'bIsSet':false,'iChairId':3}]}";
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_GAME_STATUS, Status);
                Assert.True(c.RunUntil(() => c.Shows(Me + "mCallButton")));
                Assert.Equal(30, RootForIxlaRio.Get().GetLogicSeq());
                Assert.Equal(Money(400), c.Text(Me + "mChipText"));
                Assert.Equal(Money(30), c.Text(Me + "mBetText"));
                // Own tiles get meshes except the hidden last one. gina001's tiles exist but have
                // no mesh.
                Assert.True(c.Shows(T + "m_CardItems[0]/m_Tiles[2] mesh=m_CardMesh[23]"));
                Assert.False(c.Shows(T + "m_CardItems[0]/m_Tiles[3] mesh"));
                Assert.True(c.Shows(T + "m_CardItems[3]/m_Tiles[3]") && !c.Shows(T + "m_CardItems[3]/m_Tiles[3] mesh"));
                Assert.Equal("gina001", c.Text("Table/PlayerInfo_0 (3)/mUIGame4PlayerPokerGame/mNameText"));
                Assert.Equal(Money(700), Text3D("m_PlayerInfoItems[3]/m_JettonText"));
                Assert.True(c.Shows(T + "m_PlayerInfoItems[3]/m_BlackMask"));
                Assert.Equal(Money(30), Text3D("m_SendChipsItems[0]/m_ValueText"));
                Assert.True(c.Shows("Table/PlayerInfo_0 (1)/mInviteRootObj") && c.Shows("Table/PlayerInfo_0 (5)/mInviteRootObj"));
                Assert.Equal(Money(100), Text3D("m_PoolChipsItems[0]/m_ValueText"));
                Assert.Equal(Money(50), Text3D("m_PoolChipsItems[1]/m_ValueText"));
                Assert.Equal("000,000,150", Text3D("m_TableChipPoolCountText"));
                Assert.True(c.Shows(T + "m_PlayerInfoItems[0]/m_HeadMask"));
                c.Do("click Table/mJackpotButton");
                Assert.True(c.Shows("DyUIRoot/Game5JackpotPage/m1000CheckImg"));

                // A second snapshot shows each pot once and fills the stacks; a pot update fills each slot; a stand-up rebuilds the stacks as last told.
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_GAME_STATUS, Status.Replace("'logicSeq':30", "'logicSeq':31"));
                Assert.True(c.RunUntil(() => RootForIxlaRio.Get().GetLogicSeq() == 31));
                Assert.Equal(new[] { Money(100), Money(50), Money(400), Money(700) }, new[] { "m_PoolChipsItems[0]", "m_PoolChipsItems[1]", "m_PlayerChipsItems[0]", "m_PlayerChipsItems[3]" }.Select(p => Text3D(p + "/m_ValueText")));
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_UPDATE_POT, "{'potList':[900,300],'logicSeq':32}");
                Assert.True(c.RunUntil(() => Text3D("m_PoolChipsItems[1]/m_ValueText") == Money(300)));
                Assert.Equal(Money(900), Text3D("m_PoolChipsItems[0]/m_ValueText"));
                Push(c, DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_STAND_UP, "{'chair':2,'jetton':400,'logicSeq':33}");
                Assert.True(c.RunUntil(() => c.Shows("Table/PlayerInfo_0 (1)/mSitdownRootObj")));
                Assert.Equal(Money(700), Text3D("m_PlayerChipsItems[0]/m_ValueText"));
            }
        }

        [Fact]
        public void TheChipSplitTheTileMeshesThePotSlotsThePileAndTheHandTypesFollowTheirRules()
        {
            using (Client c = InRoom())
            {
                Point3DController table = Host.Program.Find("Table/mController").GetComponent<Point3DController>();
                long[] heaps;
                Mesh[][] meshes;
                // 480 makes seven chips, all in the first of three heaps, with the mesh indices
                // listed. 100050000 splits into 50000 and 100000000, with five chips in the second
                // heap and ten in all. 0 gives no chips and an empty mesh array.
                Assert.Equal(7, table.splitChipHeapValue(480, out heaps, out meshes));
                Assert.Equal(new[] { 480L, 0, 0 }, heaps);
                Assert.Equal(new[] { 6, 6, 6, 6, 5, 4, 3 }.Select(i => "m_ChipsMesh[" + i + "]"), meshes[0].Select(m => m.name));
                Assert.Equal(10, table.splitChipHeapValue(100050000, out heaps, out meshes));
                Assert.Equal(new[] { 50000L, 100000000, 0 }, heaps);
                Assert.Equal(5, meshes[1].Length);
                Assert.Equal(0, table.splitChipHeapValue(0, out heaps, out meshes));
                Assert.Empty(meshes);

                // Pins the tile-id-to-mesh mapping: 0→0, 23→14, 66→27, and 77 also gives 27.
                Assert.Equal("m_CardMesh[0]", table.getCardMesh(0).name);
                Assert.Equal("m_CardMesh[14]", table.getCardMesh(23).name);
                Assert.Equal("m_CardMesh[27]", table.getCardMesh(66).name);
                Assert.Equal("m_CardMesh[27]", table.getCardMesh(77).name);

                // Calls the table directly: a bet of 100 fills slot 0's bet stack, and pots are
                // set by index. 100000 in pot 1 puts mesh 13 on its fifth chip.
                table.PlayerXBet(TPBetState.enTPBetState_BET, 0, 900, 100, true);
                table.setTablePoolChips(0, 50);
                Assert.True(c.RunUntil(() => Text3D("m_SendChipsItems[0]/m_ValueText") == Money(100)));
                Assert.Equal(Money(50), Text3D("m_PoolChipsItems[0]/m_ValueText"));
                table.setTablePoolChips(1, 100000);
                Assert.True(c.Shows(T + "m_PoolChipsItems[1]/m_ChipItems[4] mesh=m_ChipsMesh[13]"));

                // clearFakeCardInMid(16) followed by showAllFakeCardInMid gives 16 pile tiles,
                // while clearFakeCardInMid(16) alone leaves none.
                table.clearFakeCardInMid(16);
                table.showAllFakeCardInMid();
                Assert.Equal(16, Pile());
                table.clearFakeCardInMid(16);
                Assert.Equal(0, Pile());

                // Each named hand type comes back as its localized text. A hand without a type, or
                // one of only three tiles, gives an empty string.
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_GAME5_WIN_TYPE_SIX_GOD), CardTypeJudgeLogic.judge(new[] { 33, 33, 33, 33 }));
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_GAME5_WIN_TYPE_TWIN_SERIES), CardTypeJudgeLogic.judge(new[] { 11, 22, 44, 0 }));
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_GAME5_WIN_TYPE_BIG_SERIES), CardTypeJudgeLogic.judge(new[] { 56, 66, 55, 46 }));
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_GAME5_WIN_TYPE_SMALL_SERIES), CardTypeJudgeLogic.judge(new[] { 0, 1, 2, 3 }));
                Assert.Equal(string.Empty, CardTypeJudgeLogic.judge(new[] { 12, 33, 45, 66 }));
                Assert.Equal(string.Empty, CardTypeJudgeLogic.judge(new[] { 15, 24, 33 }));
            }
        }

        [Fact]
        public void TheChatPageSendsAPhraseAndItsLineReachesTheMoveLog()
        {
            using (Client c = InRoom())
            {
                const string Chat = "DyUIRoot/Game5ChatPageForVertical/PageV/";
                // Any exception logged while the chat is used fails the test at the end.
                List<string> errors = Logs(LogType.Exception);
                c.Do("click Table/mChatButton");
                Assert.True(c.Shows(Chat + "mEmotionRootObj/mEmotionPrefabObj(Clone)"));
                // Picking a phrase sends one chat message (cmd 13) and closes the page. Reopening
                // it on the chat tab and running five frames lets its move-log text refresh.
                c.Do("click " + Chat + "mShorMsgRootObj/mShorMsgPrefabObj(Clone)/mButton#1");
                Assert.True(c.RunUntil(() => c.CountReceived("\"cmd\":13") == 1 && !c.Shows("DyUIRoot/Game5ChatPageForVertical")));
                c.Do("click Table/mChatButton");
                c.Do("click " + Chat + "mTapBarChat");
                c.RunUntil(() => false, 1f / 30f, 5);
                // The twins share one move log; the first to refresh marks it done, so either may show a late line.
                Assert.True(c.RunUntil(() => (c.Text(Chat + "mGameMoveText") + c.Text(Chat.Replace("PageV", "Page") + "mGameMoveText")).Contains("frank01: " + LocManager.GetInstance().GetText((KEY)1041))));
                Assert.Empty(errors);
            }
        }
    }
}
