/*
 * Drives the profile and mail pages through a Client that clicks and types by object path, then
 * checks both the visible UI and the server's account and mail records. Each test gets its own
 * client already in the lobby and disposes it through using, so no page or account change carries
 * over between tests. Anything that depends on the server is checked inside RunUntil, because the
 * request and its answer only complete as frames run. Checks made straight after a click rely on
 * the page reacting within that same call.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The profile and mail pages, opened from the lobby, against the server stand-in.</summary>
    public class ProfileMailTests
    {
        /// <summary>
        /// Path prefixes of the two pages under the UI root; the tests append child names to them.
        /// </summary>
        const string Profile = "DyUIRoot/ProfilePageVertical";
        const string Mail = "DyUIRoot/MailPageVertical";

        /// <summary>
        /// Reads the shared tips page, where validation failures and the results of delete and send
        /// are reported as text.
        /// </summary>
        static string Tip(Client c)
        {
            return c.Text("DyUIRoot/TipsPageVertical/mTipsText");
        }

        [Fact]
        public void TheAvatarAndTheNameChangeOnTheServerAndInTheHeader()
        {
            using (Client c = LobbyTests.InLobby(4))
            {
                c.Do("click PlayerInfo/mHeadButton");
                // The avatar items exist as soon as the header button is clicked, so this check
                // needs no wait.
                Assert.True(c.Shows(Profile + "/mRootObject/mHeadItemPrefab(Clone)/mMarkImage"));
                // The #3 suffix picks one of the identically named item clones; the checks below
                // expect server icon "3" and header sprite actor_head_3 from that choice.
                c.Do("click " + Profile + "/mRootObject/mHeadItemPrefab(Clone)/mHeadItemButton#3");
                Assert.True(c.RunUntil(() => c.Server.State.Accounts["frank01"].Icon == "3"));
                // The header image is reached through Host.Program.Find because the check needs
                // the Image sprite name rather than a text.
                Assert.True(c.RunUntil(() => Host.Program.Find("PlayerInfo/mHeadImage").GetComponent<UnityEngine.UI.Image>().sprite.name == "actor_head_3"));

                c.Do("click " + Profile + "/mEditButton");
                // Typing the name with no submit click is enough to rename; the server nick is
                // read only after the header text has changed.
                c.Do("type " + Profile + "/mNameInputField Frankie");
                Assert.True(c.RunUntil(() => c.Text("PlayerInfo/mNameText") == "Frankie"));
                Assert.Equal("Frankie", c.Server.State.Accounts["frank01"].Nick);
                c.Do("click " + Profile + "/mBackButton");
                Assert.True(c.RunUntil(() => !c.Shows(Profile)));
            }
        }

        [Fact]
        public void AProfilePageLeftWithoutItsBackButtonDoesNotStopALaterRename()
        {
            using (Client c = LobbyTests.InLobby(5))
            {
                // Game 5 is clicked only once its selection marker shows after the right button.
                c.Do("click GameList/m_RightButton");
                Assert.True(c.RunUntil(() => c.Shows("GameList/5/m_OnlySelectShowGo[0]")));
                c.Do("click GameList/5");
                Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/DuominoRoomPageVertical/mContent/2/mRoomPageItemButton")));
                c.Do("click PlayerInfo/mHeadButton");
                Assert.True(c.Shows(Profile));
                // The room's scene replaces the lobby while the profile page is still open.
                c.Do("click DyUIRoot/DuominoRoomPageVertical/mContent/2/mRoomPageItemButton");
                Assert.True(c.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "5"));
                c.Do("click Table/mBackButton");
                Assert.True(c.RunUntil(() => c.Shows("GameList/m_RightButton")));

                c.Do("click PlayerInfo/mHeadButton");
                c.Do("click " + Profile + "/mEditButton");
                c.Do("type " + Profile + "/mNameInputField Frankie");
                // Both the server nick and the header are awaited, since each changes only after a
                // round trip.
                Assert.True(c.RunUntil(() => c.Server.State.Accounts["frank01"].Nick == "Frankie"));
                Assert.True(c.RunUntil(() => c.Text("PlayerInfo/mNameText") == "Frankie"));
            }
        }

        [Fact]
        public void ThePasswordFormChecksEachFieldBeforeItSends()
        {
            using (Client c = LobbyTests.InLobby(4))
            {
                c.Do("click PlayerInfo/mHeadButton");
                // Each row holds old, new and confirm passwords, then the KEY name whose text must
                // appear; for example the first row fails on the empty old password although new
                // and confirm match.
                string[][] cases =
                {
                    new[] { "", "new1", "new1", "KEY_PROFILE_CHECK_OLDPASS" },
                    new[] { "pw", "", "new1", "KEY_PROFILE_CHECK_NEWPASS" },
                    new[] { "pw", "new1", "", "KEY_PROFILE_CHECK_CONFIRMPASS" },
                    new[] { "pw", "new1", "new2", "KEY_PROFILE_CHECK_OLD_AND_NEW" },
                };
                foreach (string[] k in cases)
                {
                    c.Do("type " + Profile + "/mOldPasswordInputField " + k[0]);
                    c.Do("type " + Profile + "/mNewPasswordInputField " + k[1]);
                    c.Do("type " + Profile + "/mConfirmPasswordInputField " + k[2]);
                    c.Do("click " + Profile + "/mSubmitButton");
                    // The KEY name is parsed to the enum and localized, so the expected text
                    // follows the current language.
                    Assert.Equal(LocManager.GetInstance().GetText((KEY)System.Enum.Parse(typeof(KEY), k[3])), Tip(c));
                }
                // While the four forms were rejected, the server received no message with command
                // 9.
                Assert.Equal(0, c.CountReceived("\"cmd\":9,"));
                // Only confirm is retyped: old "pw" and new "new1" remain from the last row, so
                // the form now passes every check.
                c.Do("type " + Profile + "/mConfirmPasswordInputField new1");
                c.Do("click " + Profile + "/mSubmitButton");
                // The confirmation comes in a message box, not in the tips page like the errors
                // above.
                Assert.True(c.RunUntil(() => c.Server.State.Accounts["frank01"].Password == "new1"));
                Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/MessageBoxPageVertical/mMessageText")));
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_PROFILE_PASSWORD_CHANGED), c.Text("DyUIRoot/MessageBoxPageVertical/mMessageText"));
            }
        }

        [Fact]
        public void MailIsListedReadDeletedAndSent()
        {
            using (Client c = LobbyTests.InLobby(4))
            {
                // The mail is put straight into server state before the page opens, so the first
                // listing already shows it with its red marker.
                c.Server.State.Mails.Add(new GameServer.Mail { Id = "m1", From = "gina001", To = "frank01", Title = "Hi", Text = "Table 2?", Date = "today" });
                c.Do("click Lobby/mMailButton");
                Assert.True(c.RunUntil(() => c.Shows(Mail + "/mRootObject/mMailItemPrefab(Clone)/mRedImage")));
                Assert.Equal("Hi", c.Text(Mail + "/mRootObject/mMailItemPrefab(Clone)/mContentDesText"));

                c.Do("click " + Mail + "/mRootObject/mMailItemPrefab(Clone)/mButton");
                // The text is shown at once, while the red marker goes and the server Read flag is
                // set only after a round trip.
                Assert.Equal("Table 2?", c.Text(Mail + "/mReadPage/mReadPageContent"));
                Assert.True(c.RunUntil(() => !c.Shows(Mail + "/mRootObject/mMailItemPrefab(Clone)/mRedImage")));
                Assert.True(c.Server.State.Mails[0].Read);

                c.Do("click " + Mail + "/mReadPage/mReadPageDeleteBtn");
                // Both the server removal and the list item removal are awaited in one condition.
                Assert.True(c.RunUntil(() => c.Server.State.Mails.Count == 0 && !c.Shows(Mail + "/mRootObject/mMailItemPrefab(Clone)")));
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_BANK_READ_DELETE_OK), Tip(c));

                c.Do("click " + Mail + "/mSendButton");
                c.Do("type DyUIRoot/SendMailPageVertical/mTargetInputField gina001");
                c.Do("type DyUIRoot/SendMailPageVertical/mTitleInputField Yes");
                c.Do("click DyUIRoot/SendMailPageVertical/mSendButton");
                // After sending, the send page closes, the new mail is the only server mail and so
                // sits at index 0, and the mail page stays open.
                Assert.True(c.RunUntil(() => !c.Shows("DyUIRoot/SendMailPageVertical")));
                Assert.Equal("gina001", c.Server.State.Mails[0].To);
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_BANK_SEND_MAIL_OK), Tip(c));
                Assert.True(c.Shows(Mail));
            }
        }
    }
}
