// Job 9: a board game level (DungeonBoardRPG: GameManagerRPG + UIManagerRPG), entered from the map page.
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BoardGameTests : PlayTest
    {
        // Splash, Intro, DiceSelect (dice 0 and 1 in the pouches), the map page, then level 1.
        static Session OnBoard(string data = null)
        {
            Session s = Play.Start(data);
            s.Run("wait 2.2");
            GlobalData.VOID = false;
            GlobalData.pageToReload = "Intro";
            GlobalData.lastLevelLoad[1] = 0;
            s.RunScript("load DiceSelect", "send DiceChoose 1", "send DiceChoose 2", "send StartRPG", "wait 0.5", "send GoLevel 1", "wait 1.5");
            Assert.Equal("DungeonBoardRPG", s.Scene);
            return s;
        }

        // Screen point of a board cell: the camera keeps the hero's cell at the screen centre.
        static string At(int x, int y)
        {
            return (Screen.width / 2 + (x - GlobalData.PlayerPosX) * 64) + " " + (Screen.height / 2 + (y - GlobalData.PlayerPosY) * 64);
        }

        static void Click(Session s, int x, int y) { s.Run("click " + At(x, y)); }

        // The potion is carried, then drunk from the inventory; a poison potion is thrown at the monster;
        // the killed monster leaves the board and no other monster's life changes.
        [Fact]
        public void TheHeroWalksCarriesAndDrinksAPotionThrowsOneAndKillsAMonsterInADiceFight()
        {
            Session s = OnBoard();
            Assert.Equal("1 1", GlobalData.PlayerPosX + " " + GlobalData.PlayerPosY);
            Assert.Equal("PLAYER-0-1-0", LevelData.dataObjectsLayer[1, 1]);
            Assert.False(LevelData.dataDarksLayer[2, 2]);
            Assert.True(LevelData.dataDarksLayer[3, 3]);

            s.Run("key Up");
            s.Run("wait 0.5");
            Assert.Equal("1 2", GlobalData.PlayerPosX + " " + GlobalData.PlayerPosY);
            Assert.False(LevelData.dataDarksLayer[2, 3]);

            // The potion two cells away: the path walks there and the potion is carried.
            GlobalData.PLAYER_LIFE = 10;
            Click(s, 2, 3);
            s.Run("wait 1");
            Assert.Equal("2 3", GlobalData.PlayerPosX + " " + GlobalData.PlayerPosY);
            Assert.Equal("PLAYER-0-1-0", LevelData.dataObjectsLayer[2, 3]);
            Assert.Equal(new[] { "25-2" }, Inventory.Instance.loots);
            s.Run("send UseLoot 0");
            Assert.Equal(GlobalData.PLAYER_LIFEMAX, GlobalData.PLAYER_LIFE);
            Assert.True(GlobalData.KnownPotions[1]);
            Assert.Empty(Inventory.Instance.loots);

            // Through the gap at (3,5) to see the monster at (2,7), then fight it round by round.
            Click(s, 3, 4);
            s.Run("wait 1");
            s.RunScript("key Up", "wait 0.3", "key Up", "wait 0.3");
            Assert.Equal("3 6", GlobalData.PlayerPosX + " " + GlobalData.PlayerPosY);
            Assert.False(LevelData.dataDarksLayer[2, 7]);
            Click(s, 2, 7);
            s.Run("wait 0.5");
            Assert.True(GameManagerRPG.cantRun);
            s.Run("wait 2.5");
            Inventory.Instance.loots.Add("25-1");
            int life = GlobalData.MOB_LIFE;
            s.Run("send ThrowLoot 0");
            Assert.Equal(life - LevelData.DamageTraps[0], GlobalData.MOB_LIFE);
            GlobalData.PLAYER_ATTACK = 500;
            for (int round = 0; round < 30 && GameManagerRPG.cantRun; round++)
            {
                s.Run("click " + At(2, 7));
                s.Run("wait 2.5");
            }
            Assert.False(GameManagerRPG.cantRun);
            Assert.DoesNotContain("MOB", LevelData.dataObjectsLayer[2, 7]);
            Assert.True(GlobalData.PLAYER_XP > 0);
            s.Run("show");
            Assert.DoesNotContain("- mob_" + GlobalData.MOB_LOCX + "_" + GlobalData.MOB_LOCY + " [", s.Output);
            Assert.All(GameManagerRPG.listMonsters, m => Assert.Equal(-1, m.mobLife));
        }

        // A type 3 monster's hit counts only the hero's own defence, not his blessings (21 - 5, not 21 - 8).
        [Fact]
        public void ATypeThreeMonsterHitsThroughTheDefenceBonus()
        {
            Session s = OnBoard();
            s.RunScript("key Up", "wait 0.5");
            Click(s, 2, 3);
            s.Run("wait 1");
            Click(s, 3, 4);
            s.RunScript("wait 1", "key Up", "wait 0.3", "key Up", "wait 0.3");
            GameManagerRPG.Monster mob = GameManagerRPG.listMonsters.Find(m => m.locX == 2 && m.locY == 7);
            mob.mobType = 3;
            mob.mobLevel = 20;
            mob.mobLife = 5000;
            GlobalData.PLAYER_DEFENSE_BONUS = 5;
            Click(s, 2, 7);
            s.Run("wait 3");
            float life = GlobalData.PLAYER_LIFE;
            Click(s, 2, 7);
            s.Run("wait 3");
            Assert.Equal(8, GlobalData.PLAYER_DEFENSE_TOTAL);
            Assert.Equal(21, GlobalData.MOB_ATTACK_TOTAL);
            Assert.Equal(life - 16, GlobalData.PLAYER_LIFE);
        }

        [Fact]
        public void TheLoadPointKeyGoesBackToTheSavePointOrElseRestartsTheLevel()
        {
            string data = Play.NewData();
            Session s = OnBoard(data);
            s.Run("key Up");
            s.Run("wait 0.5");
            s.Run("key SavePoint");
            Assert.True(GlobalData.ExistSavePointRPG);
            Assert.True(ES2.Exists("savepointRPG.txt?savelocation=playerprefs&tag=Layers"));
            s.RunScript("key Right", "wait 0.5");
            Assert.Equal("2 2", GlobalData.PlayerPosX + " " + GlobalData.PlayerPosY);

            s.RunScript("key LoadPoint", "wait 1.5");
            Assert.Equal("DungeonBoardRPG", s.Scene);
            Assert.Equal("1 2", GlobalData.PlayerPosX + " " + GlobalData.PlayerPosY);
            Assert.Equal("0-0-0-1", LevelData.dataObjectsLayer[1, 1]);

            // No save point: the level starts again from its text.
            GlobalData.ExistSavePointRPG = false;
            s.RunScript("key LoadPoint", "wait 1.5");
            Assert.Equal("1 1", GlobalData.PlayerPosX + " " + GlobalData.PlayerPosY);
        }

        [Fact]
        public void WithThrownDiceTheFacesAreReadFromTheLandedDiceAndAHeroWithNoLifeLeftDies()
        {
            Session s = OnBoard();
            GlobalData.showdiceroll = true;
            s.RunScript("key Up", "wait 0.5");
            Click(s, 2, 3);
            s.Run("wait 1");
            Click(s, 3, 4);
            s.RunScript("wait 1", "key Up", "wait 0.3", "key Up", "wait 0.3");
            GlobalData.PLAYER_LIFE = 1;
            GlobalData.PLAYER_DEFENSE = 0;
            Click(s, 2, 7);
            Assert.True(GameObject.Find("dice[0]").activeSelf);
            s.Run("wait 2.5");
            Quaternion landed = GameObject.Find("dice[0]").transform.rotation;
            Assert.NotEqual(Quaternion.identity, landed);
            for (int round = 0; round < 30 && s.Scene == "DungeonBoardRPG"; round++)
            {
                s.Run("click " + At(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY));
                s.Run("wait 2.5");
            }
            Assert.True(GlobalData.PLAYER_LIFE <= 0);
            Assert.Equal("SelectLevelRPG1", s.Scene);
            Assert.False(GlobalData.ExistSavePointRPG);
        }

        // A class power that kills the fought monster takes it off the board and gives the kill's gold and XP.
        [Fact]
        public void AClassPowerThatKillsTheFoughtMonsterTakesItOffTheBoardAndGivesItsRewards()
        {
            Session s = OnBoard();
            s.RunScript("key Up", "wait 0.5");
            Click(s, 2, 3);
            s.Run("wait 1");
            Click(s, 3, 4);
            s.RunScript("wait 1", "key Up", "wait 0.3", "key Up", "wait 0.3");
            Click(s, 2, 7);
            s.Run("wait 3");
            GlobalData.PLAYER_CLASSNUM = 1;
            GlobalData.AltPower[2] = 100;
            GlobalData.MOB_LIFE = 1;
            s.RunScript("send AltPower 3", "wait 1.5", "show");
            Assert.DoesNotContain("- mob_" + GlobalData.MOB_LOCX + "_" + GlobalData.MOB_LOCY + " [", s.Output);
            Assert.Equal(5, GlobalData.PLAYER_GOLD);
            Assert.True(GlobalData.PLAYER_XP > 0);
        }

        static void Keys(Session s, string key, int times)
        {
            for (int i = 0; i < times; i++) s.RunScript("key " + key, "wait 0.3");
        }

        [Fact]
        public void KillingTheChiefWinsTheLevelOpensItOnTheProfileAndGoesBackToTheMap()
        {
            string data = Play.NewData();
            Session s = OnBoard(data);
            Keys(s, "Up", 3);
            Keys(s, "Right", 5);
            Keys(s, "Down", 1);
            Keys(s, "Right", 7);
            Keys(s, "Up", 7);
            Assert.Equal("13 10", GlobalData.PlayerPosX + " " + GlobalData.PlayerPosY);
            GlobalData.PLAYER_ATTACK = 500;
            s.RunScript("key Left", "wait 2.5");
            Assert.Equal(6, GlobalData.MOB_LEVEL);
            for (int round = 0; round < 10 && s.Scene == "DungeonBoardRPG" && GameManagerRPG.cantRun; round++)
                s.RunScript("click " + At(12, 10), "wait 2.5");
            Assert.Equal(2, GlobalData.LevelReached[1]);
            s.Run("wait 3");
            Assert.Equal("SelectLevelRPG1", s.Scene);

            Session again = Play.Start(data);
            again.Run("wait 2.2");
            Assert.Equal(2, GlobalData.LevelReached[1]);
        }

        [Fact]
        public void ASavePointIsContinuedFromTheMapPageInTheNextRun()
        {
            string data = Play.NewData();
            Session s = OnBoard(data);
            Inventory.Instance.loots.Add("24-3");
            GameManagerRPG.listMonsters.Find(m => m.locX == 8 && m.locY == 2).mobRarity = 3;
            s.RunScript("key Up", "wait 0.5", "key Right", "wait 0.5", "key SavePoint");

            Session again = Play.Start(data);
            again.Run("wait 2.2");
            Assert.True(GlobalData.ExistSavePointRPG);
            again.RunScript("load DiceSelect", "send DiceChoose 1", "send DiceChoose 2", "send StartRPG", "load SelectLevelRPG4", "send ContinueLevel", "wait 1.5");
            Assert.Equal("DungeonBoardRPG", again.Scene);
            Assert.Equal("2 2", GlobalData.PlayerPosX + " " + GlobalData.PlayerPosY);
            Assert.Equal("PLAYER-0-1-0", LevelData.dataObjectsLayer[2, 2]);
            Assert.False(LevelData.dataDarksLayer[3, 3]);
            Assert.True(LevelData.dataDarksLayer[5, 5]);
            Assert.Equal(new[] { "24-3" }, Inventory.Instance.loots);
            // The epic monster is epic again, and the dice-set panel names both sets.
            Assert.Equal(3, GameManagerRPG.listMonsters.Find(m => m.locX == 8 && m.locY == 2).mobRarity);
            Assert.Equal("# 0 # 1", GameManagerRPG.Instance.DiceSetNum1.text + " " + GameManagerRPG.Instance.DiceSetNum2.text);
        }

        // The NPC's panel opens and the hero stays beside it; its reward, a blade, is carried, worn
        // and its power cast; the shop identifies a carried scroll and the temple lifts a curse.
        [Fact]
        public void AnNpcPanelOpensItsBladeIsWornAndItsPowerCastAndTheShopAndTempleServeTheInventory()
        {
            Session s = OnBoard();
            Keys(s, "Up", 3);
            Keys(s, "Right", 5);
            Keys(s, "Up", 2);
            Assert.True(GameManagerRPG.Instance.Npc1.activeSelf && GameManagerRPG.Instance.Npc1TXT.activeSelf);
            Assert.Equal("6 5", GlobalData.PlayerPosX + " " + GlobalData.PlayerPosY);
            s.RunScript("send RewardsNPC1 1", "wait 1.2", "key Up", "wait 0.3", "send UseLoot 0");
            Assert.Equal("0 9 1", GlobalData.weaponEquiped + " " + GlobalData.weaponPower + " " + GlobalData.PLAYER_ATTACK_BONUS_EQUIP);
            Assert.Empty(Inventory.Instance.loots);
            s.Run("send UseWeapon");
            Assert.Equal(0, GlobalData.weaponCharge);
            Assert.True(GlobalData.POWER_Shot);

            Inventory.Instance.loots.Add("26-5");
            s.RunScript("send GoIdentify", "send UseLoot 0");
            Assert.True(GlobalData.KnownScrolls[4]);
            Assert.Equal(new[] { "26-5" }, Inventory.Instance.loots);
            GlobalData.Cursed[1] = true;
            s.RunScript("send BuyUncurse", "send Uncurse 1");
            Assert.False(GlobalData.Cursed[1]);
        }

        // An NPC that asks nothing for a reward (its cost left empty) gives it and leaves its panel.
        [Fact]
        public void AnNpcThatAsksNothingGivesItsReward()
        {
            Session s = OnBoard();
            GlobalData.npc3Content = new[] { "A gift for the road.#Take it##GOLD-20#Leave it#0#EMPTY-0#NPC1" };
            LevelData.dataObjectsLayer[6, 6] = "ITEM-30-1-0";
            Keys(s, "Up", 3);
            Keys(s, "Right", 5);
            Keys(s, "Up", 2);
            Assert.True(GameManagerRPG.Instance.Npc3.activeSelf);
            int gold = GlobalData.PLAYER_GOLD;
            s.Run("send RewardsNPC3 1");
            Assert.Equal(gold + 20, GlobalData.PLAYER_GOLD);
            Assert.False(GameManagerRPG.Instance.Npc3.activeSelf);
            Assert.False(GlobalData.questionAsk);
        }

        // The chest at (5,10) is opened: the hero enters its cell and takes its gold.
        [Fact]
        public void TheHeroOpensAChestAndTakesItsGold()
        {
            Session s = OnBoard();
            Keys(s, "Up", 3);
            Keys(s, "Right", 2);
            Keys(s, "Up", 5);
            Keys(s, "Right", 2);
            int gold = GlobalData.PLAYER_GOLD;
            Keys(s, "Up", 1);
            Assert.Equal("5 10", GlobalData.PlayerPosX + " " + GlobalData.PlayerPosY);
            Assert.Equal("PLAYER-0-1-0", LevelData.dataObjectsLayer[5, 10]);
            Assert.Equal(gold + 80, GlobalData.PLAYER_GOLD);
        }
        // The goblin at (8,2) sleeps until the hero stands beside it, then turns alert and hunting when
        // it sees the hero along its row, walks toward the hero, and attacks from beside it.
        [Fact]
        public void ASleepingMonsterWakesBesideTheHeroHuntsItAndAttacksOnItsOwn()
        {
            Session s = OnBoard();
            Keys(s, "Up", 3);
            Keys(s, "Right", 5);
            Keys(s, "Down", 2);
            Assert.Equal("6 2", GlobalData.PlayerPosX + " " + GlobalData.PlayerPosY);
            Keys(s, "Right", 1);
            Keys(s, "Left", 1);
            Keys(s, "Right", 1);
            Assert.False(GameManagerRPG.cantRun);
            Keys(s, "Left", 1);
            Assert.StartsWith("MOB-0-2", LevelData.dataObjectsLayer[7, 2]);
            Assert.Equal("0-0-0-1", LevelData.dataObjectsLayer[8, 2]);
            Keys(s, "Up", 1);
            Keys(s, "Right", 1);
            Assert.Equal("7 3", GlobalData.PlayerPosX + " " + GlobalData.PlayerPosY);
            Assert.True(GameManagerRPG.cantRun);
            Assert.Equal("7 2", GlobalData.MOB_LOCX + " " + GlobalData.MOB_LOCY);
        }

        // Fire tile (3,1) sets the hero on fire; each step burns until the water at (4,2); poison
        // costs its power a step for its rounds; teleport 17 at (4,3) leads to its pair 18 at (14,9).
        [Fact]
        public void StepsBurnAndPoisonTheHeroWaterPutsTheFireOutAndATeleportLeadsToItsPair()
        {
            Session s = OnBoard();
            LevelData.HealTiles[0] = 0;
            GlobalData.PLAYER_LIFEMAX = GlobalData.PLAYER_LIFE = 100;
            GlobalData.isPoisoned = true;
            GlobalData.POISON_POWER = 1;
            GlobalData.POISON_ROUND = 3;
            Keys(s, "Right", 2);
            Assert.Equal(4, GlobalData.isOnFire);
            Assert.Equal(100 - 2 - 4, GlobalData.PLAYER_LIFE);
            Keys(s, "Right", 1);
            Assert.Equal(3, GlobalData.isOnFire);
            Assert.Equal(94 - 2 - 1, GlobalData.PLAYER_LIFE);
            Assert.False(GlobalData.isPoisoned);
            Keys(s, "Up", 1);
            Assert.Equal(0, GlobalData.isOnFire);
            Assert.Equal(91, GlobalData.PLAYER_LIFE);

            Keys(s, "Up", 1);
            Assert.Equal("14 9", GlobalData.PlayerPosX + " " + GlobalData.PlayerPosY);
            Assert.Equal("ITEM-17-0-0", LevelData.dataObjectsLayer[4, 3]);
            Assert.Equal("ITEM-18-0-0", LevelData.dataObjectsLayer[14, 9]);
            Assert.False(LevelData.dataDarksLayer[13, 8]);
        }
        // Power 1 puts the clicked monster to sleep; power 4 pushes a monster in sight up to three
        // cells away from the hero.
        [Fact]
        public void ArmedPowersPutTheClickedMonsterToSleepAndPushItAway()
        {
            Session s = OnBoard();
            Keys(s, "Up", 3);
            Keys(s, "Right", 5);
            Keys(s, "Down", 2);
            Keys(s, "Right", 1);
            Keys(s, "Left", 1);
            GameManagerRPG.Monster goblin = GameManagerRPG.listMonsters.Find(m => m.locX == 8 && m.locY == 2);
            Assert.Equal(2, goblin.mobState);

            GlobalData.activePower = 1;
            s.Run("send LaunchSpell");
            Click(s, 8, 2);
            s.Run("wait 0.3");
            Assert.Equal(0, goblin.mobState);
            Assert.False(GlobalData.PowerSpell);

            GlobalData.activePower = 4;
            s.Run("send LaunchSpell");
            Click(s, 8, 2);
            s.Run("wait 0.3");
            Assert.Equal("11 2", goblin.locX + " " + goblin.locY);
            Assert.Equal("MOB-0-2-1", LevelData.dataObjectsLayer[11, 2]);
            Assert.Equal("0-0-0-1", LevelData.dataObjectsLayer[8, 2]);
        }
    }
}