// Job 1 (Boot) and the profile round trip that every job rests on.
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BootTests : PlayTest
    {
        [Fact]
        public void FirstLaunchMakesTheGuestProfileAndReachesIntro()
        {
            // The test expects a call with no data folder to be a first launch, so the boot writes
            // a Guest profile: Warrior, only the first class open, dice 0 to 2 owned and each
            // marked new.
            Session s = Play.Start();
            Assert.Equal("Splash", s.Scene);
            Assert.Equal("Guest", GlobalData.PLAYER_NAME);
            Assert.Equal("Warrior", GlobalData.PLAYER_CLASS);
            Assert.Equal(new[] { true, false, false, false, false }, GlobalData.ClassUnlocked);
            Assert.Equal(new[] { 0, 1, 2 }, new[] { GlobalData.ownedDice[0], GlobalData.ownedDice[1], GlobalData.ownedDice[2] });
            Assert.True(GlobalData.ownedNew[0] && GlobalData.ownedNew[1] && GlobalData.ownedNew[2]);
            Assert.True(GlobalData.firstTimeHelp[0]);
            Assert.False(GlobalData.PUZZLE_ENABLED);
            // The profile lives in two stores: the player name's key in player prefs (savespot)
            // and a file named after the player, read back by tag.
            Assert.True(ES2.Exists("savespot.txt?savelocation=playerprefs&tag=playername"));
            Assert.Equal("Warrior", ES2.Load<string>("Guest.txt?savelocation=file&tag=playerclass"));

            // The splash lasts over 2 seconds but under 2.2: after 2 it still shows, and 0.2 more
            // reaches Intro.
            s.Run("wait 2");
            Assert.Equal("Splash", s.Scene);
            s.Run("wait 0.2");
            Assert.Equal("Intro", s.Scene);
        }

        // Each unlock needs more than its level: at the level it stays closed, above it opens.
        [Fact]
        public void ProgressUnlocksModesClassesDiceAndAchievementsAndSavesThem()
        {
            string data = Play.NewData();
            Play.Start(data);
            // The first start only made the profile; this overwrites its reached level per mode
            // before the next start reads it back.
            ES2.Save(new[] { 16, 3, 1, 1, 1 }, "Guest.txt?savelocation=file&tag=levelreached");

            // None of 16, 3, 1, 1, 1 is above what the modes, classes or achievements 18 and 22
            // need, so all stay shut.
            Play.Start(data);
            Assert.False(GlobalData.PUZZLE_ENABLED || GlobalData.ROGUE_ENABLED || GlobalData.VOID_ENABLED);
            Assert.Equal(new[] { true, false, false, false, false }, GlobalData.ClassUnlocked);
            Assert.False(GlobalData.achievUnlock[18] || GlobalData.achievUnlock[22]);

            ES2.Save(new[] { 31, 126, 126, 1, 1 }, "Guest.txt?savelocation=file&tag=levelreached");
            Play.Start(data);
            Assert.True(GlobalData.PUZZLE_ENABLED && GlobalData.ROGUE_ENABLED && GlobalData.VOID_ENABLED);
            Assert.Equal(new[] { true, true, true, true, true }, GlobalData.ClassUnlocked);
            for (int i = 0; i < 71; i++)
            {
                DiceData die = GameRPGData.playerDice[i];
                // A die's slot holds its own index only when its reward mode's reached level is
                // strictly above its reward level.
                bool earned = die.rewardLevel < GlobalData.LevelReached[die.rewardMode];
                Assert.Equal(earned, GlobalData.ownedDice[i] == i);
            }
            Assert.True(GlobalData.achievUnlock[18] && GlobalData.achievUnlock[20] && GlobalData.achievUnlock[22] && GlobalData.achievUnlock[23]);
            // The unlocks are written to the profile file, not only set in memory.
            Assert.True(ES2.Load<bool>("Guest.txt?savelocation=file&tag=VOID_ENABLED"));
            Assert.True(ES2.LoadArray<bool>("Guest.txt?savelocation=file&tag=achievUnlock")[22]);
        }

        [Fact]
        public void SecondLaunchLoadsTheSavedProfileInsteadOfANewOne()
        {
            string data = Play.NewData();
            Play.Start(data);
            GlobalData.PLAYER_CLASS = "Mage";
            GlobalData.PLAYER_CLASSNUM = 3;
            GlobalData.ownedDice[10] = 10;
            // The edits above survive only because this writes them before the second start
            // reloads the profile.
            SaveLevel.SavePlayerPrefs();

            Play.Start(data);
            Assert.Equal("Mage", GlobalData.PLAYER_CLASS);
            Assert.Equal(3, GlobalData.PLAYER_CLASSNUM);
            Assert.Equal(10, GlobalData.ownedDice[10]);
        }
    }
}
