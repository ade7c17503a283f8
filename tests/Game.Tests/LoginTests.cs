/*
 * Exercises the login scene by typing and clicking as a player would. Started seeds the server's
 * state before the client starts and waits for a connected login page. FillRegister and Login fill
 * and submit the two forms without waiting. The tests then check message boxes, localized texts,
 * stored PlayerPrefs, messages the server received and the state machine. Form checks are asserted
 * right after a click, while server answers are awaited with RunUntil.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The login scene's jobs, typed and clicked as a player does, against the server stand-in.</summary>
    public class LoginTests
    {
        /// <summary>
        /// Scene paths of the login page, its register page and the shared message box.
        /// </summary>
        const string Page = "DyUIRoot/LoginPage";
        const string Register = Page + "/mRegisterPage";
        const string Box = "DyUIRoot/MessageBoxPageVertical";

        /// <summary>
        /// Runs the optional setUp on the server's state before Start, so seeded accounts and
        /// settings exist when the client connects. It returns once the socket is connected and the
        /// login page shows.
        /// </summary>
        static Client Started(System.Action<GameServer.State> setUp = null)
        {
            Client c = new Client();
            if (setUp != null) setUp(c.Server.State);
            c.Start();
            Assert.True(c.RunUntil(() => GameSocketManager.GetConnectStatus() == enConnectStatus.enConnectStatus_Connected && c.Shows(Page)));
            return c;
        }

        /// <summary>
        /// Opens the register page and fills every field, with fixed email and phone values. A null
        /// code copies the code shown on the page, so any other value, such as 0000, is typed as a
        /// wrong code. It only clicks Create and waits for nothing.
        /// </summary>
        static void FillRegister(Client c, string name, string password, string confirm, string code)
        {
            c.Do("click " + Page + "/mRegisterButton");
            c.Do("type " + Register + "/mUserNameInputField " + name);
            c.Do("type " + Register + "/mEmailInputField a@b.c");
            c.Do("type " + Register + "/mPasswordInputField " + password);
            c.Do("type " + Register + "/mPhoneInputField 555");
            c.Do("type " + Register + "/mConfirmPasswordInputField " + confirm);
            c.Do("type " + Register + "/mEnterTheCodeShowInputField " + (code ?? c.Text(Register + "/mCodeText")));
            c.Do("click " + Register + "/mCreateButton");
        }

        /// <summary>
        /// Fills and submits the login page without waiting, so callers await any server answer
        /// themselves.
        /// </summary>
        static void Login(Client c, string name, string password)
        {
            c.Do("type " + Page + "/mUserNameInputField " + name);
            c.Do("type " + Page + "/mPasswordInputField " + password);
            c.Do("click " + Page + "/mLoginButton");
        }

        [Fact]
        public void RegisterLogsTheNewAccountInAndTheAnnouncementLeadsToTheLobby()
        {
            using (Client c = Started())
            {
                FillRegister(c, "alice01", "secret", "secret", null);
                Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/AnnouncementPage/mYesButton")));
                // After the announcement shows, the new account exists in the server's state and
                // is the client's stored account.
                Assert.True(c.Server.State.Accounts.ContainsKey("alice01"));
                Assert.Equal("alice01", LoginManager.GetInstance().GetAccountBaseInfo().name);
                Assert.Equal(c.Server.State.RulesNews, c.Text("DyUIRoot/AnnouncementPage/mContentText"));
                // The pattern ends with a comma so cmd 1 is not matched by cmd 10, 11 or 102, and
                // that message must carry the messaging token as deviceToken.
                Assert.Contains("\"deviceToken\":\"" + Firebase.Messaging.FirebaseMessaging.Token + "\"", c.Received.Find(r => r.Contains("\"cmd\":1,")));
                c.Do("click DyUIRoot/AnnouncementPage/mYesButton");
                Assert.True(c.RunUntil(() => ClientStateMachine.GetLastState() == "CStateHome"));
                // Leaving the announcement reaches the home state and stores the user name in
                // PlayerPrefs.
                Assert.Equal("alice01", PlayerPrefs.GetString(GameConst.KEY_LOGIN_USER_NAME));
            }
        }

        [Fact]
        public void RegisterFormChecksEachFieldAndTheServerRefusesATakenName()
        {
            using (Client c = Started(s => s.Accounts["taken1"] = new GameServer.Account { Name = "taken1", Password = "x" }))
            {
                // Each row holds the name, password, confirm, code and the name of the expected
                // KEY, parsed with Enum.Parse. The rows test a differing confirm, the wrong code
                // 0000 and a three-letter name.
                string[][] cases =
                {
                    new[] { "bobby1", "pw", "other", null, "KEY_REGISTER_LOCAL_TIPS_10" },
                    new[] { "bobby1", "pw", "pw", "0000", "KEY_REGISTER_LOCAL_TIPS_8" },
                    new[] { "bob", "pw", "pw", null, "KEY_REGISTER_LOCAL_TIPS_11" },
                };
                foreach (string[] k in cases)
                {
                    FillRegister(c, k[0], k[1], k[2], k[3]);
                    // The message is read right after the click with no wait, so it comes from the
                    // form itself. Each box is closed and awaited gone before the next row.
                    Assert.Equal(LocManager.GetInstance().GetText((KEY)System.Enum.Parse(typeof(KEY), k[4])), c.Text(Box + "/mMessageText"));
                    c.Do("click " + Box + "/mOkButton");
                    c.RunUntil(() => !c.Shows(Box));
                }
                // Typing nothing into the name field, then Create, gives the first register tip.
                c.Do("type " + Register + "/mUserNameInputField");
                c.Do("click " + Register + "/mCreateButton");
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_REGISTER_LOCAL_TIPS_1), c.Text(Box + "/mMessageText"));
                c.Do("click " + Box + "/mOkButton");
                c.RunUntil(() => !c.Shows(Box));
                // None of the refused forms may have sent a message matching cmd 2.
                Assert.Equal(0, c.CountReceived("\"cmd\":2,"));

                // A name already in the server's accounts passes the form but is refused by the
                // server, so this case must wait for the box.
                FillRegister(c, "taken1", "pw", "pw", null);
                Assert.True(c.RunUntil(() => c.Shows(Box + "/mMessageText")));
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_REGISTER_ACCOUNT_EXIST), c.Text(Box + "/mMessageText"));
            }
        }

        [Fact]
        public void LoginErrorsShowInTheMessageBox()
        {
            using (Client c = Started(s => s.Accounts["carol1"] = new GameServer.Account { Name = "carol1", Password = "right" }))
            {
                // An empty name is refused at once. The wrong password needs the server's answer,
                // after which the client stays in the login state with no account info.
                Login(c, "", "right");
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_LOGIN_USENAMENULL), c.Text(Box + "/mMessageText"));
                c.Do("click " + Box + "/mOkButton");
                c.RunUntil(() => !c.Shows(Box));

                Login(c, "carol1", "wrong");
                Assert.True(c.RunUntil(() => c.Shows(Box + "/mMessageText")));
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_LOGIN_PASSWORD_ERROR), c.Text(Box + "/mMessageText"));
                Assert.Equal("CStateLogin", ClientStateMachine.GetLastState());
                Assert.Null(LoginManager.GetInstance().GetAccountBaseInfo());
            }
        }

        [Fact]
        public void AnOldVersionIsToldToUpdateAndOkOpensTheUpdateAddress()
        {
            // A server minimum version of 999 leads to the old-version message. OK on it must
            // record the server's update address in Application.openedUrls.
            using (Client c = Started(s => { s.MinVersion = 999; s.Accounts["dave01"] = new GameServer.Account { Name = "dave01", Password = "pw" }; }))
            {
                Login(c, "dave01", "pw");
                Assert.True(c.RunUntil(() => c.Shows(Box + "/mMessageText")));
                Assert.Equal(LocManager.GetInstance().GetText(KEY.KEY_VERSION_IS_OLD), c.Text(Box + "/mMessageText"));
                c.Do("click " + Box + "/mOkButton");
                Assert.Contains(c.Server.State.UpdateUrl, Application.openedUrls);
            }
        }

        [Fact]
        public void ChoosingALanguageStoresItRelabelsAndTellsTheServer()
        {
            using (Client c = Started())
            {
                List<object> events = new List<object>();
                // The listener only records event ids, so Assert.Single below proves the change is
                // announced exactly once.
                GlobalEventHandler listener = (id, param) => events.Add(id);
                GlobalEventNotify.GetInstance().AddListener((int)GlobalEvent.CUR_LANGUAGE_CHANGE, listener);
                c.Do("click " + Page + "/mSettingDropdown/mDropDownBtn");
                // Item 1 of the dropdown is TH. It is stored under the language key, the login
                // label is redrawn in that language, and exactly one cmd 102 message with TH
                // reaches the server.
                c.Do("click " + Page + "/mSettingDropdown/mListViewGo/1");
                Assert.Equal("TH", PlayerPrefs.GetString(GameConst.KEY_LAG));
                Assert.Single(events);
                Assert.Equal("เข้าสู่ระบบ", c.Text(Page + "/mLoginButton/Label"));
                Assert.True(c.RunUntil(() => c.CountReceived("\"cmd\":102,\"language\":\"TH\"") == 1));
            }
        }

        [Fact]
        public void RememberMeRefillsTheFieldsOnTheNextStart()
        {
            using (Client c = Started(s => s.Accounts["erin01"] = new GameServer.Account { Name = "erin01", Password = "pw" }))
            {
                Login(c, "erin01", "pw");
                // Waiting for account info makes sure the login was answered before the engine is
                // reset and the client started a second time.
                Assert.True(c.RunUntil(() => LoginManager.GetInstance().GetAccountBaseInfo() != null));
                EngineLoop.Reset();
                c.Start();
                // The wait needs a non-empty password field as well as the page, so the fields are
                // read only after they are refilled.
                Assert.True(c.RunUntil(() => c.Shows(Page) && Host.Program.Find(Page + "/mPasswordInputField").GetComponent<UnityEngine.UI.InputField>().text.Length > 0));
                Assert.Equal("erin01", Host.Program.Find(Page + "/mUserNameInputField").GetComponent<UnityEngine.UI.InputField>().text);
                Assert.Equal("pw", Host.Program.Find(Page + "/mPasswordInputField").GetComponent<UnityEngine.UI.InputField>().text);
            }
        }

        [Fact]
        public void TheAdShowsTheServedImageAndCloses()
        {
            using (Client c = Started())
            {
                // The ad counts as loaded once its page shows and the mCircle child is hidden, and
                // its image must then hold a texture.
                Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/urlAdsPage") && !c.Shows("DyUIRoot/urlAdsPage/mCircle")));
                Assert.NotNull(Host.Program.Find("DyUIRoot/urlAdsPage/mShowImg").GetComponent<UnityEngine.UI.RawImage>().texture);
                c.Do("click DyUIRoot/urlAdsPage/mCloseBtn");
                c.RunUntil(() => !c.Shows("DyUIRoot/urlAdsPage"));
                // The close button hides the whole ad page.
                Assert.False(c.Shows("DyUIRoot/urlAdsPage"));
            }
        }

        [Fact]
        public void APushMessageShowsItsBannerThatSlidesAwayAfterFiveSeconds()
        {
            using (Client c = Started())
            {
                // Real time is taken before delivery so the banner's lifetime can be measured.
                float shown = Time.realtimeSinceStartup;
                Firebase.Messaging.FirebaseMessaging.Deliver("/topics/alluser", "Big win tonight");
                // The text is read right after delivery with no wait, so the banner is filled
                // during the call.
                Assert.Equal("Big win tonight", c.Text("DyUIRoot/NotificationTopTipsPage/mContentText"));
                Assert.True(c.RunUntil(() => !c.Shows("DyUIRoot/NotificationTopTipsPage"), 0.25f, 40));
                // The banner hiding before five seconds of real time would fail here.
                Assert.True(Time.realtimeSinceStartup - shown > 5f);
            }
        }
    }
}
