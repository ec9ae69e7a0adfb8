// Job 14 (a campaign level: DungeonBoardCAMPAIGN, GameManagerCAMPAIGN + UIManagerCAMPAIGN), driven through the player.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CampaignBoardTests : PlayTest
    {
        [Fact]
        public void CampaignMapStartsFromDialogAndIsPlayedWithMovesFightLootAndSavePoint()
        {
            Session s = Play.Start();
            s.Run("wait 2.2");
            StartOfficial("NORMAL");
            s.RunScript("load Dialog", "send GoStart", "wait 1.5");
            Assert.Equal("DungeonBoardCAMPAIGN", s.Scene);
            Assert.Equal("THE MINE ENTRANCE", Text("levelName"));
            Assert.StartsWith("PLAYER", LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY]);
            Assert.Equal(5, GameManagerCAMPAIGN.listMonsters.Count);
            Assert.Equal(60f, GlobalData.PLAYER_LIFE);
            Assert.Equal("LIFE : 60/60", Text("playerHP"));
            Assert.Equal(3, GlobalData.saveLeft);

            // A step lifts the darkness around the hero.
            int x = GlobalData.PlayerPosX + 1, y = GlobalData.PlayerPosY;
            Assert.True(LevelData.dataDarksLayer[x + 1, y + 1]);
            s.RunScript("key Right", "wait 0.5");
            Assert.Equal(x, GlobalData.PlayerPosX);
            Assert.False(LevelData.dataDarksLayer[x + 1, y + 1]);

            // A dice fight with the nearest mob in sight, round after round until it falls.
            MonsterR mob = Nearest();
            int rounds = 0;
            while (GameManagerCAMPAIGN.listMonsters.Contains(mob) && rounds++ < 10)
            {
                Click(s, mob.locX, mob.locY);
                Assert.True(GlobalData.MOB_LIFE < GlobalData.MOB_LIFEMAX);
                s.Run("wait 3");
            }
            Assert.DoesNotContain(mob, GameManagerCAMPAIGN.listMonsters);
            Assert.Equal(5, GlobalData.PLAYER_XP);
            Assert.True(GlobalData.PLAYER_GOLD > 0);
            Assert.Equal(1, GlobalData.statMobKilled[0] + GlobalData.statMobKilled[1] + GlobalData.statMobKilled[2] + GlobalData.statMobKilled[3]);

            // Loot: walking onto a potion puts it in the inventory.
            int ix = 2, iy = 3;
            LevelData.dataObjectsLayer[ix, iy] = "ITEM-25-4-0-0-0-0-0";
            LevelData.dataDarksLayer[ix, iy] = false;
            s.Run("wait 1");
            Click(s, ix, iy);
            s.Run("wait 1");
            Assert.Equal(ix, GlobalData.PlayerPosX);
            Assert.Equal(iy, GlobalData.PlayerPosY);
            Assert.Equal("25-4", GlobalData.lootsInInventoryTXT);

            // The campaign save point, then the load point puts the hero back.
            s.RunScript("send SavePoint", "wait 4");
            Assert.Equal(2, GlobalData.saveLeft);
            Assert.Equal(iy, ES2.Load<int>("savepointCAMPAIGN.txt?savelocation=playerprefs&tag=playerPosY"));
            s.RunScript("key Down", "wait 1");
            Assert.Equal(iy - 1, GlobalData.PlayerPosY);
            s.RunScript("key LoadPoint", "wait 2");
            Assert.Equal("DungeonBoardCAMPAIGN", s.Scene);
            Assert.Equal(iy, GlobalData.PlayerPosY);
            Assert.Equal("25-4", GlobalData.lootsInInventoryTXT);
            Assert.Equal(5, GlobalData.PLAYER_XP);
        }

        // The last mob leaves the exit; stepping on it wins the map, which goes on through Dialog
        // (saved first) to the next map with the same hero.
        [Fact]
        public void LastMobLeavesTheExitAndTheWonMapGoesOnThroughDialog()
        {
            Session s = Play.Start();
            s.Run("wait 2.2");
            StartOfficial("NORMAL");
            s.RunScript("load Dialog", "send GoStart", "wait 1.5", "key Right", "wait 0.5");
            MonsterR mob = Nearest();
            foreach (MonsterR m in GameManagerCAMPAIGN.listMonsters.ToArray())
                if (m != mob) { LevelData.dataObjectsLayer[m.locX, m.locY] = "0-0-0-1-0-0-0-0"; GameManagerCAMPAIGN.listMonsters.Remove(m); }
            for (int i = 0; i < 10 && GameManagerCAMPAIGN.listMonsters.Count > 0; i++) { Click(s, mob.locX, mob.locY); s.Run("wait 3"); }
            Assert.Equal("ITEM-27-0-0-0-0-0-0", LevelData.dataObjectsLayer[mob.locX, mob.locY]);

            Click(s, mob.locX, mob.locY);
            s.Run("wait 1");
            Assert.True(Active("victoryPanel"));
            Assert.True(GlobalData.questionAsk);
            s.RunScript("send GoNextMap", "wait 0.5");
            Assert.Equal("Dialog", s.Scene);
            Assert.Equal(1, ES2.Load<int>("savepointCAMPAIGN.txt?savelocation=playerprefs&tag=campaignPosi"));
            Assert.True(GlobalData.ExistSavePointCAMPAIGN);
            Assert.Equal("The gate is clear. What lies below?", Text("DialogText"));

            s.RunScript("send GoNext", "send GoNext", "send GoNext", "wait 1.5");
            Assert.Equal("DungeonBoardCAMPAIGN", s.Scene);
            Assert.Equal(2, GlobalData.campaignPosi);
            Assert.Equal("THE GUARDIAN HALL", Text("levelName"));
            Assert.Equal(5, GlobalData.PLAYER_XP);
            Assert.Equal(60f, GlobalData.PLAYER_LIFEMAX);
            Assert.Equal(5, GameManagerCAMPAIGN.listMonsters.Count);
        }

        // Trying from the campaign editor: a won map goes on through Dialog, the last one to the final
        // dialog, the ending and the victory, then back to the editor.
        [Fact]
        public void TryingFromTheEditorTheLastWonMapLeadsBackToTheEditor()
        {
            Session s = Play.Start();
            s.Run("wait 2.2");
            StartOfficial("EDITOR");
            s.RunScript("load Dialog", "send GoStart", "wait 1.5", "send GoNextMap", "wait 0.5");
            Assert.Equal("Dialog", s.Scene);
            s.RunScript("send GoNext", "send GoNext", "send GoNext", "wait 1.5");
            Assert.Equal("DungeonBoardCAMPAIGN", s.Scene);
            Assert.Equal(2, GlobalData.campaignPosi);
            s.RunScript("send GoNextMap", "wait 0.5");
            Assert.Equal("Dialog", s.Scene);
            Assert.Equal("You did it. The valley is safe again.", Text("DialogText"));
            s.RunScript("send GoNext", "send GoNext");
            Assert.Equal("The guardian is dead and the mines are quiet.", Text("BigText"));
            s.Run("send GoStart");
            Assert.Equal("Victory", AudioController.Played[AudioController.Played.Count - 1]);
            s.RunScript("send GoBackEditor", "wait 0.5");
            Assert.Equal("CampaignEditor", s.Scene);
        }

        // Traps strike as the hero steps on them, one key step each: the fire trap (9) hurts, the
        // spiked ball (10) poisons, the spike trap (8) weakens, the hidden trap (33) sets on fire.
        [Fact]
        public void TrapsHurtPoisonWeakenAndBurnTheHero()
        {
            Session s = Play.Start();
            s.Run("wait 2.2");
            StartOfficial("NORMAL");
            // The first map's hero stands at (1, 1): traps on (2..4, 1) and (4, 2), in the level's object layer.
            string[] level = GlobalData.campaignLevels[0].Split('$'), rows = level[17].Split(';');
            string[] row1 = rows[1].Split(','), row2 = rows[2].Split(',');
            row1[2] = "ITEM-9-0-0-0-0-0-0"; row1[3] = "ITEM-10-0-0-0-0-0-0"; row1[4] = "ITEM-8-0-0-0-0-0-0"; row2[4] = "ITEM-33-0-0-0-0-0-0";
            rows[1] = string.Join(",", row1); rows[2] = string.Join(",", row2); level[17] = string.Join(";", rows);
            GlobalData.campaignLevels[0] = string.Join("$", level);
            s.RunScript("load Dialog", "send GoStart", "wait 1.5");
            Assert.False(Find("item_4_2").activeSelf);
            s.RunScript("key Right", "wait 0.5");
            Assert.True(GlobalData.PLAYER_LIFE < 60f);
            s.RunScript("key Right", "wait 0.5");
            Assert.True(GlobalData.isPoisoned);
            s.RunScript("key Right", "wait 0.5");
            Assert.Equal(1, GlobalData.WEAKNESS_FORCE);
            Assert.True(GlobalData.PLAYER_ATTACK_TOTAL < GlobalData.PLAYER_ATTACK);
            // The hidden trap costs its fire damage once (the poison is cured and the cells around are lit
            // first, so the step costs and heals nothing else).
            GlobalData.isPoisoned = false;
            for (int i = 3; i <= 5; i++) for (int j = 1; j <= 3; j++) LevelData.dataDarksLayer[i, j] = false;
            float life = GlobalData.PLAYER_LIFE;
            s.RunScript("key Up", "wait 0.5");
            Assert.Equal(2, GlobalData.PlayerPosY);
            Assert.Equal(4, GlobalData.isOnFire);
            Assert.Equal(life - LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE - 1, 0], GlobalData.PLAYER_LIFE);
            foreach (string sound in new[] { "MagicTrap", "NaturalTrap", "DivineTrap", "FireOn" }) Assert.Contains(sound, AudioController.Played);
        }

        // An armed class power (the warrior's shield rush) aimed at a lit cell where no monster stands:
        // the hero walks there as to any other cell and the power stays armed.
        [Fact]
        public void AnArmedPowerAimedAtAnEmptyCellWalksThere()
        {
            Session s = Play.Start();
            s.Run("wait 2.2");
            StartOfficial("NORMAL");
            s.RunScript("load Dialog", "send GoStart", "wait 1.5", "key Right", "wait 0.5");
            GlobalData.AltPower[1] = 100;
            s.RunScript("send AltPower 2", "wait 0.2");
            Assert.True(GlobalData.PowerSpell);
            int x = GlobalData.PlayerPosX, y = GlobalData.PlayerPosY;
            Assert.False(LevelData.dataDarksLayer[x + 1, y]);
            Assert.False(LevelData.dataObjectsLayer[x + 1, y].StartsWith("MOB"));
            s.RunScript("key Right", "wait 0.5");
            Assert.Equal(x + 1, GlobalData.PlayerPosX);
            Assert.True(GlobalData.PowerSpell);
        }

        // The pickups are taken as the hero steps on them, one key step each: book (0), chicken (1), mana
        // charm (2), attack (3) and defence (4) boosts, 80 gold (5).
        [Fact]
        public void PickupsAreTakenAsTheHeroStepsOnThem()
        {
            Session s = Play.Start();
            s.Run("wait 2.2");
            StartOfficial("NORMAL");
            // The hero stands at (1, 1): pickups on (2..4, 1) and (4, 2..4), in the level's object layer.
            string[] level = GlobalData.campaignLevels[0].Split('$'), rows = level[17].Split(';');
            for (int i = 0; i < 6; i++)
            {
                int x = i < 3 ? i + 2 : 4, y = i < 3 ? 1 : i - 1;
                string[] row = rows[y].Split(',');
                row[x] = "ITEM-" + i + "-0-0-0-0-0-0";
                rows[y] = string.Join(",", row);
            }
            level[17] = string.Join(";", rows);
            GlobalData.campaignLevels[0] = string.Join("$", level);
            s.RunScript("load Dialog", "send GoStart", "wait 1.5");
            AudioController.Played.Clear();
            foreach (string key in new[] { "Right", "Right", "Right", "Up", "Up", "Up" }) s.RunScript("key " + key, "wait 0.5");
            Assert.Equal("4 4", GlobalData.PlayerPosX + " " + GlobalData.PlayerPosY);
            Assert.Equal(new[] { 1, 1, 1, 1, 1, 80 }, new[] { GlobalData.spellTaken, GlobalData.chikenTaken, GlobalData.manaTaken,
                GlobalData.PLAYER_ATTACK_BONUS, GlobalData.PLAYER_DEFENSE_BONUS, GlobalData.PLAYER_GOLD });
            Assert.Equal("+10%", Text("playerDEFBonus"));
            Assert.Equal(6, AudioController.Played.FindAll(p => p == "PickItem").Count);
        }

        // A carried weapon is worn from the inventory panel and its power fired, then a kill that
        // reaches the next level shows it on the level badge.
        [Fact]
        public void AWornWeaponFiresItsPowerAndALevelUpShowsOnTheBadge()
        {
            Session s = Play.Start();
            s.Run("wait 2.2");
            StartOfficial("NORMAL");
            s.RunScript("load Dialog", "send GoStart", "wait 1.5", "key Right", "wait 0.5");
            InventoryCAMPAIGN.Instance.loots.AddRange(new[] { "25-4", "24-1" });
            s.Run("send UseLoot 1");
            Assert.Equal(1, GlobalData.weaponEquiped);
            Assert.Equal("25-4", GlobalData.lootsInInventoryTXT);
            s.Run("send UseWeapon");
            Assert.True(GlobalData.POWER_Vaccine);
            Assert.Equal(0, GlobalData.weaponCharge);

            GlobalData.PLAYER_XPTOLEVEL = 5;
            MonsterR mob = Nearest();
            for (int i = 0; i < 10 && GameManagerCAMPAIGN.listMonsters.Contains(mob); i++) { Click(s, mob.locX, mob.locY); s.Run("wait 3"); }
            Assert.Equal(2, GlobalData.PLAYER_LEVEL);
            tk2dSprite badge = Find("PlayerLevel").GetComponent<tk2dSprite>();
            Assert.Equal(badge.GetSpriteIdByName("GreenNumber2"), badge.spriteId);
        }

        // The last save point spent shows none left, and the panel goes; with none left: refused. A save point survives a new run of the player (Continue), with the kills so far.
        [Fact]
        public void SavePointIsRefusedWhenNoneIsLeftAndIsLoadedBackInANewRun()
        {
            string data = Play.NewData();
            Session s = Play.Start(data);
            s.Run("wait 2.2");
            StartOfficial("NORMAL");
            s.RunScript("load Dialog", "send GoStart", "wait 1.5", "key Right", "wait 0.5");
            GlobalData.saveLeft = 1;
            s.Run("send SavePoint");
            Assert.Equal("SAVED (0 left)", Text("savePoint"));
            s.Run("wait 1.5");
            Assert.False(Active("savePoint"));
            ES2.Delete("savepointCAMPAIGN.txt?savelocation=playerprefs");
            s.RunScript("send SavePoint", "wait 1");
            Assert.False(ES2.Exists("savepointCAMPAIGN.txt?savelocation=playerprefs"));
            Assert.Equal("NotGood", AudioController.Played[AudioController.Played.Count - 1]);

            // Back to the menu saves the point and marks the campaign to continue.
            GlobalData.PLAYER_GOLD = 42;
            GlobalData.statMobKilled[0] = 2;   // two kills, as the fights count them
            int px = GlobalData.PlayerPosX, py = GlobalData.PlayerPosY;
            string board = LevelData.dataObjectsLayer[px, py];
            s.RunScript("send ToMain", "wait 0.5");
            Assert.Equal("Intro", s.Scene);

            Session again = Play.Start(data);
            again.RunScript("wait 2.2", "load DungeonBoardCAMPAIGN", "wait 1.5");   // the campaign menu's Continue
            Assert.True(GlobalData.loadbackCampaign);
            Assert.Equal(px, GlobalData.PlayerPosX);
            Assert.Equal(py, GlobalData.PlayerPosY);
            Assert.Equal(board, LevelData.dataObjectsLayer[px, py]);
            Assert.Equal(42, GlobalData.PLAYER_GOLD);
            Assert.Equal(0, GlobalData.saveLeft);
            Assert.Equal(1, GlobalData.campaignPosi);
            again.Run("send ToCredits");   // the earlier launch's kills count at the end
            Assert.Contains("Monsters killed: 2", Text("endDetailsTxt"));
        }

        // Breaking a wall by hand opens the cell and hurts: the zone's wall damage, 30 % of it for class 1.
        [Fact]
        public void BreakingAWallOpensTheCellAndCostsLifeByClass()
        {
            int[,] cases = { { 0, 2 }, { 1, 1 } };    // class, life lost (DamageTiles of zone 1 is 2)
            for (int i = 0; i < cases.GetLength(0); i++)
            {
                Session s = Play.Start();
                s.Run("wait 2.2");
                StartOfficial("NORMAL");
                GlobalData.PLAYER_CLASSNUM = cases[i, 0];
                s.RunScript("load Dialog", "send GoStart", "wait 1.5");
                int x = GlobalData.PlayerPosX, y = GlobalData.PlayerPosY + 1;
                LevelData.dataObjectsLayer[x, y] = "0-0-0-1-0-0-0-0";
                LevelData.dataTilesLayer[x, y] = true;
                Click(s, x, y);
                s.Run("wait 1");
                Assert.False(LevelData.dataTilesLayer[x, y]);
                Assert.Equal(y, GlobalData.PlayerPosY);
                Assert.Equal(cases[i, 1], GlobalData.statTotalReceive);   // life also gains the reveal heals
            }
        }

        // A hit below a tenth of its attacker's attack is raised to that, so the hero's strong attack does
        // not lower a mob's hit (7 - 5) to a tenth of its own.
        [Fact]
        public void AStrongHeroDoesNotLowerTheMobsHit()
        {
            Session s = Play.Start();
            s.Run("wait 2.2");
            StartOfficial("NORMAL");
            s.RunScript("load Dialog", "send GoStart", "wait 1.5", "key Right", "wait 0.5");
            MonsterR mob = Nearest();
            mob.mobLevel = 20;
            mob.mobLife = 5000;
            GlobalData.PLAYER_ATTACK = 300;
            float life = GlobalData.PLAYER_LIFE;
            Click(s, mob.locX, mob.locY);
            s.Run("wait 3");
            Assert.Equal(7, GlobalData.MOB_ATTACK_TOTAL);
            Assert.Equal(life - 2, GlobalData.PLAYER_LIFE);
        }

        // At no life left the hero dies (tomb, death panel); the load point restarts from the map's checkpoint.
        [Fact]
        public void DeadHeroGetsTheDeathPanelAndTheLoadPointBringsTheMapBack()
        {
            Session s = Play.Start();
            s.Run("wait 2.2");
            StartOfficial("NORMAL");
            s.RunScript("load Dialog", "send GoStart", "wait 1.5", "key Right", "wait 0.5");
            MonsterR mob = Nearest();
            GlobalData.PLAYER_LIFE = 1;
            mob.mobLife = 500;
            for (int i = 0; i < 10 && GlobalData.PLAYER_LIFE > 0; i++) { Click(s, mob.locX, mob.locY); s.Run("wait 3"); }
            Assert.True(GlobalData.PLAYER_LIFE <= 0);
            s.Run("wait 3");
            Assert.True(Active("deathPanel"));
            Assert.True(GlobalData.questionAsk);
            Assert.Null(GameObject.Find("player"));

            s.RunScript("send LoadPoint", "wait 1.5");
            Assert.Equal("DungeonBoardCAMPAIGN", s.Scene);
            Assert.Equal(60f, GlobalData.PLAYER_LIFE);
            Assert.False(GlobalData.questionAsk);
            Assert.NotNull(GameObject.Find("player"));
        }

        // An archer (range 2) hits a mob in line from afar: each round the mob comes one cell closer
        // and cannot hit back; next to the hero the blows are exchanged.
        [Fact]
        public void AnArcherHitsAMobInLineFromAfarWhileItComesCloser()
        {
            Session s = Play.Start();
            s.RunScript("wait 2.2", "load SelectLevelRPG4", "send Dialog 1", "wait 1", "send GoNext");
            GlobalData.PLAYER_CLASSNUM = 1;
            s.RunScript("send GoNext", "wait 1.5", "key Right", "wait 0.5", "key Right", "wait 0.5", "key Right", "wait 0.5", "key Up", "wait 0.5");
            MonsterR mob = Nearest();
            Assert.Equal(GlobalData.PlayerPosY, mob.locY);
            Assert.Equal(2, Distance(mob));
            float life = GlobalData.PLAYER_LIFE;
            int from = mob.locX;
            Click(s, mob.locX, mob.locY);
            s.Run("wait 3");
            Assert.Equal(from + 1, mob.locX);
            Assert.StartsWith("MOB-", LevelData.dataObjectsLayer[from + 1, mob.locY]);
            Assert.Equal(8, LevelData.dataObjectsLayer[from + 1, mob.locY].Split('-').Length);
            Assert.Equal("0-0-0-1-0-0-0-0", LevelData.dataObjectsLayer[from, mob.locY]);
            Assert.True(GlobalData.MOB_LIFE < GlobalData.MOB_LIFEMAX);
            Assert.Equal(life, GlobalData.PLAYER_LIFE);

            Click(s, mob.locX, mob.locY);
            s.Run("wait 3");
            Assert.Equal(from + 1, mob.locX);
            Assert.True(GlobalData.PLAYER_LIFE < life);
        }

        // The zoom keys step through the five zooms (and stop at the ends); a pan key moves the camera one cell.
        [Fact]
        public void ZoomKeysStepThroughTheFiveZoomsAndPanKeysMoveTheCamera()
        {
            Session s = Play.Start();
            s.Run("wait 2.2");
            StartOfficial("NORMAL");
            s.RunScript("load Dialog", "send GoStart", "wait 1.5");
            for (int i = 0; i < 4; i++) s.RunScript("key ZoomMinus", "wait 0.5");
            Assert.Equal(2, GlobalData.zoomState);
            Assert.Equal(0.5f, Find("TCAM").GetComponent<tk2dCamera>().ZoomFactor);
            for (int i = 0; i < 5; i++) s.RunScript("key ZoomPlus", "wait 0.5");
            Assert.Equal(-2, GlobalData.zoomState);
            Assert.Equal(2f, Find("TCAM").GetComponent<tk2dCamera>().ZoomFactor);
            float x = GlobalData.BasePosX;
            s.RunScript("key PanRight", "wait 0.5");
            Assert.Equal(x - 64, GlobalData.BasePosX);
            Assert.Equal(x - 64, Find("camSprite").transform.position.x);
        }

        // As the campaign menu starts the official campaign: its text and the editor's parse.
        static void StartOfficial(string mode)
        {
            LoadLevelo.LoadOfficialCampaignToTxtAsset("Campaign1");
            typeof(CampaignEditor).GetMethod("PrepareCampaign", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(RuntimeHelpers.GetUninitializedObject(typeof(CampaignEditor)), null);
            GlobalData.isOfficial = 1;
            GlobalData.GameMode = mode;
        }

        // The mouse over a cell (the board's camera sits at the origin: a cell is 64 pixels), then a click.
        static void Click(Session s, int x, int y)
        {
            s.RunScript("mouse " + x * 64 + " " + y * 64, "wait 0.1", "click " + x * 64 + " " + y * 64, "wait 0.3");
        }

        static MonsterR Nearest()
        {
            MonsterR best = null;
            foreach (MonsterR m in GameManagerCAMPAIGN.listMonsters)
                if (!LevelData.dataDarksLayer[m.locX, m.locY] && (best == null || Distance(m) < Distance(best))) best = m;
            Assert.NotNull(best);
            return best;
        }

        static int Distance(MonsterR m) { return Math.Abs(m.locX - GlobalData.PlayerPosX) + Math.Abs(m.locY - GlobalData.PlayerPosY); }

        static GameObject Find(string name)
        {
            foreach (GameObject g in Engine.Objects())
                if (g.name == name) return g;
            throw new Exception("no object " + name);
        }

        static bool Active(string name) { return Find(name).activeSelf; }

        // The text an object shows (a UI text or a text mesh).
        static string Text(string name)
        {
            foreach (Component c in Find(name).GetComponents<Component>())
            {
                if (c is UnityEngine.UI.Text) return ((UnityEngine.UI.Text)c).text;
                if (c is tk2dTextMesh) return ((tk2dTextMesh)c).text;
            }
            throw new Exception(name + " shows no text");
        }
    }
}
