/*
 * Checks game 21's HUD and player info in a room joined through the lobby's room list. InRoom
 * wraps the test server's enter-room body builder for game 21 so each test can set the room's
 * chips rate, then clicks through the lobby into room 1. Most HUD controls come in two layouts, a
 * plain name and a V-suffixed one, and tests click one layout and check both, because bet, music
 * and level state are shared between them. Other tests call UIGame21PlayerInfo and UIGame21ForUI
 * members directly or push subcmd 3 and 4 messages, then assert on texts, sprites, sounds and the
 * subcmds the client sent.
 */
using System.Linq;
using Game21;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Game 21 (BirdsParty): the HUD and the player info of a room entered from the lobby.</summary>
    public class Game21Tests
    {
        /// <summary>
        /// Both paths end in "/" so control names can be appended directly.
        /// </summary>
        const string Hud = "Game21/m_ForUI/", Info = "Game21/m_PlayerInfo/";

        /// <summary>A client in room 1 of game 21 (bets 10 20 50 100 200), joined from the lobby's room list; rate changes the room's chips rate.</summary>
        static Client InRoom(long rate = 1)
        {
            Client c = LobbyTests.InLobby(21);
            // The previous body builder is kept and called first, so the room body stays as it
            // would be and only chipsRate is overwritten.
            var fill = GameServer.Lobby.EnterBodies["21"];
            GameServer.Lobby.EnterBodies["21"] = (s, r, a, b) => { fill(s, r, a, b); b["game21"]["chipsRate"] = rate; };
            c.Do("click GameList/21");
            // As for the slot page, the first click on the tile only selects it and a second click
            // opens the room list.
            Assert.True(c.RunUntil(() => c.Shows("GameList/21/m_OnlySelectShowGo[0]")));
            c.RunUntil(() => false, 1f / 30f, 15);
            c.Do("click GameList/21");
            Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/RoomPageVertical/mContent/1/mRoomPageItemButton")));
            c.Do("click DyUIRoot/RoomPageVertical/mContent/1/mRoomPageItemButton");
            // The bet text is empty until the room has loaded, so the wait requires non-empty
            // text.
            Assert.True(c.RunUntil(() => c.Shows(Hud + "m_BetText") && c.Text(Hud + "m_BetText") != ""));
            return c;
        }

        static string[] Bets(string root)
        {
            // Includes inactive buttons and returns their labels in hierarchy order.
            return Host.Program.Find(root).GetComponentsInChildren<Button>(true).Select(b => b.GetComponentInChildren<Text>().text).ToArray();
        }

        static string Sent(int subcmd)
        {
            // The comma after the subcmd keeps subcmd 1 from also matching 12 or 10.
            return "\"cmd\":10,\"gameid\":\"21\",\"subcmd\":" + subcmd + ",";
        }

        [Fact]
        public void TheHudSendsTheBetsTogglesTheMusicOpensTheRulesAndLeaves()
        {
            using (Client c = InRoom())
            {
                Assert.Equal("Room: 1", c.Text(Hud + "m_RoomIdText"));
                Assert.Equal("1 / 3", c.Text(Hud + "m_LevelInfoTextV"));
                Assert.Equal("10", c.Text(Hud + "m_BetText"));
                c.Do("click " + Hud + "m_BetMenuRootBtn");
                // The V menu lists the bets from highest to lowest, so its reversed labels read 10
                // up to 200.
                Assert.Equal(new[] { "10", "20", "50", "100", "200" }, Bets(Hud + "m_BetMenuRootV").Reverse());
                // Picking a bet closes the menu and updates the bet text on both layouts.
                c.Do("click " + Hud + "m_BetMenuRoot/2");
                Assert.False(c.Shows(Hud + "m_BetMenuRoot"));
                Assert.Equal("50", c.Text(Hud + "m_BetTextV"));
                c.Do("click " + Hud + "m_BetRaiseBtn");
                c.Do("click " + Hud + "m_BetRaiseBtnV");
                // Bets move 50 to 100 to 200, a raise at 200 stays at 200, and a reduce goes to
                // 100.
                c.Do("click " + Hud + "m_BetRaiseBtn");
                c.Do("click " + Hud + "m_BetReduceBtnV");
                Assert.Equal("100", c.Text(Hud + "m_BetText"));
                Assert.True(c.RunUntil(() => c.CountReceived(Sent(1)) == 5));
                Assert.Equal(new[] { 1, 2, 2 }, new[] { 50, 100, 200 }.Select(b => c.CountReceived("bet\\u0022:" + b + "}")));

                Assert.False(c.Shows(Hud + "m_MusicBtn/Mute"));
                c.Do("click " + Hud + "m_MusicBtnV");
                Assert.True(c.Shows(Hud + "m_MusicBtn/Mute") && c.Shows(Hud + "m_MusicBtnV/Mute"));
                // The first audio source is the one muted; toggling from the other layout unmutes
                // it and both mute marks go away.
                Assert.True(SoundManager.GetInstance().GetComponents<AudioSource>()[0].mute);
                c.Do("click " + Hud + "m_MusicBtn");
                Assert.False(c.Shows(Hud + "m_MusicBtnV/Mute") || SoundManager.GetInstance().GetComponents<AudioSource>()[0].mute);

                c.Do("click " + Hud + "m_RuleBtn");
                Assert.True(c.Shows("DyUIRoot/UIGame21RulePage"));
                // The click sound plays on one of the sources after the first.
                Assert.Contains("BIRDSPARTY_BUTTON_CLICL", SoundManager.GetInstance().GetComponents<AudioSource>().Skip(1).Select(a => a.clip?.name));

                c.Do("click " + Hud + "m_BackBtnV");
                // Going back sends subcmd 2 once, returns to the lobby and clears the entered
                // room.
                Assert.True(c.RunUntil(() => c.Shows("GameList/m_RightButton") && c.CountReceived(Sent(2)) == 1));
                Assert.Null(LobbyManager.GetInstance().GetRoomEnter());
            }
        }

        [Fact]
        public void ThePlayerInfoShowsTheAccountInChipsOfTheRoomsRate()
        {
            using (Client c = InRoom(100))
            {
                Assert.Equal("frank01", c.Text(Info + "m_PlayerNameTextV"));
                Assert.Equal("frank01", c.Text(Info + "m_PlayerNameInViewModeText"));
                Assert.Equal("actor_head_0", Host.Program.Find(Info + "m_PlayerHeadImgV").GetComponent<Image>().sprite.name);
                // Chips are the account coins divided by the rate: 5000 at rate 100 show as 50.
                Assert.Equal(UtilityMethodCollection.ToMoneyString(50.0), c.Text(Info + "m_PlayerChipsTextV"));
                Assert.True(c.Shows(Info + "m_PlayModeRoot") && !c.Shows(Info + "m_ViewModeRootV"));
            }
        }

        [Fact]
        public void ThePlayerInfosChipsAddReduceCheckAndTakeTheServersBalance()
        {
            using (Client c = InRoom())
            {
                UIGame21PlayerInfo info = Object.FindObjectOfType<UIGame21PlayerInfo>();
                string chips = Info + "m_PlayerChipsText";
                info.AddChipsWithJump(700);
                info.AddChipsWithJump(-300);
                // 5000 + 700 - 300 gives 5700 once the jumping count has settled.
                Assert.True(c.RunUntil(() => c.Text(chips) == UtilityMethodCollection.ToMoneyString(5700.0)));
                // Enough means 0 up to the current chips inclusive; more than the chips and
                // negative amounts both fail.
                Assert.True(info.HasEnoughChips(5700) && info.HasEnoughChips(0) && !info.HasEnoughChips(5701) && !info.HasEnoughChips(-1));
                // Reducing by more than the chips stops at 0, not at a negative value.
                info.ReduceChips(9999);
                Assert.True(c.RunUntil(() => c.Text(chips + "V") == UtilityMethodCollection.ToMoneyString(0.0)));
                Assert.False(info.HasEnoughChips(1));

                // SetServerChips and AddChipsQuietly change no text: 0 still shows until
                // RefreshChips shows 0 + 66.
                info.SetServerChips(1234);
                info.AddChipsQuietly(66);
                Assert.Equal(UtilityMethodCollection.ToMoneyString(0.0), c.Text(chips));
                info.RefreshChips();
                Assert.Equal(UtilityMethodCollection.ToMoneyString(66.0), c.Text(chips));
                // A sync without animation shows the stored server value at once.
                info.SyncChipsFromServer(false);
                Assert.Equal(UtilityMethodCollection.ToMoneyString(1234.0), c.Text(chips));
                info.SetServerChips(2000);
                // With animation, one step later the text lies strictly between the old 1234 and
                // the new 2000, and reaches 2000 later.
                info.SyncChipsFromServer(true);
                c.RunUntil(() => false, 1f / 30f, 1);
                Assert.InRange(double.Parse(c.Text(chips)), 1235, 1999);
                Assert.True(c.RunUntil(() => c.Text(chips) == UtilityMethodCollection.ToMoneyString(2000.0)));
            }
        }

        [Fact]
        public void TheBetMenuIsRebuiltOnBothLayoutsFromTheirOwnPrefabs()
        {
            using (Client c = InRoom())
            {
                UIGame21ForUI hud = Object.FindObjectOfType<UIGame21ForUI>();
                c.Do("click " + Hud + "m_BetMenuRootBtnV");
                // Rebuilding from { 7, 8 } lists 8 then 7 on both layouts, highest first as with
                // the room's bets.
                hud.SetBetMenuButtons(new[] { 7, 8 });
                c.RunUntil(() => false, 1f / 30f, 2);
                Assert.Equal(new[] { "8", "7" }, Bets(Hud + "m_BetMenuRoot"));
                Assert.Equal(new[] { "8", "7" }, Bets(Hud + "m_BetMenuRootV"));
                // The two menus come from different prefabs: V buttons have an Image component,
                // plain ones have none.
                Assert.All(Host.Program.Find(Hud + "m_BetMenuRootV").GetComponentsInChildren<Button>(), b => Assert.NotNull(b.GetComponent<Image>()));
                Assert.All(Host.Program.Find(Hud + "m_BetMenuRoot").GetComponentsInChildren<Button>(), b => Assert.Null(b.GetComponent<Image>()));
                c.Do("click " + Hud + "m_BetMenuRootV/0");
                Assert.Equal("10", c.Text(Hud + "m_BetText"));
                c.Do("click " + Hud + "m_BetMenuRootBtn");
                // Null clears both menus without throwing.
                hud.SetBetMenuButtons(null);
                c.RunUntil(() => false, 1f / 30f, 2);
                Assert.Empty(Bets(Hud + "m_BetMenuRoot"));
                Assert.Empty(Bets(Hud + "m_BetMenuRootV"));
            }
        }

        [Fact]
        public void TheLevelCrossFadesShowTheNewLevelAndHideTheOldOne()
        {
            using (Client c = InRoom())
            {
                UIGame21ForUI hud = Object.FindObjectOfType<UIGame21ForUI>();
                System.Func<int, float> alpha = l => Host.Program.Find(Hud + "m_ImageForLevelV[" + l + "]/m_BgImg[0]").GetComponent<Image>().color.a;
                // After 8 steps of 0.1 second the new level's background is opaque and the old one
                // transparent; the images are indexed one below the level, so levels 2 and 1 map
                // to images 1 and 0.
                hud.StartCoroutine(hud.CrossFadeLevelBg(2, 1));
                c.RunUntil(() => false, 0.1f, 8);
                Assert.Equal(new[] { 0f, 1f }, new[] { alpha(0), alpha(1) });
                hud.StartCoroutine(hud.CrossFadeLevelBg(3, 2));
                c.RunUntil(() => false, 0.1f, 8);
                Assert.Equal(new[] { 0f, 1f }, new[] { alpha(1), alpha(2) });
            }
        }

        [Fact]
        public void PushedSpinResultsAndLevelsReachTheHudThePlayerInfoAndTheHeartbeat()
        {
            using (Client c = InRoom())
            {
                Game17.UIGame17ImageNumberText freeWin = Host.Program.Find(Hud + "m_FreeGameWinText").GetComponent<Game17.UIGame17ImageNumberText>();
                // A subcmd 3 result sets the win, the period, the chips and the account's coin,
                // and freeTrigger 5 shows a trigger banner with the count that later hides on its
                // own.
                c.Server.Push("{\"cmd\":10,\"gameid\":\"21\",\"subcmd\":3,\"body\":{\"logicSeq\":7,\"periodeId\":123,\"win\":600,\"coin\":5600,\"freeTrigger\":5}}");
                Assert.True(c.RunUntil(() => c.Text(Hud + "m_WinText") == "WIN " + UtilityMethodCollection.ToMoneyString(600.0)));
                Assert.Equal("Periode: 123", c.Text(Hud + "m_PeriodeIdTextV"));
                Assert.True(c.RunUntil(() => c.Text(Info + "m_PlayerChipsText") == UtilityMethodCollection.ToMoneyString(5600.0)));
                Assert.Equal(5600, LoginManager.GetInstance().GetAccountBaseInfo().coin);
                Assert.True(c.Shows(Hud + "m_RootForFreeTrigger"));
                Assert.True(c.RunUntil(() => c.Shows(Hud + "m_FreeTriggerTextV")));
                Assert.Equal("5", Host.Program.Find(Hud + "m_FreeTriggerTextV").GetComponent<Game17.UIGame17ImageNumberText>().text);
                Assert.True(c.RunUntil(() => !c.Shows(Hud + "m_RootForFreeTrigger")));
                // Waits up to 60 steps of 0.1 second for a request that repeats the result's
                // logicSeq 7.
                Assert.True(c.RunUntil(() => c.CountReceived("\"logicSeq\":7,") > 0, 0.1f, 60));

                // Free-game state 2 at level 2 shows the free-game root and the level image at
                // index 1, and disables the bet menu button.
                c.Server.Push("{\"cmd\":10,\"gameid\":\"21\",\"subcmd\":4,\"body\":{\"state\":2,\"level\":2,\"maxLevel\":3}}");
                Assert.True(c.RunUntil(() => c.Text(Hud + "m_LevelInfoText") == "2 / 3"));
                Assert.True(c.Shows(Hud + "m_RootForFreeGameV") && c.Shows(Hud + "m_ImageForLevel[1]/m_LevelRootGo"));
                Assert.False(Host.Program.Find(Hud + "m_BetMenuRootBtn").GetComponent<Button>().interactable);
                // During free games the win appears both as WIN text and as freeWin 900 in the
                // free-game win banner.
                c.Server.Push("{\"cmd\":10,\"gameid\":\"21\",\"subcmd\":3,\"body\":{\"coin\":6500,\"win\":300,\"freeCur\":2,\"freeTotal\":5,\"freeWin\":900}}");
                Assert.True(c.RunUntil(() => c.Shows(Hud + "m_RootForFreeGameWin")));
                Assert.True(c.RunUntil(() => freeWin.text == "900" && c.Shows(Hud + "m_FreeGameWinText")));
                Assert.Equal("WIN " + UtilityMethodCollection.ToMoneyString(300.0), c.Text(Hud + "m_WinText"));
                // freeCur 2 lands in the ninth and last digit slot, index 8, as sprite 2.
                Assert.True(c.Shows(Hud + "m_FreeGameCurTextV/m_TextImgChilds[8] sprite=m_TextImageSpts[2]"));
                Assert.True(c.RunUntil(() => !c.Shows(Hud + "m_RootForFreeGameWin")));

                // State 1 at level 3 shows the level image at index 2, hides index 1 and the
                // free-game root, and enables the bet menu again.
                c.Server.Push("{\"cmd\":10,\"gameid\":\"21\",\"subcmd\":4,\"body\":{\"state\":1,\"level\":3,\"maxLevel\":3}}");
                Assert.True(c.RunUntil(() => c.Shows(Hud + "m_ImageForLevelV[2]/m_LevelRootGo")));
                Assert.False(c.Shows(Hud + "m_ImageForLevel[1]/m_LevelRootGo") || c.Shows(Hud + "m_RootForFreeGame"));
                Assert.True(Host.Program.Find(Hud + "m_BetMenuRootBtn").GetComponent<Button>().interactable);
            }
        }
    }
}
