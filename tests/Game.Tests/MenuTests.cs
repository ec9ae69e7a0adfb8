// Jobs 2-6: the main menu (IntroManager), Register (SignIn and the account server stand-in), Credits,
// the LAN lobby (StartLan on the TNet stand-in) and the Steam name.
using System;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : PlayTest
    {
        // Splash, then Intro; the profile's progress decides what Splash unlocks.
        static Session AtIntro(int[] levelReached = null)
        {
            // One folder for both launches: the second reads the progress saved after the first.
            string data = Play.NewData();
            if (levelReached != null)
            {
                Play.Start(data);
                ES2.Save(levelReached, "Guest.txt?savelocation=file&tag=levelreached");
            }
            Session s = Play.Start(data);
            // Covers Splash. The profile's progress is read before Intro appears.
            s.Run("wait 2.2");
            Assert.Equal("Intro", s.Scene);
            return s;
        }

        /// <summary>
        /// The immediate-mode controls drawn, one per line. An empty string means no window is
        /// open.
        /// </summary>
        static string Gui() { return string.Join("\n", GUI.Controls); }

        static string Text(string objectName) { return GameObject.Find(objectName).GetComponent<tk2dTextMesh>().text; }

        // ---- Job 2: the main menu ----

        [Fact]
        public void MainMenuReachesEachModeWithTheStateItsSceneReads()
        {
            // Progress that unlocks every mode this test reaches.
            Session s = AtIntro(new[] { 1, 5, 1, 1, 1 });

            s.Run("send GoPuzzle");
            // Puzzle mode always starts at Level 1, with DUNGEON_MODE 1 and the level's name
            // already loaded.
            Assert.Equal("DungeonBoard", s.Scene);
            Assert.Equal(1, GlobalData.DUNGEON_MODE);
            Assert.Equal("PUZZLE", GlobalData.GameState);
            Assert.Equal("Level 1", GlobalData.levelToLoad);
            Assert.Equal("THE OLD CELLAR", GlobalData.DUNGEON_NAME);

            s.RunScript("load Intro", "send GoRPG");
            Assert.Equal("DiceSelect", s.Scene);
            // GoRPG sets the same state that AtDice in DiceTests sets by hand before loading
            // DiceSelect.
            Assert.Equal("Intro", GlobalData.pageToReload);
            Assert.False(GlobalData.VOID);

            s.RunScript("load Intro", "send GoRogue");
            Assert.Equal("DungeonBoardROGUE", s.Scene);
            Assert.Equal("ROGUE", GlobalData.GameState);
            // A new rogue run, not a continued one.
            Assert.True(GlobalData.newRogueGame);

            s.RunScript("load Intro", "send GoEditor");
            Assert.Equal("Editor", s.Scene);
            Assert.Equal("EDITOR", GlobalData.GameMode);

            s.RunScript("load Intro", "send GoCampaignEditor");
            Assert.Equal("CampaignEditor", s.Scene);

            s.RunScript("load Intro", "send GoCoop");
            Assert.Equal("SelectCoop", s.Scene);
            Assert.Equal("COOP", GlobalData.GameState);

            s.RunScript("load Intro", "send GoCredits");
            Assert.Equal("Credit", s.Scene);

            s.RunScript("load Intro", "send Register");
            Assert.NotNull(GameObject.Find("Register").GetComponent<SignIn>());
            // The control list gives the Cancel button's screen position, which the click then
            // uses.
            Assert.Contains("Button \"Cancel\" (click 645 206)", Gui());
            s.Run("click 645 206");
            Assert.Null(GameObject.Find("Register"));
            Assert.False(GlobalData.questionAsk);
            // Cancel destroys the window and draws nothing more.
            Assert.Equal("", Gui());
        }

        [Fact]
        public void ModesTheProfileHasNotUnlockedStayClosed()
        {
            Session s = AtIntro();
            // Counted relative to earlier plays, so each refused button must add exactly one
            // "NotGood".
            int refusals = AudioController.Played.Count(p => p == "NotGood");
            s.RunScript("send GoPuzzle", "send GoRogue", "send ContinueRogue", "send GoVoid");
            Assert.Equal("Intro", s.Scene);
            Assert.Equal(refusals + 4, AudioController.Played.Count(p => p == "NotGood"));

            // Unlocked rogue, but no saved run to continue (a saved run goes on: RogueTests).
            s = AtIntro(new[] { 1, 5, 1, 1, 1 });
            // Rogue is unlocked here, but with no saved run, Continue stays on Intro.
            s.Run("send ContinueRogue");
            Assert.Equal("Intro", s.Scene);

            // With 126 in the second progress entry, GoVoid is accepted and enters DiceSelect with
            // the VOID flag set.
            s = AtIntro(new[] { 1, 126, 1, 1, 1 });
            s.Run("send GoVoid");
            Assert.Equal("DiceSelect", s.Scene);
            Assert.True(GlobalData.VOID);
        }

        // ---- Job 3: Register ----

        static void FillRegister(Session s, string email, string password, string password2, string username)
        {
            // Types into each field by its label, then clicks the button at 525 206, which submits
            // the form (Cancel is at 645 206).
            s.RunScript("send Register", "type Email " + email, "type Password " + password,
                "type Retype Password " + password2, "type Username " + username, "click 525 206");
        }

        [Fact]
        public void RegisteringSavesTheProfileClosesTheWindowAndTheNextLaunchLoadsIt()
        {
            Session s = AtIntro();
            // The mixed-case address is stored lowercased.
            FillRegister(s, "Bob@Mail.org", "abcd", "abcd", "bob");
            Assert.Null(GameObject.Find("Register"));
            Assert.Equal("bob", GlobalData.PLAYER_NAME);
            // The profile file is named after the username, and the id is stored under its
            // playerid tag.
            Assert.Equal("bob@mail.org", ES2.Load<string>("bob.txt?savelocation=file&tag=playerid"));

            // A new launch on the same data path loads the registered name, id and password.
            Play.Start(Engine.DataPath);
            Assert.Equal("bob", GlobalData.PLAYER_NAME);
            Assert.Equal("bob@mail.org", GlobalData.PLAYER_ID);
            Assert.Equal("abcd", GlobalData.PLAYER_PASSWORD);
        }

        /// <summary>
        /// Invalid forms: a missing '@', a '+' in the address, mismatched passwords, and a password
        /// shorter than four characters.
        /// </summary>
        [Theory]
        [InlineData("bob.mail.org", "abcd", "abcd", "Email not valid")]
        [InlineData("bob+1@mail.org", "abcd", "abcd", "Email not valid")]
        [InlineData("bob@mail.org", "abcd", "abce", "The Password did not match")]
        [InlineData("bob@mail.org", "abc", "abc", "Password too short \n 4 characters minimum")]
        public void TheRegisterFormRefusesABadForm(string email, string password, string password2, string message)
        {
            Session s = AtIntro();
            FillRegister(s, email, password, password2, "bob");
            Assert.Contains("Label \"" + message + "\"", Gui());
            Assert.NotNull(GameObject.Find("Register"));
            // The window stays open, and the player is still the Guest profile.
            Assert.Equal("Guest", GlobalData.PLAYER_NAME);
        }

        [Fact]
        public void TheAccountServerRefusesATakenUsernameWithItsMessage()
        {
            Session s = AtIntro();
            FillRegister(s, "bob@mail.org", "abcd", "abcd", "bob");
            // Same username with a new address and password. The refusal comes after local checks
            // pass, with the server's own message.
            FillRegister(s, "other@mail.org", "wxyz", "wxyz", "bob");
            Assert.Contains("Label \"Username already exist\"", Gui());
            Assert.NotNull(GameObject.Find("Register"));
            // The refused attempt leaves the first registration's id in place.
            Assert.Equal("bob@mail.org", GlobalData.PLAYER_ID);
        }

        // ---- Job 4: Credits ----

        [Fact]
        public void CreditsLinksPrintTheirAddressAndBackButtonsReturn()
        {
            Session s = AtIntro();
            s.RunScript("send GoCredits", "send goSite", "send goSiteSteam", "send goSiteFacebook");
            // Link buttons print an "OpenURL" line with the address to the session output.
            Assert.Contains("OpenURL http://www.game-site.example/", s.Output);
            Assert.Contains("OpenURL http://store.steampowered.com/app/283040", s.Output);
            Assert.Contains("OpenURL https://www.facebook.com/", s.Output);

            // Cancel and BackToIntro both return from Credits to Intro.
            s.Run("key Cancel");
            Assert.Equal("Intro", s.Scene);
            s.RunScript("send GoCredits", "send BackToIntro");
            Assert.Equal("Intro", s.Scene);
            // BackMain's target depends on the scene: Credit reloads itself, while the coop lobby
            // returns to Intro.
            s.RunScript("send GoCredits", "send BackMain");   // BackToCredit
            Assert.Equal("Credit", s.Scene);
            s.RunScript("load SelectCoop", "send BackMain");  // BackToMain
            Assert.Equal("Intro", s.Scene);
        }

        // ---- Job 5: LAN lobby ----

        [Fact]
        public void LanHostListsItsServerAfterThreeSecondsAndJoinsIt()
        {
            Session s = AtIntro();
            s.RunScript("send GoCoop", "wait 0.1", "send Connect");
            // Connect before any host is running fails with this alert.
            Assert.Equal("Cannot connect...", Text("txtAlertMulti"));

            try
            {
                s.Run("send LaunchHost");
                Assert.Equal("Server started", Text("txtAlertMulti"));
                // The list is read 3 s after the launch (Invoke): still empty just before, shown just after.
                s.Run("wait 2.9");
                Assert.Equal("", Text("channelTXT"));
                s.Run("wait 0.2");
                Assert.Equal("127.0.0.1:5127", Text("channelTXT"));

                s.RunScript("send ConnectClient", "send Connect");
                Assert.Equal("Connecting...", Text("txtAlertMulti"));
                // The client's connection prints an "ok" line of its own.
                Assert.Contains(Environment.NewLine + "ok" + Environment.NewLine, s.Output);

                s.Run("send GoChannel");
                Assert.Equal("Example Chat", s.Scene);
            }
            finally { TNServerInstance.Stop(); }   // frees the fixed port for the next test or run
        }

        [Fact]
        public void LanJoinGoesToTheTypedAddressWhichTheLobbyKeeps()
        {
            Session s = AtIntro();
            // Nothing listens on port 5999, so the typed address fails both joining and the
            // connection test.
            s.RunScript("send GoCoop", "wait 0.1", "type multiClientIPInput 127.0.0.1:5999", "send LaunchJoin", "send TestConnect");
            Assert.Contains("Unable to connect", s.Output);
            Assert.Equal("Cannot connect...", Text("txtAlertMulti"));
            s.RunScript("send BackMain", "send GoCoop", "wait 0.1");
            // The lobby keeps the typed address after leaving and reopening it.
            Assert.Equal("127.0.0.1:5999", GameObject.Find("multiClientIPInput").GetComponent<tk2dUITextInput>().Text);

            try
            {
                // With a host launched, joining its typed address goes straight to the chat scene.
                s.RunScript("send LaunchHost", "type multiClientIPInput 127.0.0.1:5127", "send LaunchJoin");
                Assert.Equal("Example Chat", s.Scene);
            }
            finally { TNServerInstance.Stop(); }
        }

        // ---- Job 6: Steam name ----

        [Fact]
        public void IntroLogsTheSteamPersonaName()
        {
            Session s = AtIntro();
            // The persona name is printed on the line right after Intro's scene line.
            Assert.Contains("Scene: Intro" + Environment.NewLine + Steamworks.SteamFriends.GetPersonaName() + Environment.NewLine, s.Output);
        }
    }
}
