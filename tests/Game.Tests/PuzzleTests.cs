// Job 10, the puzzle board (DungeonBoard: GameManager + UIManager), entered from the menu.
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Drives the puzzle board through scripted play sessions and checks the static state that the
    /// game leaves in GlobalData and LevelData, along with on-screen labels. Each test calls
    /// InLevel, which prepares a profile, enters the level from the menu and clears Level 1's help
    /// panels. The test then moves the hero with Keys, clicks or sent messages. Position checks go
    /// through At, which reads GlobalData rather than the sprite. Assertions come after waits,
    /// because moves, fights and scene loads only settle during those waits. The LevelData layers
    /// are indexed [x, y], and a cell's objects entry is compared as a whole string.
    /// </summary>
    public class PuzzleTests : PlayTest
    {
        /// <summary>
        /// GameObject.Find returns null for an inactive or absent object, so calling GetComponent
        /// on it throws NullReferenceException and the test fails there rather than in an
        /// assertion.
        /// </summary>
        static string Text(string name) { return GameObject.Find(name).GetComponent<tk2dTextMesh>().text; }

        // The puzzle's level from the menu, on a profile that has it unlocked (board level 4 reached);
        // Level 1's four help panels are closed.
        static Session InLevel(int level, string data = null)
        {
            // Without data each call gets a fresh profile; passing data in lets a later Play.Start
            // resume the same profile, as the leave-for-menu test does.
            data = data ?? Play.NewData();
            Play.Start(data);
            // The save is written between the two starts, so only the second session begins with
            // it on disk. Element 0 starts at 1 here, and the victory test later reads the same
            // file and tag back as 2.
            ES2.Save(new[] { 1, 4, 1, 1, 0 }, "Guest.txt?savelocation=file&tag=levelreached");
            Session s = Play.Start(data);
            // The 2.2 s lets the start-up scenes pass before the menu receives GoPuzzle.
            s.RunScript("wait 2.2");
            // Index 0 chooses which level GoPuzzle opens; the assertion below checks it arrived as
            // "Level " + level.
            GlobalData.lastLevelLoad[0] = level;
            s.RunScript("send GoPuzzle", "wait 1.2");
            Assert.Equal("DungeonBoard", s.Scene);
            Assert.Equal("Level " + level, GlobalData.levelToLoad);
            if (level == 1)
            {
                Assert.True(GlobalData.questionAsk);
                // One OffInfo is sent per panel; the trailing wait lets the last close settle
                // before the test starts moving.
                s.RunScript("send OffInfo", "send OffInfo", "send OffInfo", "send OffInfo", "wait 0.1");
            }
            return s;
        }

        static void Keys(Session s, params string[] keys)
        {
            // Each key gets 0.3 s even when the move is blocked, so a following assertion sees the
            // finished step or the unchanged position.
            foreach (string k in keys) s.RunScript("key " + k, "wait 0.3");
        }

        static void At(int x, int y)
        {
            Assert.Equal(x, GlobalData.PlayerPosX);
            Assert.Equal(y, GlobalData.PlayerPosY);
        }

        [Fact]
        public void PlayALevelFromTheMenuFightSaveAndLoadBack()
        {
            Session s = InLevel(1);
            At(1, 1);
            Assert.Equal("LIFE : 40/40", Text("playerHP"));
            // Before any move, (2,2) is already lit while (2,4), two rows above the first step, is
            // still dark.
            Assert.False(LevelData.dataDarksLayer[2, 2]);
            Assert.True(LevelData.dataDarksLayer[2, 4]);

            // Up, up, then right onto the gold (ITEM-5 at 2,3): the darkness opens around the hero.
            Keys(s, "Up", "Up", "Right");
            At(2, 3);
            Assert.Equal(80, GlobalData.PLAYER_GOLD);
            Assert.Equal("80", Text("playerGold"));
            Assert.False(LevelData.dataDarksLayer[2, 4]);
            // The hero's cell entry is rewritten to PLAYER-0-1-0 when he stands on the gold's
            // cell.
            Assert.Equal("PLAYER-0-1-0", LevelData.dataObjectsLayer[2, 3]);

            s.RunScript("key SavePoint", "wait 1.2");
            Assert.True(GlobalData.ExistSavePointPUZZLE);
            // Only the presence of a '$' in the saved layers string is checked, not its layout.
            Assert.Contains("$", ES2.Load<string>("savepointPUZZLE.txt?savelocation=playerprefs&tag=Layers"));

            // Round the wall to the mob at (7,2) (type 0, level 1: 12 life), then two blows kill it.
            Keys(s, "Right", "Up", "Right", "Right", "Right", "Down", "Down");
            At(6, 2);
            Keys(s, "Right");
            // The first blow takes the mob from 12 to 5 life; the hero's counter-hit takes him
            // from 40 to 39.
            Assert.Equal(5, GlobalData.MOB_LIFE);
            Assert.Equal(39, GlobalData.PLAYER_LIFE);
            Assert.Equal("5/12", Text("mobHP"));
            Keys(s, "Right");
            s.RunScript("wait 1.2");
            // The wait lets the death finish; the mob's cell then holds the empty entry "0-0-0-1"
            // and its sprite is gone.
            Assert.Equal("0-0-0-1", LevelData.dataObjectsLayer[7, 2]);
            Assert.Null(GameObject.Find("mob_7_2"));
            Assert.Equal(10, GlobalData.PLAYER_XP);
            // The kill adds 5 gold to the 80 picked up earlier, giving 85, and 10 XP from 0.
            Assert.Equal(85, GlobalData.PLAYER_GOLD);
            // Fighting never moved the hero off (6,2); only this step, with the mob gone, moves
            // him onto (7,2).
            Keys(s, "Right");
            At(7, 2);

            // The load point rebuilds the board as it was saved.
            s.RunScript("key LoadPoint", "wait 1.5");
            Assert.Equal("DungeonBoard", s.Scene);
            // Everything after the save point is undone: position (2,3), gold 80, XP 0, and the
            // mob back at full entry MOB-0-1-1.
            At(2, 3);
            Assert.Equal(80, GlobalData.PLAYER_GOLD);
            Assert.Equal(0, GlobalData.PLAYER_XP);
            Assert.Equal("MOB-0-1-1", LevelData.dataObjectsLayer[7, 2]);
            Assert.NotNull(GameObject.Find("mob_7_2"));
            Assert.False(LevelData.dataDarksLayer[2, 4]);
            // A reloaded Level 1 does not reopen its help panels.
            Assert.False(GlobalData.questionAsk);
        }

        [Fact]
        public void BorderWallsBlockAnInnerWallIsBrokenAtACost()
        {
            Session s = InLevel(2);
            // The walls pass draws the water (special tile 3) at (13,1)-(14,1) with the conductor's pieces.
            Assert.NotNull(GameObject.Find("wall3_13_1"));
            // From the start cell (1,1), Left and Down both hit border walls, so neither moves the
            // hero nor costs life.
            Keys(s, "Left", "Down");
            At(1, 1);
            Assert.Equal(40, GlobalData.PLAYER_LIFE);

            // (6,3) is a wall: stepping into it costs the zone's wall damage (2), then it opens.
            Keys(s, "Up", "Up", "Right", "Right", "Right", "Right");
            At(5, 3);
            // True in dataTilesLayer marks a wall cell.
            Assert.True(LevelData.dataTilesLayer[6, 3]);
            // A fixed life below the 40 maximum gives the expected 21 a known base.
            GlobalData.PLAYER_LIFE = 20;
            Keys(s, "Right");
            // The extra wait lets the wall break and the reveal finish before the checks.
            s.RunScript("wait 0.5");
            At(6, 3);
            Assert.False(LevelData.dataTilesLayer[6, 3]);
            // 20 - 2, then +1 for each of the three cells opened beyond it (7,2), (7,3), (7,4).
            Assert.False(LevelData.dataDarksLayer[7, 3]);
            Assert.Equal(21, GlobalData.PLAYER_LIFE);
        }

        [Fact]
        public void ADoorOpensOnlyWithItsKey()
        {
            Session s = InLevel(2);
            Keys(s, "Up", "Up", "Up", "Right", "Right", "Right", "Right");
            At(5, 4);
            // Without a key, stepping at the door (6,4) leaves the hero in place and the door
            // entry unchanged.
            Keys(s, "Right");
            At(5, 4);
            Assert.Equal("ITEM-11-0-0", LevelData.dataObjectsLayer[6, 4]);

            Keys(s, "Down", "Left", "Left");
            At(3, 3);
            // The key picked up at (3,3) raises doorsKey[0] to 1, and the HUD label follows.
            Assert.Equal(1, GlobalData.doorsKey[0]);
            Assert.Equal("x1", Text("keyText1"));

            Keys(s, "Right", "Right", "Up", "Right");
            // With the key the step goes through onto the door cell, and the key is spent back to
            // 0.
            At(6, 4);
            Assert.Equal(0, GlobalData.doorsKey[0]);
            Assert.Equal("x0", Text("keyText1"));
        }

        [Fact]
        public void AClickWalksTheTracedPathButNotIntoTheDark()
        {
            Session s = InLevel(2);
            // Cell (x, y) is at screen (64x, 64y).
            s.RunScript("click 128 128", "wait 0.6");
            At(2, 2);
            Assert.Equal("PLAYER-0-1-0", LevelData.dataObjectsLayer[2, 2]);
            Assert.Equal("0-0-0-1", LevelData.dataObjectsLayer[1, 1]);

            Assert.True(LevelData.dataDarksLayer[2, 5]);
            // 128,320 is cell (2,5), still dark, so the click moves nothing.
            s.RunScript("click 128 320", "wait 0.6");
            At(2, 2);
        }

        [Fact]
        public void RestartThenVictoryAndTheNextLevel()
        {
            Session s = InLevel(1);
            Keys(s, "Up", "Up", "Right");
            Assert.Equal(80, GlobalData.PLAYER_GOLD);

            // Restart rebuilds Level 1 from scratch: the hero is back at (1,1), gold returns to 0,
            // and the gold item is back at (2,3).
            s.RunScript("send ToRestart", "wait 1.2");
            Assert.Equal("DungeonBoard", s.Scene);
            At(1, 1);
            Assert.Equal(0, GlobalData.PLAYER_GOLD);
            Assert.Equal("ITEM-5-0-0", LevelData.dataObjectsLayer[2, 3]);

            // The victory (as after a boss) reaches the next level and saves it.
            s.RunScript("send ToNext", "wait 0.1");
            Assert.True(GameObject.Find("victoryPanel").activeSelf);
            // LevelReached[0] goes from 1 to 2 and is written to the same file and tag that
            // InLevel saved.
            Assert.Equal(2, GlobalData.LevelReached[0]);
            Assert.Equal(2, ES2.LoadArray<int>("Guest.txt?savelocation=file&tag=levelreached")[0]);

            // ToNextLevel loads Level 2, whose name and objects layer replace Level 1's.
            s.RunScript("send ToNextLevel", "wait 1.2");
            Assert.Equal("Level 2", GlobalData.levelToLoad);
            Assert.Equal("THE LOCKED HALL", GlobalData.DUNGEON_NAME);
            Assert.Equal("ITEM-12-0-0", LevelData.dataObjectsLayer[3, 3]);

        }

        [Fact]
        public void ThePotionKeyNeedsAPotionAndDeathShowsItsScreen()
        {
            Session s = InLevel(2);
            GlobalData.PLAYER_LIFE = 10;
            GlobalData.manaTaken = 1;
            Keys(s, "InstaPotion");
            // With buyItem4 false the potion key does nothing, whatever manaTaken holds.
            Assert.Equal(10, GlobalData.PLAYER_LIFE);

            GlobalData.buyItem4 = true;
            Keys(s, "InstaPotion");
            // With a bought potion, life goes from 10 to 30 and the purchase flag is consumed.
            Assert.Equal(30, GlobalData.PLAYER_LIFE);
            Assert.False(GlobalData.buyItem4);

            // Down to 1 life, the hero fights the mob at (2,5) and falls.
            Keys(s, "Up", "Up", "Up", "Right");
            At(2, 4);
            // Set after the approach so the approach cannot change it; one round against the mob
            // at (2,5) is then enough to kill the hero.
            GlobalData.PLAYER_LIFE = 1;
            Keys(s, "Up");
            s.RunScript("wait 2.5");
            Assert.True(GlobalData.PLAYER_LIFE <= 0);
            // The hero's object is removed, and the death panel is active after the 2.5 s wait.
            Assert.Null(GameObject.Find("player"));
            Assert.True(GameObject.Find("deathPanel").activeSelf);
        }

        [Fact]
        public void AChickenEatenAndACharmBrokenCountDownOnTheHud()
        {
            Session s = InLevel(2);
            GlobalData.PLAYER_GOLD = 100;
            // Four Rights from (1,1) reach the shop at (5,1), where the Buy messages apply.
            Keys(s, "Right", "Right", "Right", "Right");
            s.RunScript("send BuyChicken", "send BuyMana", "wait 0.1");
            Assert.Equal("x1", Text("chickenText"));
            Assert.Equal("x1", Text("manaCharmText"));
            Keys(s, "EatChicken", "BreakCharm");
            // Both counters must be back to 0, so the sum checks both at once.
            Assert.Equal(0, GlobalData.chikenTaken + GlobalData.manaTaken);
            Assert.Equal("x0", Text("chickenText"));
            Assert.Equal("x0", Text("manaCharmText"));
        }

        [Fact]
        public void TheShopSellsForGoldAndTheTempleBlessesForPiety()
        {
            Session s = InLevel(2);
            GlobalData.PLAYER_GOLD = 120;
            GlobalData.PLAYER_PIETY = 60;
            Keys(s, "Right", "Right", "Right", "Right");
            At(5, 1);
            // Stepping onto the shop opens its QUESTION panel and sets questionAsk.
            Assert.True(GlobalData.questionAsk);
            Assert.NotNull(GameObject.Find("QUESTION"));

            s.RunScript("send BuyPotion", "wait 0.1");
            // The potion costs 100, taking gold from 120 to 20; buying also closes the panel.
            Assert.Equal(20, GlobalData.PLAYER_GOLD);
            Assert.True(GlobalData.buyItem4);
            Assert.Null(GameObject.Find("QUESTION"));
            Assert.False(GlobalData.questionAsk);
            s.RunScript("send BuyChicken", "wait 0.1");
            // A second purchase with only 20 gold left changes neither gold nor the chicken count.
            Assert.Equal(20, GlobalData.PLAYER_GOLD);
            Assert.Equal(0, GlobalData.chikenTaken);

            // The temple next door (5,2): the first blessing of Ishtar, +10 % life, for 50 piety;
            // the second needs 100.
            Keys(s, "Up");
            At(5, 2);
            Assert.Equal("ITEM-7-0-0", LevelData.dataObjectsLayer[5, 1]);
            s.RunScript("send BuyIshtar1", "wait 0.1");
            // 60 piety less 50 is 10, and life max goes from 40 to 44.
            Assert.Equal(10, GlobalData.PLAYER_PIETY);
            Assert.Equal(44, GlobalData.PLAYER_LIFEMAX);
            Assert.Equal(1, GlobalData.BenedictionChosen);
            Assert.Equal("BLESSING 1", Text("benedictionText"));
            s.RunScript("send BuyIshtar2", "wait 0.1");
            // With 10 piety the second blessing is refused and the chosen blessing stays 1.
            Assert.Equal(1, GlobalData.BenedictionChosen);
        }

        [Fact]
        public void AnNpcTalksWithoutBeingSteppedOnThenGivesItsRewardAndLeaves()
        {
            Session s = InLevel(1);
            // Through the wall at (4,1), along the bottom row, up the right side to the NPC at (10,7).
            Keys(s, "Right", "Right", "Right", "Right", "Right", "Right", "Right", "Right", "Right", "Right", "Right");
            Keys(s, "Up", "Up", "Up", "Up", "Up", "Up", "Left");
            At(11, 7);
            // Stepping at the NPC on (10,7) leaves the hero on (11,7) and opens its panel instead.
            Keys(s, "Left");
            At(11, 7);
            Assert.True(GlobalData.questionAsk);
            Assert.Equal("Take some gold", GameObject.Find("TextReward1Npc1").GetComponent<UnityEngine.UI.Text>().text);

            // Choice 1 pays 20 gold, closes the panel, and clears the NPC's cell and its item_10_7
            // sprite.
            s.RunScript("send RewardsNPC1 1", "wait 1.2");
            Assert.False(GlobalData.questionAsk);
            Assert.Equal(20, GlobalData.PLAYER_GOLD);
            Assert.Equal("0-0-0-1", LevelData.dataObjectsLayer[10, 7]);
            Assert.Null(GameObject.Find("item_10_7"));
            Keys(s, "Left");
            // With the NPC gone, the same Left now moves the hero onto (10,7).
            At(10, 7);
        }

        [Fact]
        public void AnInfoSignOpensItsPanelAndNpc5CallsAMonsterOfTheLevelItAsks()
        {
            Session s = InLevel(1);
            Keys(s, "Up", "Up", "Up", "Right", "Right", "Right", "Right", "Up", "Up", "Up", "Up");
            At(5, 8);
            Assert.True(GlobalData.questionAsk);
            Assert.Equal("INFO 1", Text("INFO1"));
            // The HUD holder stays hidden while the info panel is open.
            Assert.False(GameManager.Instance.UIHOLD.activeSelf);
            s.RunScript("send ToCancel2 1", "wait 0.1");
            Assert.Null(GameObject.Find("INFO1"));
            Assert.True(GameManager.Instance.UIHOLD.activeSelf);
            // Closing the panel leaves the sign's entry on its cell rather than clearing it.
            Assert.Equal("ITEM-23-1-0", LevelData.dataObjectsLayer[5, 8]);

            // NPC5 at (2,8): its first choice asks a level-2 monster, which takes the NPC's cell.
            Keys(s, "Left", "Left", "Left");
            At(3, 8);
            Assert.Equal("Fight my pet", GameObject.Find("TextReward1Npc5").GetComponent<UnityEngine.UI.Text>().text);
            s.RunScript("send RewardsNPC5 1", "wait 1.2");
            Assert.False(GlobalData.questionAsk);
            Assert.Equal("MOB-0-2-1", LevelData.dataObjectsLayer[2, 8]);
            Assert.NotNull(GameObject.Find("mob_2_8"));
            // Choosing the fight is free: gold stays at 0.
            Assert.Equal(0, GlobalData.PLAYER_GOLD);
            // A step into the summoned mob is a fight round, so the hero stays on (3,8).
            Keys(s, "Left");
            At(3, 8);
            Assert.Equal(2, GlobalData.MOB_LEVEL);
            // mobHP is indexed [type, level - 1], so type 0 at level 2 reads [0, 1].
            Assert.Equal(LevelData.mobHP[0, 1], GlobalData.MOB_LIFEMAX);
        }

        [Fact]
        public void TeleportPadsPairUpAndAPoisonTrapHurtsStepByStep()
        {
            Session s = InLevel(2);
            Keys(s, "Right", "Right", "Up", "Right");
            s.RunScript("wait 1.2");
            // Stepping onto the pad at (4,2) sends the hero to its pair at (8,2) after the wait,
            // and the darkness around the arrival opens.
            At(8, 2);
            Assert.False(LevelData.dataDarksLayer[9, 2]);
            // The pad's own entry stays on (4,2) after the hero leaves it.
            Assert.Equal("ITEM-17-0-0", LevelData.dataObjectsLayer[4, 2]);

            s.RunScript("send ToRestart", "wait 1.2");
            Keys(s, "Up", "Up", "Up", "Up");
            At(1, 5);
            GlobalData.PLAYER_LIFE = 20;
            Keys(s, "Up");
            At(1, 6);
            Assert.True(GlobalData.isPoisoned);
            // The trap sets the full count of poison rounds.
            Assert.Equal(GlobalData.NbRoundPoison, GlobalData.POISON_ROUND);
            // The trap's 3, and +1 for each of the three cells opened beyond it.
            Assert.Equal(20 - LevelData.DamageTrapsPoison[0] + 3, GlobalData.PLAYER_LIFE);
            // Each later step costs the poison's power (1 in zone 1) and one round.
            Keys(s, "Down");
            Assert.Equal(GlobalData.NbRoundPoison - 1, GlobalData.POISON_ROUND);
            Assert.Equal(19, GlobalData.PLAYER_LIFE);
        }

        [Fact]
        public void ABookPickedUpArmsTheWallSpellForItsMana()
        {
            Session s = InLevel(2);
            Keys(s, "Book1");
            Assert.False(GlobalData.WallSpell);

            Keys(s, "Up", "Up", "Up", "Right", "Right", "Up", "Up", "Up", "Up", "Left", "Up", "Up");
            At(2, 10);
            Assert.Equal(1, GlobalData.spellTaken);
            Assert.Equal("BOOKS 1", Text("spellText"));

            Keys(s, "Book1");
            Assert.True(GlobalData.WallSpell);
            // Arming the spell leaves 15 mana.
            Assert.Equal(15, GlobalData.PLAYER_MANA);
            Assert.True(GameObject.Find("wallActivated").activeSelf);

            // The armed spell breaks the wall (6,10) at no cost, and the hero stays.
            Keys(s, "Right", "Right", "Right");
            At(5, 10);
            // Life is recorded just before the wall step so that the spell's zero cost can be
            // compared.
            float life = GlobalData.PLAYER_LIFE;
            Keys(s, "Right");
            At(5, 10);
            Assert.False(LevelData.dataTilesLayer[6, 10]);
            Assert.False(GlobalData.WallSpell);
            Assert.Equal(life, GlobalData.PLAYER_LIFE);
        }

        /// <summary>
        /// FindGameObjectsWithTag returns only active objects, so only the fire pieces still shown
        /// are counted.
        /// </summary>
        static int FirePieces() { return System.Array.FindAll(GameObject.FindGameObjectsWithTag("tile"), g => g.name.StartsWith("wall2_")).Length; }

        [Fact]
        public void AFireItemSetsTheFloorAroundAndTheHeroAlightAndTheBurnDiesOutStepByStep()
        {
            Session s = InLevel(2);
            Keys(s, "Up", "Up", "Up", "Right", "Right", "Right");
            At(4, 4);
            Keys(s, "Up");
            At(4, 5);
            // The nine cells around (4,5) burn, drawn with the 16 pieces that a reload draws.
            Assert.Equal("WALL-2-0-0", LevelData.dataObjectsLayer[4, 5]);
            Assert.Equal("WALL-2-0-0", LevelData.dataObjectsLayer[5, 5]);
            // (4,4) is one of the nine cells around (4,5); its special tile is set to 2 along with
            // the objects entry.
            Assert.Equal(2, LevelData.dataSpecialTilesLayer[4, 4]);
            Assert.Equal(16, FirePieces());
            Assert.True(GameObject.Find("AnimatedFlame").activeSelf);
            // Four stacks at ignition, one burnt on the step in.
            Assert.Equal(3, GlobalData.isOnFire);

            // A burning neighbour sets the hero alight again; off the fire, each step burns one
            // stack for the zone's 2.
            Keys(s, "Right");
            At(5, 5);
            // Stepping onto a burning cell resets the stacks to 4 instead of burning one.
            Assert.Equal(4, GlobalData.isOnFire);
            Keys(s, "Down", "Down", "Left");
            At(4, 3);
            // Traced: (5,4) still burns, so the stacks are 4; (5,3) is off the fire, 3; (4,3), 2.
            Assert.Equal(2, GlobalData.isOnFire);
            float life = GlobalData.PLAYER_LIFE;
            Keys(s, "Right");
            // Right to (5,3) is off the fire, so it burns one stack, down to 1, and costs
            // DamageFire[0, 1].
            Assert.Equal(life - LevelData.DamageFire[0, 1], GlobalData.PLAYER_LIFE);
            Keys(s, "Left");
            // The last stack burns out; the flame object is then inactive, so Find returns null
            // for it.
            Assert.Equal(0, GlobalData.isOnFire);
            Assert.Null(GameObject.Find("AnimatedFlame"));
        }

        [Fact]
        public void ASavePointOnAPadOrOnFireLoadsTheHeroBackThere()
        {
            // A teleport pad and a burning cell keep their entry under the hero, so neither holds PLAYER.
            Session s = InLevel(2);
            Keys(s, "Right", "Right", "Up", "Right");
            // The first wait lets the teleport finish, so the save records the hero on (8,2).
            s.RunScript("wait 1.2", "key SavePoint", "wait 1.2", "key LoadPoint", "wait 1.5");
            At(8, 2);
            // Although the cell holds the pad entry rather than PLAYER, the load still recreates
            // the hero's object there.
            Assert.NotNull(GameObject.Find("player"));
            Assert.Equal("ITEM-18-0-0", LevelData.dataObjectsLayer[8, 2]);

            s.RunScript("send ToRestart", "wait 1.2");
            Keys(s, "Up", "Up", "Up", "Right", "Right", "Right", "Up");
            s.RunScript("key SavePoint", "wait 1.2", "key LoadPoint", "wait 1.5");
            At(4, 5);
            Assert.Equal("WALL-2-0-0", LevelData.dataObjectsLayer[4, 5]);
            Keys(s, "Down");
            // The hero reloaded on fire can still move off it normally.
            At(4, 4);
        }

        [Fact]
        public void LeavingForTheMenuKeepsTheBoardForTheNextRun()
        {
            string data = Play.NewData();
            Session s = InLevel(1, data);
            Keys(s, "Up", "Up", "Right");
            // ToMainMenu returns to Intro; the progress is left in the saved data.
            s.RunScript("send ToMainMenu", "wait 0.5");
            Assert.Equal("Intro", s.Scene);

            // The next run of the player: the level page (scene content, not written) opens the board,
            // which resumes from the save point.
            s = Play.Start(data);
            s.RunScript("wait 2.2");
            // A new session on the same data flags the puzzle save point for reloading.
            Assert.True(GlobalData.ReloadSavePointPUZZLE);
            s.RunScript("load DungeonBoard", "wait 1.2");
            // The board resumes at the left position and gold, with Level 1's help panels closed,
            // and it accepts moves.
            At(2, 3);
            Assert.Equal(80, GlobalData.PLAYER_GOLD);
            Assert.Equal("80", Text("playerGold"));
            Assert.False(GlobalData.questionAsk);
            Assert.False(LevelData.dataDarksLayer[2, 4]);
            Keys(s, "Up");
            At(2, 4);
        }
    }
}
