/*
 * Drives the Texas hold'em table (game 4), its chat page and hand history, and the game-14 chat
 * page through end-to-end UI tests. Each test gets a Client from the lobby helpers and enters a
 * room. It then mixes scripted clicks, pushed server messages and frame runs, and checks UI text,
 * sprites and what the client sent. Push wraps a payload as an escaped JSON string inside a cmd 10
 * envelope, and Sent unwraps that same shape from outgoing traffic. InHand and PlayToResult chain:
 * each push carries a logicSeq that must be higher than the last accepted one, because the table
 * drops stale or repeated sequences. Two tests switch to landscape and restore portrait in finally
 * so later tests start in the default layout.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The Texas hold'em table (game 4) with its chat and hand history, and the game-14 chat page, against the server stand-in and its pushes.</summary>
    public class Game4Tests
    {
        /// <summary>
        /// Root object name of the game-4 table; every table path below is built from it.
        /// </summary>
        const string R = "UIGame4Root";
        /// <summary>
        /// Text of the vertical message box, which the tests expect for server-side failures such
        /// as a refused sit-down.
        /// </summary>
        const string Box = "DyUIRoot/MessageBoxPageVertical/mMessageText";
        /// <summary>
        /// Text of the vertical tips toast, used for local checks (short coins, jackpot answers)
        /// rather than server failures.
        /// </summary>
        const string Tip = "DyUIRoot/TipsPageVertical/mTipsText";

        /// <summary>
        /// Path of the poker view for a table slot. Slots are screen positions, not chairs: the
        /// local player always appears in slot 0 once seated, whatever chair was taken.
        /// </summary>
        static string Seat(int slot) { return R + "/mGame4PlayerArray[" + slot + "]/mPokerRootObj/mUIGame4PlayerPokerGame"; }
        /// <summary>
        /// Formats through the same money helper the UI uses, so expected strings match whatever
        /// separators it produces.
        /// </summary>
        static string Money(long v) { return UtilityMethodCollection.ToMoneyString((double)v); }
        static string Text(KEY k) { return LocManager.GetInstance().GetText(k); }
        /// <summary>
        /// Name of the sprite shown by the Image at the path; card faces, card backs and selection
        /// states are compared by these names.
        /// </summary>
        static string Sprite(string path) { return Host.Program.Find(path).GetComponent<Image>().sprite.name; }

        /// <summary>The text at the path, or null when nothing there is active.</summary>
        static string T(Client c, string path)
        {
            // Find yields null when nothing is active there, so an absent or hidden object reads
            // as null rather than throwing.
            GameObject go = Host.Program.Find(path);
            return go == null ? null : go.GetComponent<Text>().text;
        }

        /// <summary>
        /// Enters room 1 of the given game from the lobby and returns once the table is up. For
        /// game 4 that means the root exists and the room info text is shown; for game 14 only the
        /// root is required.
        /// </summary>
        static Client AtTable(string game = "4")
        {
            Client c = LobbyTests.InLobby(4, 14);
            LobbyManager.GetInstance().EnterRoomRequest(game, "1", -1);
            // The wait fails the test if the room never opens, since RunUntil's result is
            // asserted.
            Assert.True(c.RunUntil(() => game == "4" ? UIGame4Root.Get() != null && c.Shows(R + "/mRoomInfoText") : UIGame14Root.Get() != null));
            // The predicate is never true, so this always runs the full 5 frames at 1/30 s, giving
            // the table a short settle time after it appears.
            c.RunUntil(() => false, 1f / 30f, 5);
            return c;
        }

        /// <summary>Pushes a game message; data is its privatedata with ' for ".</summary>
        static void Push(Client c, int sub, string data, string game = "4")
        {
            // Serialize turns the payload into a quoted, escaped JSON string, so privatedata
            // arrives as a string holding JSON rather than a nested object. Sent parses outgoing
            // messages the same way.
            c.Server.Push("{\"cmd\":10,\"gameid\":\"" + game + "\",\"subcmd\":" + sub + ",\"body\":{\"privatedata\":" + JsonSerializer.Serialize(data.Replace('\'', '"')) + "}}");
        }

        /// <summary>
        /// Sends the whole envelope as given, for commands outside the cmd 10 game channel such as
        /// 12 (sit-down result), 13 (chat) and 14 (coin update).
        /// </summary>
        static void PushRaw(Client c, string json) { c.Server.Push(json.Replace('\'', '"')); }

        /// <summary>
        /// Converts seconds to whole frames at 30 per second, truncating; 0.5 s gives 15 frames and
        /// 0.1 s gives 3.
        /// </summary>
        static void Run(Client c, float seconds) { c.RunUntil(() => false, 1f / 30f, (int)(seconds * 30)); }

        /// <summary>The game messages the client sent with a sub-command, as their data.</summary>
        static List<JsonNode> Sent(Client c, int sub)
        {
            // Holds the Received lock for the whole scan and copies the matches with ToList, so
            // callers get a snapshot. Only cmd 10 messages with the given subcmd are kept, and
            // each privatedata string is parsed a second time to yield the inner JSON.
            lock (c.Received) return c.Received.Select(t => JsonNode.Parse(t)).Where(m => (int)m["cmd"] == 10 && (int)m["subcmd"] == sub).Select(m => JsonNode.Parse((string)m["body"]["privatedata"])).ToList();
        }

        static List<JsonNode> Chats(Client c)
        {
            // Returns the body of every cmd 13 message sent so far. Callers filter on gameid to
            // keep only the table chat.
            lock (c.Received) return c.Received.Select(t => JsonNode.Parse(t)).Where(m => (int)m["cmd"] == 13).Select(m => m["body"]).ToList();
        }

        /// <summary>Sits down while watching at the slot (the chair) with coins typed on the keypad.</summary>
        static void SitDown(Client c, int slot, string digits)
        {
            // Take-coin page; the slot's sit button opens it and its OK button sends the request.
            const string P = "DyUIRoot/TakeCoinPageForVertical";
            c.Do("click " + R + "/mGame4PlayerArray[" + slot + "]/mSitdownRootObj/mSitdownButton");
            Assert.True(c.RunUntil(() => c.Shows(P + "/mOkButton")));
            // The amount is entered on a keypad opened by the input button. The short run lets the
            // keypad appear before its digit buttons are clicked.
            c.Do("click " + P + "/mInputButton");
            Run(c, 0.1f);
            // Each character of digits names a keypad button, so only 0–9 are valid here.
            foreach (char d in digits) c.Do("click " + P + "/mInputNumPage/" + d);
            c.Do("click " + P + "/mInputNumPage/mOkBtn");
            c.Do("click " + P + "/mOkButton");
            // Waits until the local name shows in slot 0. This holds for any slot clicked, because
            // the own seat is redrawn first.
            Assert.True(c.RunUntil(() => T(c, Seat(0) + "/mNameText") == "frank01"));
        }

        /// <summary>Seated at chair 2 with 2000 and bob at chair 5 (slot 3), a hand starts: blinds posted, hole cards dealt.</summary>
        static Client InHand()
        {
            // The local player (id 7, frank01) takes chair 2 with 2000 coins; the 2000 balance is
            // the base for every later chip figure.
            Client c = AtTable();
            SitDown(c, 2, "2000");
            // A cmd 12 success for another member seats bob (id 900) at chair 5 with 3000 coins.
            // Relative to the local chair 2 he is drawn in slot 3.
            PushRaw(c, "{'cmd':12,'body':{'result':true,'logicSeq':5,'member':{'id':'900','name':'bob','icon':'3','chair':5,'jetton':3000}}}");
            Assert.True(c.RunUntil(() => T(c, Seat(3) + "/mNameText") == "bob"));
            // Hand start with seq 6: chair 5 posts 10 (betType 7) and chair 2 posts 20 (betType
            // 8), which leaves 2990 and 1980 on their stacks.
            Push(c, 7, "{'logicSeq':6,'gameUniqueId':1001,'button':2,'chairStatusList':[{'charId':5,'iTurnJetton':10,'betType':7,'isPlaying':true,'totalJetton':2990},{'charId':2,'iTurnJetton':20,'betType':8,'isPlaying':true,'totalJetton':1980}]}");
            // Hole cards for the local player with seq 7, so any later push in these tests must
            // use 8 or higher.
            Push(c, 11, "{'logicSeq':7,'cardList':[51,50]}");
            // The first card image appearing means the deal animation has started. The cards may
            // still show their backs at this point.
            Assert.True(c.RunUntil(() => c.Shows(Seat(0) + "/mSendCardAnimation/mCardImages[0]")));
            return c;
        }

        /// <summary>bob calls, the local player checks, the round ends, the flop comes and the local player wins both pots.</summary>
        static void PlayToResult(Client c, int seq, long uniqueId)
        {
            // seq and seq+1: bob calls 10 (stack 2990 to 2980), then the local player checks with
            // nothing added. The round-end push follows at seq+2.
            Push(c, 2, "{'logicSeq':" + seq + ",'chair':5,'betType':2,'jetton':10,'totalJetton':2980}");
            Push(c, 2, "{'logicSeq':" + (seq + 1) + ",'chair':2,'betType':3,'jetton':0,'totalJetton':1980}");
            Push(c, 4, "{'logicSeq':" + (seq + 2) + "}");
            // A single pot of 40 (10+10+20) is collected, and the flop is dealt with the next
            // push.
            Push(c, 12, "{'logicSeq':" + (seq + 3) + ",'potList':[40]}");
            Push(c, 1, "{'logicSeq':" + (seq + 4) + ",'cardList':[49,48,47]}");
            // The result gives the local player 40 from pots of 30 and 10, reveals bob's cards and
            // awards the jackpot of 5000 to player 7. The method returns once the win text shows
            // +40 in slot 0.
            Push(c, 5, "{'logicSeq':" + (seq + 5) + ",'players':[{'playerid':'7','handCards':[51,50],'totalJetton':2020,'winJetton':40},{'playerid':'900','handCards':[0,31],'totalJetton':2980}],'potList':[{'potJetton':30,'winners':['7']},{'potJetton':10,'winners':['7']}],'jackpotRes':{'playerid':'7','winJetton':5000}}");
            Assert.True(c.RunUntil(() => T(c, Seat(0) + "/mWinText") == "+" + Money(40)));
        }

        [Fact]
        public void TheRoomFillsTheTableWithTheOwnSeatFirstAndTheStatusRebuildsIt()
        {
            using (Client c = AtTable())
            {
                // The room label joins the table key, the room id and the small/big blinds 10/20
                // in the exact spacing the UI builds.
                Assert.Equal(Text(KEY.KEY_GAME4_TABLE) + "1  " + Money(10) + "/" + Money(20), T(c, R + "/mRoomInfoText"));
                Assert.Equal(Money(1000000), T(c, R + "/mJackpotText"));
                // Before sitting, every slot offers a sit button, including the last index checked
                // here.
                Assert.True(c.Shows(R + "/mGame4PlayerArray[8]/mSitdownRootObj/mSitdownButton"));
                SitDown(c, 3, "500");
                // Leaving and re-entering the room shows that the seat and its 500 coins survive.
                // The table is rebuilt with the own seat in slot 0.
                c.Do("click " + R + "/mBackButton");
                Assert.True(c.RunUntil(() => c.Shows("GameList/m_RightButton")));
                LobbyManager.GetInstance().EnterRoomRequest("4", "1", -1);
                Assert.True(c.RunUntil(() => UIGame4Root.Get() != null && T(c, Seat(0) + "/mNameText") == "frank01"));
                Assert.Equal(Money(500), T(c, Seat(0) + "/mChipText"));
                // Once seated, the other slots drop their sit controls (they show the invite
                // instead, as the next test checks).
                Assert.False(c.Shows(R + "/mGame4PlayerArray[1]/mSitdownRootObj"));

                // A status push (sub-command 13) rebuilds a hand in progress: pots, public cards,
                // the local player's hole cards and bet, the dealer button at its chair, and a
                // pending turn with nothing to call.
                Push(c, 13, "{'logicSeq':3,'gameStatus':2,'gamePlayingStatus':2,'gameUniqueId':77,'button':3,'potList':[30,10],'publicCardList':[0,13,26],"
                    + "'chairStatusList':[{'charId':3,'iTurnJetton':20,'betType':4,'isPlaying':true,'totalJetton':480,'holeCards':[12,25]}],"
                    + "'curOpChair':3,'curOpRemainSec':8,'curOpAllSce':15,'noticeBet':{'chair':3,'remainSec':8,'allSec':15,'callJetton':0,'minRaise':20}}");
                Assert.True(c.RunUntil(() => c.Shows(R + "/mGame4ChipsRoot/mGame4ChipsText")));
                Run(c, 1f);
                // The chips label sums the pot list, so pots of 30 and 10 show 40. The one-second
                // run lets its display settle first.
                Assert.Equal(Money(40), T(c, R + "/mGame4ChipsRoot/mGame4ChipsText"));
                Assert.Equal(new[] { "2♦", "2♥", "2♣" }, Enumerable.Range(0, 3).Select(i => Sprite(R + "/mTablePokerObjArray[" + i + "]/mTablePokerArray[" + i + "]")));
                Assert.Equal(new[] { "A♦", "A♥" }, Enumerable.Range(0, 2).Select(i => Sprite(Seat(0) + "/mSendCardAnimation/mCardImages[" + i + "]")));
                Assert.Equal(Text(KEY.KEY_GAME4_CARDTYPE_6), T(c, Seat(0) + "/mHandCardDesText"));
                Assert.Equal(Money(20), T(c, Seat(0) + "/mBetText"));
                Assert.True(c.Shows(Seat(0) + "/mButtonObj") && c.Shows(Seat(0) + "/mTimeRoot"));
                // With callJetton 0 in noticeBet, the bet bar offers check rather than call.
                Assert.True(c.Shows(R + "/mUserBar/mBetRoot/mCheckButton"));
            }
        }

        [Fact]
        public void ASeatIsTakenWithTheKeypadsCoinsTheOthersShowTheInviteAndAnEmptiedSeatForgetsItsPlayer()
        {
            using (Client c = AtTable())
            {
                SitDown(c, 4, "1200");
                Assert.Equal(Money(1200), T(c, Seat(0) + "/mChipText"));
                // Exactly one outgoing message carries the chair and the keypad amount together.
                Assert.Equal(1, c.CountReceived("\"chair\":4,\"takeCoin\":1200"));
                // The account's coins drop by the amount taken: 5000 - 1200 = 3800.
                Assert.True(c.RunUntil(() => LoginManager.GetInstance().GetAccountBaseInfo().coin == 3800));
                Assert.True(c.Shows(R + "/mGame4PlayerArray[1]/mInviteRootObj/mInviteButton"));
                Assert.False(c.Shows(R + "/mGame4PlayerArray[1]/mSitdownRootObj"));

                UIGame4Player other = Host.Program.Find(R + "/mGame4PlayerArray[1]").GetComponent<UIGame4Player>();
                // SetInviteButtonVisible switches a free slot between its invite and sit-down
                // roots; exactly one of the two is shown after each call.
                other.SetInviteButtonVisible(false);
                Assert.True(c.Shows(R + "/mGame4PlayerArray[1]/mSitdownRootObj") && !c.Shows(R + "/mGame4PlayerArray[1]/mInviteRootObj"));
                other.SetInviteButtonVisible(true);
                Assert.True(c.Shows(R + "/mGame4PlayerArray[1]/mInviteRootObj") && !c.Shows(R + "/mGame4PlayerArray[1]/mSitdownRootObj"));

                UIGame4Player mine = Host.Program.Find(R + "/mGame4PlayerArray[0]").GetComponent<UIGame4Player>();
                Assert.Same(mine, UIGame4Root.Get().GetPlayerByDataId("7"));
                // Clearing the own slot with a null player removes it from the id lookup and
                // empties its name, so nothing still resolves to id 7.
                mine.SetPlayer(null, 4, "1");
                Assert.Null(UIGame4Root.Get().GetPlayerByDataId("7"));
                Assert.Equal(string.Empty, mine.GetName());
            }
        }

        [Fact]
        public void TheKeypadTakesDigitsUpToItsLimitAndTheTakenCoinsStayWithinTheAccountsCoins()
        {
            using (Client c = AtTable())
            {
                const string P = "DyUIRoot/TakeCoinPageForVertical", K = P + "/mInputNumPage/";
                c.Do("click " + R + "/mGame4PlayerArray[4]/mSitdownRootObj/mSitdownButton");
                Assert.True(c.RunUntil(() => c.Shows(P + "/mOkButton")));
                c.Do("click " + P + "/mInputButton");
                Run(c, 0.1f);
                // Thirty nines must be capped by the keypad's own limit; the range check allows
                // some slack on the exact length.
                for (int i = 0; i < 30; i++) c.Do("click " + K + "9");
                Assert.InRange(T(c, K + "mNumText").Length, 18, 21);
                c.Do("click " + K + "mOkBtn");
                // OK closes the keypad, and the amount taken is clamped to the account's 5000
                // coins however large the typed number.
                Assert.False(c.Shows(K + "mOkBtn"));
                Assert.Equal(Money(5000), T(c, P + "/mTakeText"));
                c.Do("click " + P + "/mInputButton");
                // 1, 2, 3, delete, 4 leaves 124: delete removes only the last digit.
                foreach (string k in new[] { "1", "2", "3", "mDeleteBtn", "4", "mOkBtn" }) c.Do("click " + K + k);
                Assert.Equal(Money(124), T(c, P + "/mTakeText"));
            }
        }

        [Fact]
        public void ShortCoinsGiveTheTipAndAFailedSitDownItsBox()
        {
            using (Client c = AtTable())
            {
                // With 50 coins the sit button is refused locally with a tip, and the take-coin
                // page never opens.
                LoginManager.GetInstance().GetAccountBaseInfo().coin = 50;
                c.Do("click " + R + "/mGame4PlayerArray[1]/mSitdownRootObj/mSitdownButton");
                Assert.True(c.RunUntil(() => c.Shows(Tip)));
                Assert.Equal(Text(KEY.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH), T(c, Tip));
                Assert.False(c.Shows("DyUIRoot/TakeCoinPageForVertical"));

                // A cmd 12 reply with result false for the local member (chair -1) shows the
                // failure box, which the OK button dismisses.
                PushRaw(c, "{'cmd':12,'body':{'result':false,'logicSeq':9,'member':{'id':'7','name':'frank01','chair':-1}}}");
                Assert.True(c.RunUntil(() => c.Shows(Box)));
                Assert.Equal(Text(KEY.KEY_GAME4_SITDOWN_FAIL_CONTENT), T(c, Box));
                c.Do("click DyUIRoot/MessageBoxPageVertical/mOkButton");
                Assert.True(c.RunUntil(() => !c.Shows(Box)));
            }
        }

        [Fact]
        public void PushedMessagesPlayAHandToItsResult()
        {
            using (Client c = InHand())
            {
                Assert.Equal("Big blind", T(c, Seat(0) + "/mTipsText"));
                Assert.Equal(Money(10), T(c, Seat(3) + "/mBetText"));
                Assert.True(c.Shows(Seat(0) + "/mButtonObj"));
                // Hole cards show their backs first and flip to faces during the deal animation,
                // hence the wait before checking A♠.
                Assert.Equal("back", Sprite(Seat(0) + "/mSendCardAnimation/mCardImages[0]"));
                Assert.True(c.RunUntil(() => Sprite(Seat(0) + "/mSendCardAnimation/mCardImages[0]") == "A♠"));
                Assert.Equal(Text(KEY.KEY_GAME4_CARDTYPE_0), T(c, Seat(0) + "/mHandCardDesText"));
                // Other players' cards stay face down until the result reveals them.
                Assert.Equal("back", Sprite(Seat(3) + "/mSendCardAnimation/mCardImages[0]"));

                // A turn notice for chair 5 starts bob's countdown in slot 3 at remainSec 15.
                Push(c, 3, "{'logicSeq':8,'chair':5,'remainSec':15,'allSec':15,'callJetton':10,'minRaise':20}");
                Assert.True(c.RunUntil(() => T(c, Seat(3) + "/mTimeText") == "15"));
                // InHand ended at seq 7 and the turn notice used 8, so the hand continues from 9.
                PlayToResult(c, 9, 1001);
                Assert.Equal(Text(KEY.KEY_GAME4_CARDTYPE_9), T(c, Seat(0) + "/mHandCardDesText"));
                Assert.Equal(new[] { "Q♠", "J♠", "10♠" }, Enumerable.Range(0, 3).Select(i => Sprite(R + "/mTablePokerObjArray[" + i + "]/mTablePokerArray[" + i + "]")));
                Assert.Equal("2♦", Sprite(Seat(3) + "/mSendCardAnimation/mCardImages[0]"));
                Assert.Equal(Money(2020), T(c, Seat(0) + "/mChipText"));
                Assert.Equal(Money(2980), T(c, Seat(3) + "/mChipText"));
                // The jackpot page names the winner and the jackpot amount from the result's
                // jackpotRes.
                Assert.Equal(new[] { Money(5000), "frank01" }, new[] { "mContentText", "mOwnerText" }.Select(t => T(c, "DyUIRoot/WinJackpotPage/" + t)));
                // The pot display disappears on its own some time after the result.
                Assert.True(c.RunUntil(() => !c.Shows(R + "/mGame4ChipsRoot")));

                // A cmd 14 coin push updates the table's jackpot figure. The sub-command 14 push
                // that follows removes bob from chair 5, and his slot goes back to an invite with
                // its poker view hidden.
                PushRaw(c, "{'cmd':14,'body':{'coin':1234567}}");
                Push(c, 14, "{'logicSeq':20,'chair':5,'playerid':'900','turnJetton':0}");
                Assert.True(c.RunUntil(() => T(c, R + "/mJackpotText") == Money(1234567) && c.Shows(R + "/mGame4PlayerArray[3]/mInviteRootObj")));
                Assert.False(c.Shows(Seat(3)));
            }
        }

        [Fact]
        public void TheBetBarSendsTheLocalPlayersActions()
        {
            using (Client c = InHand())
            {
                // A turn for the local chair 2 with 10 to call shows the call button labelled with
                // that amount instead of check.
                Push(c, 3, "{'logicSeq':8,'chair':2,'remainSec':15,'allSec':15,'callJetton':10,'minRaise':20}");
                Assert.True(c.RunUntil(() => c.Shows(R + "/mUserBar/mBetRoot/mCallButton")));
                Assert.Equal(Money(10), T(c, R + "/mUserBar/mBetRoot/mCallButton/mCallText"));
                Assert.False(c.Shows(R + "/mUserBar/mBetRoot/mCheckButton"));
                // Raise sends right away and hides the bet bar. The expected jetton 30 is
                // callJetton 10 plus minRaise 20.
                c.Do("click " + R + "/mUserBar/mBetRoot/mRaiseButton");
                Assert.False(c.Shows(R + "/mUserBar/mBetRoot"));
                Push(c, 3, "{'logicSeq':9,'chair':2,'remainSec':15,'allSec':15,'callJetton':0,'minRaise':20}");
                Assert.True(c.RunUntil(() => c.Shows(R + "/mUserBar/mBetRoot/mCheckButton")));
                // On the next turn, with nothing to call, fold sends betType 1 with jetton 0.
                c.Do("click " + R + "/mUserBar/mBetRoot/mFoldButton");
                Assert.True(c.RunUntil(() => Sent(c, 2).Count == 2));
                Assert.Equal(new[] { "{\"betType\":5,\"jetton\":30}", "{\"betType\":1,\"jetton\":0}" }, Sent(c, 2).Select(n => n.ToJsonString()));
            }
        }

        [Fact]
        public void APreSelectionIsMarkedAndActsOnTheTurnOnlyForTheAmountItWasMadeFor()
        {
            using (Client c = InHand())
            {
                const string U = R + "/mUserBar/mPreSelectRoot/mPreSelectButtons";
                // Sub-command 15 offers pre-selections for an amount to call; the buttons appear
                // before the player's turn.
                Push(c, 15, "{'logicSeq':8,'callJetton':10}");
                Assert.True(c.RunUntil(() => c.Shows(U + "[1]")));
                // The clicked pre-selection is marked by swapping its sprite to the selected one.
                c.Do("click " + U + "[1]");
                Assert.Equal("mSelectedSprite", Sprite(U + "[1]"));
                // When the turn comes with the same 10 to call, the pre-selection acts by itself:
                // it sends a call of 10, and the bet bar never stays up.
                Push(c, 3, "{'logicSeq':9,'chair':2,'remainSec':15,'allSec':15,'callJetton':10,'minRaise':20}");
                Assert.True(c.RunUntil(() => Sent(c, 2).Count == 1));
                Assert.Equal("{\"betType\":2,\"jetton\":10}", Sent(c, 2)[0].ToJsonString());
                Assert.False(c.Shows(R + "/mUserBar/mBetRoot"));

                Push(c, 15, "{'logicSeq':10,'callJetton':10}");
                Assert.True(c.RunUntil(() => c.Shows(U + "[0]")));
                c.Do("click " + U + "[0]");
                // The amount changes from 10 to 40 after choosing. The stale choice must not fire,
                // so the turn shows the bet bar and nothing more is sent.
                Push(c, 15, "{'logicSeq':11,'callJetton':40}");
                Push(c, 3, "{'logicSeq':12,'chair':2,'remainSec':15,'allSec':15,'callJetton':40,'minRaise':20}");
                Assert.True(c.RunUntil(() => c.Shows(R + "/mUserBar/mBetRoot/mCallButton")));
                Assert.Single(Sent(c, 2));
            }
        }

        [Fact]
        public void TheDispatcherRoutesByEventTypeAndDropsDuplicatePackets()
        {
            using (Client c = InHand())
            {
                // Same seq 8 twice: the first bet of 60 is applied and the second is dropped as a
                // duplicate. The stack stays 2930, and the slot's bet becomes 70 (blind 10 plus
                // 60).
                Push(c, 2, "{'logicSeq':8,'chair':5,'betType':5,'jetton':60,'totalJetton':2930}");
                Push(c, 2, "{'logicSeq':8,'chair':5,'betType':1,'jetton':0,'totalJetton':1}");
                // seq 7 is below the last accepted 8, so this pot list of 999 is ignored and no
                // pot display appears.
                Push(c, 12, "{'logicSeq':7,'potList':[999]}");
                // Sub-command 9 with seq 50 must not move the sequence forward. The round end at
                // seq 9 is still accepted and becomes the current sequence.
                Push(c, 9, "{'logicSeq':50}");
                Push(c, 4, "{'logicSeq':9}");
                Assert.True(c.RunUntil(() => UIGame4Root.Get().GetLogicSeq() == 9));
                Assert.Equal(Money(2930), T(c, Seat(3) + "/mChipText"));
                Assert.Equal(Money(70), T(c, Seat(3) + "/mBetText"));
                // After the round end the slot shows no ground marker and its tip text is empty.
                Assert.False(c.Shows(Seat(3) + "/mGround"));
                Assert.False(c.Shows(R + "/mGame4ChipsRoot"));
                Assert.Equal(string.Empty, T(c, Seat(3) + "/mTipsText"));
            }
        }

        [Fact]
        public void TheJackpotSideBetChecksCoinsSendsTheTierAndMarksTheAnsweredOne()
        {
            using (Client c = AtTable())
            {
                const string J = R + "/mGame4BuyJackpot";
                c.Do("click " + R + "/mJackpotButton");
                // The three tier buttons show 10, 20 and 50, whatever their object names say.
                Assert.Equal(new[] { Money(10), Money(20), Money(50) }, new[] { "m500Text", "m1000Text", "m2000Text" }.Select(t => T(c, J + "/" + t)));
                // Clicking a tier sends sub-command 6 with that tier's value and does not mark it
                // until the server answers.
                c.Do("click " + J + "/m1000Button");
                Assert.True(c.RunUntil(() => Sent(c, 6).Count == 1));
                Assert.Equal(20, (int)Sent(c, 6)[0]["jackpotVal"]);
                Push(c, 6, "{'result':true,'jackpotVal':20}");
                Assert.True(c.RunUntil(() => c.Shows(J + "/m1000CheckImg")));
                Assert.Equal(string.Format(Text(KEY.KEY_GAME4_BUY_JACKPOT_TIPS_1), 20), T(c, Tip));
                // An answer for a value that matches no tier (33) and a failed answer (result
                // false, 50) leave the marks unchanged.
                Push(c, 6, "{'result':true,'jackpotVal':33}");
                Push(c, 6, "{'result':false,'jackpotVal':50}");
                Run(c, 0.5f);
                Assert.True(c.Shows(J + "/m1000CheckImg") && !c.Shows(J + "/m2000CheckImg"));
                // A successful answer with value 0 clears the existing mark.
                Push(c, 6, "{'result':true,'jackpotVal':0}");
                Assert.True(c.RunUntil(() => !c.Shows(J + "/m1000CheckImg")));

                // With 30 coins the 50 tier is refused locally with a tip, and the only
                // sub-command 6 message sent is still the first one.
                LoginManager.GetInstance().GetAccountBaseInfo().coin = 30;
                c.Do("click " + J + "/m2000Button");
                Assert.Equal(Text(KEY.KEY_GAME4_BUY_JACKPOT_TIPS_0), T(c, Tip));
                Run(c, 0.3f);
                Assert.Single(Sent(c, 6));
            }
        }

        [Fact]
        public void TheChatPageShowsTheMovesAndSendsEmotesAndPhrases()
        {
            using (Client c = InHand())
            {
                const string P = "DyUIRoot/Game4ChatPageForVertical/H";
                c.Do("click " + R + "/mChatButton");
                Assert.True(c.RunUntil(() => c.Shows(P + "/mTapBarChat")));
                // The moves tab hides the chat list and shows the hand log.
                c.Do("click " + P + "/mTapBarGameMove");
                Assert.True(c.Shows(P + "/mGameMoveTransFather") && !c.Shows(P + "/mChatTransFather"));
                // The log lists seating, a header with the hand's unique id, then each action with
                // the player's name and amount.
                Assert.StartsWith("frank01 sits down\nbob sits down\n--- Hand 1001 ---\nbob: Small blind " + Money(10), T(c, P + "/mGameMoveText"));
                Assert.Equal(Text(KEY.KEY_CHAT_PHRASE_1), T(c, P + "/mShorMsgRootObj/mShorMsgPrefabObj(Clone)/mText"));
                // The clone addressed with #1 is expected to send phrase 2. The page closes and
                // the phrase appears as the local player's tip.
                c.Do("click " + P + "/mShorMsgRootObj/mShorMsgPrefabObj(Clone)#1");
                Assert.True(c.RunUntil(() => !c.Shows(P) && T(c, Seat(0) + "/mTipsText") == Text(KEY.KEY_CHAT_PHRASE_2)));
                c.Do("click " + R + "/mChatButton");
                Assert.True(c.RunUntil(() => c.Shows(P + "/mTapBarChat")));
                // The emote clone addressed with #3 shows a talk bubble on slot 0 using emote
                // sprite 3.
                c.Do("click " + P + "/mEmotionRootObj/mEmotionPrefabObj(Clone)#3");
                Assert.True(c.RunUntil(() => c.Shows(R + "/mGame4PlayerArray[0]/mTalk")));
                Assert.Equal("mEmojSprites[3]", Sprite(R + "/mGame4PlayerArray[0]/mTalk/mEmojImage"));
                // Sent chats are ordered phrase first, then emote. isEmoj separates the two, and
                // an emote's content is its index.
                Assert.Equal(new[] { "False:" + Text(KEY.KEY_CHAT_PHRASE_2), "True:3" }, Chats(c).Where(b => b["gameid"] != null).Select(b => (bool)b["isEmoj"] + ":" + (string)b["content"]));
            }
        }

        [Fact]
        public void BackLeavesTheRoomForTheLobby()
        {
            using (Client c = AtTable())
            {
                SitDown(c, 1, "300");
                c.Do("click " + R + "/mBackButton");
                Assert.True(c.RunUntil(() => c.Shows("GameList/m_RightButton")));
                Assert.Equal("CStateHome", ClientStateMachine.GetLastState());
                Assert.Null(LobbyManager.GetInstance().GetRoomEnter());
                // Leaving a seated room sends one sub-command 14 with the local player id, returns
                // to the home state and clears the entered room.
                Assert.Equal("7", (string)Sent(c, 14).Single()["playerid"]);
            }
        }

        [Fact]
        public void TheHistoryListsThePlayedHandsNewestFirstAndShowsTheChosenOne()
        {
            using (Client c = InHand())
            {
                PlayToResult(c, 8, 1001);
                // The jackpot purchase is answered between hands, so only hand 1002 records it.
                Push(c, 6, "{'result':true,'jackpotVal':20}");
                Push(c, 7, "{'logicSeq':20,'gameUniqueId':1002,'button':5,'chairStatusList':[{'charId':5,'iTurnJetton':20,'betType':8,'isPlaying':true,'totalJetton':2960},{'charId':2,'iTurnJetton':10,'betType':7,'isPlaying':true,'totalJetton':2010}]}");
                Push(c, 1, "{'logicSeq':21,'cardList':[1,2,3,4,5]}");
                // In the second hand bob wins 30 and the local player has no cards; five public
                // cards are dealt.
                Push(c, 5, "{'logicSeq':22,'players':[{'playerid':'900','handCards':[6,7],'winJetton':30},{'playerid':'7','handCards':[]}],'potList':[{'potJetton':30,'winners':['900']}]}");
                Run(c, 1f);
                const string H = "DyUIRoot/HistoryPage";
                c.Do("click " + R + "/mHistoryButton");
                Assert.True(c.RunUntil(() => c.Shows(H + "/mLeftRoot/1/mDateText")));
                // Opening the history sends one cmd 49 request. It lists exactly the two hands, at
                // indices 0 and 1.
                Assert.Equal(1, c.CountReceived("\"cmd\":49"));
                Assert.False(c.Shows(H + "/mLeftRoot/2"));
                // The newest hand, 1002, is shown first, with its five public cards, blinds and
                // jackpot purchase.
                Assert.Equal(Text(KEY.KEY_GAME4_HISTORY_ROOMID_PRE) + "1002", T(c, H + "/mGameUniqueId"));
                Assert.Equal(5, Enumerable.Range(0, 5).Count(i => c.Shows(H + "/mPublicPokerArray[" + i + "]")));
                Assert.Equal("10/20", T(c, H + "/mRoomInfoValueText"));
                Assert.Equal("Bought Jackpot : 20", T(c, H + "/mJackpotValue"));
                // History seats use the same slot layout as the table, so bob (chair 5) is in slot
                // 3; he holds the button for hand 1002.
                string hist = H + "/mGame4PlayerAray[3]/mPokerRootObj/mUIGame4PlayerPokerGame";
                Assert.Equal("bob", T(c, hist + "/mNameText"));
                Assert.Equal("+" + Money(30), T(c, hist + "/mWinText"));
                Assert.True(c.Shows(hist + "/mButtonObj"));

                // Entry 1 is the older hand 1001, which had no jackpot purchase. Selecting it
                // moves the highlight from entry 0.
                c.Do("click " + H + "/mLeftRoot/1");
                Assert.Equal(Text(KEY.KEY_GAME4_HISTORY_ROOMID_PRE) + "1001", T(c, H + "/mGameUniqueId"));
                Assert.False(c.Shows(H + "/mJackpotValue"));
                Assert.Equal(new[] { "Q♠", "J♠", "10♠" }, Enumerable.Range(0, 3).Select(i => Sprite(H + "/mPublicPokerArray[" + i + "]")));
                Assert.Equal("A♠", Sprite(H + "/mGame4PlayerAray[0]/mPokerRootObj/mUIGame4PlayerPokerGame/mSendCardAnimation/mCardImages[0]"));
                Assert.True(c.Shows(H + "/mLeftRoot/1/mSelectImage") && !c.Shows(H + "/mLeftRoot/0/mSelectImage"));
            }
        }

        [Fact]
        public void TheGame14ChatPageSlidesInSendsChatAndClosesInBothLayouts()
        {
            using (Client c = AtTable("14"))
            {
                const string P = "DyUIRoot/Game14ChatPage";
                c.Do("click UIGame14Root/mChatButton");
                Assert.True(c.RunUntil(() => c.Shows(P + "/mTapBarChat")));
                Transform page = Host.Program.Find(P).transform;
                // After 2.2 s the slide-in is done: the landscape panel rests at x -337 and the
                // portrait panel at 1256.5. In portrait only the vertical root keeps full scale.
                Run(c, 2.2f);
                Assert.Equal(-337f, page.Find("mRootImage").localPosition.x);
                Assert.Equal(1256.5f, page.Find("mRootImageS").localPosition.x);
                Assert.Equal(Vector3.one, page.Find("verticalRoot").localScale);
                Assert.True(c.Shows(P + "/mChatTransFather") && !c.Shows(P + "/mGameMoveTransFather"));

                // Clone #2 sends phrase 3 and closes the page.
                c.Do("click " + P + "/mShorMsgRootObj/mShorMsgPrefabObj(Clone)#2");
                Assert.True(c.RunUntil(() => !c.Shows(P)));
                c.Do("click UIGame14Root/mChatButton");
                Assert.True(c.RunUntil(() => c.Shows(P + "/mTapBarChat")));
                c.Do("click " + P + "/mEmotionRootObjS/mEmotionPrefabObj(Clone)#4");
                // Typing into the room's input sends a text chat and clears the field. The three
                // sends are compared order-free because their arrival order is not fixed.
                c.Do("type UIGame14Root/mChatInput gg everyone");
                Assert.True(c.RunUntil(() => Chats(c).Count(b => b["gameid"] != null) == 3));
                Assert.Equal(new[] { "4:True", "gg everyone:False", Text(KEY.KEY_CHAT_PHRASE_3) + ":False" }.OrderBy(x => x), Chats(c).Where(b => b["gameid"] != null).Select(b => (string)b["content"] + ":" + (bool)b["isEmoj"]).OrderBy(x => x));
                Assert.Equal(string.Empty, Host.Program.Find("UIGame14Root/mChatInput").GetComponent<InputField>().text);

                // Landscape collapses the vertical root to zero height and shows the horizontal
                // root. finally restores portrait so later tests are not affected.
                Screen.SetResolution(1920, 1080, false);
                try
                {
                    c.Do("click UIGame14Root/mChatButton");
                    Assert.True(c.RunUntil(() => c.Shows(P + "/mTapBarChat")));
                    page = Host.Program.Find(P).transform;
                    Run(c, 0.5f);
                    Assert.Equal(new Vector3(1, 0, 1), page.Find("verticalRoot").localScale);
                    Assert.Equal(Vector3.one, page.Find("horizontalRoot").localScale);
                    float portrait = page.Find("mRootImageS").localPosition.x;
                    c.Do("click " + P + "/mCloseButton");
                    Run(c, 0.1f);
                    // Three frames into closing, both panels have moved outward past their open
                    // positions. The page must be gone within 15 frames.
                    Assert.True(page.Find("mRootImage").localPosition.x < -337f && page.Find("mRootImageS").localPosition.x > portrait);
                    Assert.True(c.RunUntil(() => !c.Shows(P), 1f / 30f, 15));
                }
                finally
                {
                    Screen.SetResolution(1080, 1920, false);
                }
            }
        }

        [Fact]
        public void PushedMovesAndChatShowInTheGame14MoveLog()
        {
            using (Client c = AtTable("14"))
            {
                const string P = "DyUIRoot/Game14ChatPage";
                // A move with icon 5 and three cards, then a move with no cards, which the log
                // shows as a pass. A cmd 13 chat from bob follows.
                Push(c, 3, "{'logicSeq':1,'icon':5,'cards':[12,25,38]}", "14");
                Push(c, 3, "{'logicSeq':2,'icon':6,'cards':[]}", "14");
                PushRaw(c, "{'cmd':13,'body':{'playerid':'900','name':'bob','icon':'3','isEmoj':false,'content':'nice one'}}");
                Run(c, 0.5f);
                c.Do("click UIGame14Root/mChatButton");
                c.Do("click " + P + "/mTapBarGameMove");
                // Rows are named by index in arrival order: row 0 the first move, row 1 the pass,
                // row 2 the chat with bob's head.
                Assert.True(c.RunUntil(() => c.Shows(P + "/2/playMove")));
                Assert.True(c.Shows(P + "/mGameMoveTransFather"));
                Assert.Equal("A♦ A♥ A♣", T(c, P + "/0/mCardText"));
                Assert.Equal("actor_head_5", Sprite(P + "/0/mHeadImage"));
                Assert.Equal(Text(KEY.KEY_GAME14_PASS), T(c, P + "/1/playMove"));
                Assert.Equal("bob: nice one", T(c, P + "/2/playMove"));
                Assert.Equal("actor_head_3", Sprite(P + "/2/head"));
            }
        }

        [Fact]
        public void TheGame14MoveLogKeepsTheNewestMovesInOrderUpToItsLimit()
        {
            using (Client c = AtTable("14"))
            {
                const string P = "DyUIRoot/Game14ChatPage";
                Screen.SetResolution(1920, 1080, false);
                try
                {
                    // Pushes MAX_LENGTH + 5 moves in landscape and allows up to 900 frames for the
                    // last sequence to be applied.
                    for (int i = 1; i <= UIGame14ChatPage.MAX_LENGTH + 5; i++) Push(c, 3, "{'logicSeq':" + i + ",'icon':1,'cards':[]}", "14");
                    Assert.True(c.RunUntil(() => UIGame14Root.Get().getLogicSeq() == UIGame14ChatPage.MAX_LENGTH + 5, 1f / 30f, 900));
                    c.Do("click UIGame14Root/mChatButton");
                    c.Do("click " + P + "/mTapBarGameMove");
                    int last = UIGame14ChatPage.MAX_LENGTH - 1;
                    // Only MAX_LENGTH rows exist, indices 0 to last, so the five oldest moves were
                    // dropped.
                    Assert.True(c.RunUntil(() => c.Shows(P + "/" + last + "/playMove")));
                    Assert.False(c.Shows(P + "/" + (last + 1)));
                    // A new move fills the last row and no row is added past it: the newest entry
                    // goes to the end and the oldest is removed.
                    Push(c, 3, "{'logicSeq':200,'icon':2,'cards':[2]}", "14");
                    Assert.True(c.RunUntil(() => c.Shows(P + "/" + last + "/mCardText")));
                    Assert.Equal("4♦", T(c, P + "/" + last + "/mCardText"));
                    Assert.False(c.Shows(P + "/" + (last + 1)));
                }
                finally
                {
                    Screen.SetResolution(1080, 1920, false);
                }
            }
        }
    }
}
