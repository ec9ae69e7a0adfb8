// Jobs 7 and 8: the dice and class screen (DiceManager) and the board game's map pages
// (IntroRPG1Manager on page 1, SelectLevelManagerRPG4 on page 4).
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DiceTests : PlayTest
    {
        /// <summary>
        /// ES2 path prefix for the Guest profile's save file; appending a tag name addresses one
        /// saved key, so Profile + "levelreached" is the progress array that Splash reads.
        /// </summary>
        const string Profile = "Guest.txt?savelocation=file&tag=";

        // Splash, Intro, then DiceSelect with what the menu's board-game button sets.
        static Session AtDice(int[] levelReached = null, int lastBoardLevel = 0)
        {
            // Both launches share one data folder, so the second Start reads what was saved during
            // the first.
            string data = Play.NewData();
            if (levelReached != null)
            {
                // The first launch creates the profile. The progress array is then written into
                // it, and the second launch unlocks classes from that progress.
                Play.Start(data);
                ES2.Save(levelReached, Profile + "levelreached");
            }
            Session s = Play.Start(data);
            // The 2.2 s wait covers the Splash scene. The assertion stops a slow Splash from being
            // mistaken for a DiceSelect failure later.
            s.Run("wait 2.2");
            Assert.Equal("Intro", s.Scene);
            // These three globals are set as the menu's board-game button sets them.
            // lastLevelLoad[1] is the board slot: 100 makes StartRPG land on map page 4, and the
            // default 0 lands on page 1.
            GlobalData.VOID = false;
            GlobalData.pageToReload = "Intro";
            GlobalData.lastLevelLoad[1] = lastBoardLevel;
            s.Run("load DiceSelect");
            Assert.Equal("DiceSelect", s.Scene);
            return s;
        }

        /// <summary>
        /// Reads the dice sets back from disk rather than from GlobalData, so an assertion on it
        /// proves the choice was saved. Only entry [set, 0] is compared.
        /// </summary>
        static int[,] SavedSets() { return ES2.Load2DArray<int>(Profile + "playerDiceSet"); }

        /// <summary>
        /// GameObject.Find returns null for a missing or inactive object, so this throws instead of
        /// returning a sprite id.
        /// </summary>
        static int Sprite(string objectName) { return GameObject.Find(objectName).GetComponent<tk2dSprite>().spriteId; }

        // ---- Job 7: dice and class ----

        [Fact]
        public void DiceSelectFillsBothPouchesAndStartsOnTheMapPageOfTheLastLevel()
        {
            Session s = AtDice(lastBoardLevel: 100);
            // -1 marks an empty pouch slot.
            Assert.Equal(-1, GlobalData.playerDiceSet[0, 0]);

            s.Run("send DiceChoose 2");   // the tile of die 1 (messageOption = die + 1)
            // Die 1 goes into the first pouch (row 0), and the next choice fills the second pouch
            // (row 1). Each is written to the profile at once.
            Assert.Equal(1, SavedSets()[0, 0]);
            s.Run("send DiceChoose 3");
            Assert.Equal(2, SavedSets()[1, 0]);

            s.Run("send ToggleMini2 9");  // effect face 3 of the previewed die
            // Effect id read from GameRPGData.effectDice: the row is the previewed die's
            // dieEffect, and column 2 is its third face. The preview shows that effect's prefab as
            // a clone under bigDetail2.
            int effect = GameRPGData.effectDice[GameRPGData.playerDice[2].dieEffect, 2];
            Assert.Equal(13, Sprite("bigFond2"));
            Assert.Equal("Effect" + effect + "(Clone)", GameObject.Find("bigDetail2").transform.GetChild(0).name);

            // Emptying the second pouch makes StartRPG refuse to leave, so the scene stays
            // DiceSelect.
            s.Run("send ClearSet 2");
            Assert.Equal(-1, GlobalData.playerDiceSet[1, 0]);
            s.Run("send StartRPG");
            Assert.Equal("DiceSelect", s.Scene);

            // Die 0 refills the empty pouch. Start then succeeds and goes to page 4 because of
            // lastBoardLevel 100. The saved sets become {1, 0}, and the class defaults to Warrior.
            s.Run("send DiceChoose 1");
            s.Run("send StartRPG");
            Assert.Equal("SelectLevelRPG4", s.Scene);
            Assert.Equal("RPG", GlobalData.GameState);
            Assert.Equal("NORMAL", GlobalData.GameMode);
            Assert.Equal(2, GlobalData.DUNGEON_MODE);
            Assert.Equal("Warrior", ES2.Load<string>(Profile + "playerclass"));
            Assert.Equal(new[] { 1, 0 }, new[] { SavedSets()[0, 0], SavedSets()[1, 0] });
        }

        [Fact]
        public void ADieDoesNotGreyWithTheMouseAwayFromIt()
        {
            Session s = AtDice();
            // The mouse rests at the screen origin, away from any tile, for 0.1 s. The first tile
            // must keep its white tint.
            s.RunScript("mouse 0 0", "wait 0.1");
            Assert.Equal(Color.white, GameObject.Find("DiceChoose0").GetComponent<tk2dSprite>().color);
        }

        [Fact]
        public void WithBothPouchesFullADieIsOnlyPreviewedUntilAddSetOrSwitchSet()
        {
            Session s = AtDice();
            // The third choice finds both pouches full, so it only goes into preview row 2. The
            // saved file still holds dice 0 and 1.
            s.RunScript("send DiceChoose 1", "send DiceChoose 2", "send DiceChoose 3");
            Assert.Equal(new[] { 0, 1, 2 }, new[] { GlobalData.playerDiceSet[0, 0], GlobalData.playerDiceSet[1, 0], GlobalData.playerDiceSet[2, 0] });
            Assert.Equal(new[] { 0, 1 }, new[] { SavedSets()[0, 0], SavedSets()[1, 0] });

            s.Run("send AddSet");   // set 2 does not hold the preview, so set 1 takes it
            // Trace: the preview die 2 replaces set 1's die 0. set2NumberTxt shows preview row 2,
            // which still reads "2".
            Assert.Equal(2, GlobalData.playerDiceSet[0, 0]);
            Assert.Equal("2", GameObject.Find("set2NumberTxt").GetComponent<tk2dTextMesh>().text);

            s.Run("send SwitchSet2");
            // SwitchSet2 copies set 2's die (1) into the preview row. SwitchSet1 then copies set
            // 1's die, now 2, back into it.
            Assert.Equal(1, GlobalData.playerDiceSet[2, 0]);
            Assert.Equal("1", GameObject.Find("set2NumberTxt").GetComponent<tk2dTextMesh>().text);
            s.Run("send SwitchSet1");
            Assert.Equal(2, GlobalData.playerDiceSet[2, 0]);
        }

        [Fact]
        public void OnlyUnlockedClassesAreOfferedAndEachKeepsItsOwnPouches()
        {
            Session s = AtDice(new[] { 1, 20, 1, 1, 1 });   // board level 20: the archer is unlocked
            // Find skips inactive objects, so a locked class's button gives null while the
            // unlocked archer's is active. The warrior toggle starts on.
            Assert.True(GameObject.Find("ArcherSelect").activeSelf);
            Assert.Null(GameObject.Find("PriestSelect"));    // locked: hidden
            Assert.True(GameObject.Find("WarriorSelect").GetComponent<tk2dUIToggleButton>().IsOn);

            // The warrior's pouches are empty; the archer's were filled at the first launch.
            s.Run("send SelectArcher");
            // The class toggles are exclusive, so selecting the archer turns the warrior off.
            Assert.True(GameObject.Find("ArcherSelect").GetComponent<tk2dUIToggleButton>().IsOn);
            Assert.False(GameObject.Find("WarriorSelect").GetComponent<tk2dUIToggleButton>().IsOn);
            s.Run("send StartRPG");
            // lastLevelLoad[1] is 0 here, so the start lands on page 1. The class number and name
            // are saved for the archer.
            Assert.Equal("SelectLevelRPG1", s.Scene);
            Assert.Equal(1, GlobalData.PLAYER_CLASSNUM);
            Assert.Equal("Archer", ES2.Load<string>(Profile + "playerclass"));

            // And back: the warrior's empty pouches hold the start.
            GlobalData.pageToReload = "Intro";
            // Reloading and switching to the warrior shows its own pouches, not the archer's.
            // Those pouches are empty, so StartRPG refuses.
            s.RunScript("load DiceSelect", "send SelectWarrior", "send StartRPG");
            Assert.Equal("DiceSelect", s.Scene);
        }

        [Fact]
        public void BackRestoresTheEntryClassFillsEmptySetsAndReturnsToThePageItCameFrom()
        {
            Session s = AtDice(new[] { 1, 20, 1, 1, 1 });
            // Chooses the archer and empties its first pouch before backing out.
            s.RunScript("send SelectArcher", "send ClearSet 1");
            Assert.Equal(1, GlobalData.PLAYER_CLASSNUM);

            // Cancel returns to pageToReload (Intro) and restores the class the screen was entered
            // with (0). The warrior's empty pouches come back holding die 0 in each.
            s.Run("key Cancel");
            Assert.Equal("Intro", s.Scene);
            Assert.Equal(0, GlobalData.PLAYER_CLASSNUM);
            Assert.Equal(new[] { 0, 0 }, new[] { GlobalData.playerDiceSet[0, 0], GlobalData.playerDiceSet[1, 0] });
        }

        // ---- Job 8: map pages ----

        [Fact]
        public void MapPageFourPlaysALevelGoesToDiceAndBackChangesPageAndOpensAStory()
        {
            Session s = AtDice(lastBoardLevel: 100);
            s.RunScript("send DiceChoose 1", "send DiceChoose 2", "send StartRPG");
            Assert.Equal("SelectLevelRPG4", s.Scene);

            s.Run("send GoLevel 1");
            // GoLevel 1 from page 4 loads the board scene with level 1's file and name. It
            // overwrites the board slot (100 becomes 1) and starts fresh rather than from a save
            // point.
            Assert.Equal("DungeonBoardRPG", s.Scene);
            Assert.Equal("Level 1", GlobalData.levelToLoad);
            Assert.Equal("THE GOBLIN DEN", GlobalData.DUNGEON_NAME);
            Assert.Equal(1, GlobalData.lastLevelLoad[1]);
            Assert.False(GlobalData.ReloadSavePointRPG);

            // GoDice records the map page as pageToReload, so Back returns there instead of to
            // Intro.
            s.RunScript("load SelectLevelRPG4", "send GoDice");
            Assert.Equal("DiceSelect", s.Scene);
            Assert.Equal("SelectLevelRPG4", GlobalData.pageToReload);
            s.Run("send Back");
            Assert.Equal("SelectLevelRPG4", s.Scene);

            // GoZone n switches to map page n's scene.
            s.Run("send GoZone 2");
            Assert.Equal("SelectLevelRPG2", s.Scene);

            // A story opens the dialog scene in CAMPAIGN state with its title. The board slot
            // keeps the level played before.
            s.RunScript("load SelectLevelRPG4", "send Dialog 1");
            Assert.Equal("DialogRPG", s.Scene);
            Assert.Equal("CAMPAIGN", GlobalData.GameState);
            Assert.Equal("THE WATCHTOWER", GlobalData.campaignTitle);
            Assert.Equal(1, GlobalData.lastLevelLoad[1]);
        }

        // Page 1's own GoLevel (Continue from a real save point: BoardGameTests).
        [Fact]
        public void PageOneRecordsItsLevelInTheBoardSlotAndCancelGoesBackToIntro()
        {
            Session s = AtDice();
            s.RunScript("send DiceChoose 1", "send DiceChoose 2", "send StartRPG");
            Assert.Equal("SelectLevelRPG1", s.Scene);

            // Page 1 also writes its level number into slot 1 and leaves slot 0 untouched.
            s.Run("send GoLevel 2");
            Assert.Equal("DungeonBoardRPG", s.Scene);
            Assert.Equal(2, GlobalData.lastLevelLoad[1]);   // the board slot, not the puzzle one
            Assert.Equal(0, GlobalData.lastLevelLoad[0]);
            Assert.Equal("THE SUNKEN VAULT", GlobalData.DUNGEON_NAME);

            // Cancel on a map page goes to Intro, not back to DiceSelect.
            s.RunScript("load SelectLevelRPG4", "key Cancel");
            Assert.Equal("Intro", s.Scene);
        }
    }
}
