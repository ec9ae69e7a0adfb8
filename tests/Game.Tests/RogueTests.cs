// Job 11: a rogue run (DungeonBoardROGUE: GameManagerROGUE + UIManagerROGUE), entered from the menu.
using System.Collections.Generic;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RogueTests : PlayTest
    {
        // Splash, Intro, then a new run from the menu with the hero named.
        static Session NewRun(string data = null)
        {
            Session s = Play.Start(data);
            s.Run("wait 3");
            GlobalData.ROGUE_ENABLED = true;
            s.RunScript("send GoRogue", "wait 2", "type MyNameInput Conan", "send ValidateName", "wait 1");
            Assert.Equal("DungeonBoardROGUE", s.Scene);
            return s;
        }

        static string Pos() { return GlobalData.PlayerPosX + " " + GlobalData.PlayerPosY; }

        static string Cell(int x, int y) { return LevelData.dataObjectsLayer[x, y]; }

        // One key step at a time along the shortest way between walls (each step opens the cells around the hero);
        // a step onto a mob is a round of fight (a mob on the target is fought until it falls, not walked onto).
        static void WalkTo(Session s, int tx, int ty)
        {
            for (int guard = 0; guard < 100 && s.Scene == "DungeonBoardROGUE" && GlobalData.PLAYER_LIFE > 0; guard++)
            {
                int px = GlobalData.PlayerPosX, py = GlobalData.PlayerPosY;
                if (px == tx && py == ty) return;
                int w = GlobalData.COLUMNS, h = GlobalData.ROWS;
                int[,] next = new int[w, h];
                for (int i = 0; i < w; i++) for (int j = 0; j < h; j++) next[i, j] = -1;
                Queue<int> open = new Queue<int>();
                open.Enqueue(tx * h + ty);
                next[tx, ty] = tx * h + ty;
                int[] dx = { 1, 0, -1, 0 }, dy = { 0, 1, 0, -1 };
                while (open.Count > 0 && next[px, py] == -1)
                {
                    int c = open.Dequeue();
                    for (int d = 0; d < 4; d++)
                    {
                        int nx = c / h + dx[d], ny = c % h + dy[d];
                        if (nx < 0 || ny < 0 || nx >= w || ny >= h || next[nx, ny] != -1 || LevelData.dataTilesLayer[nx, ny]) continue;
                        next[nx, ny] = c;
                        open.Enqueue(nx * h + ny);
                    }
                }
                Assert.NotEqual(-1, next[px, py]);
                int ax = next[px, py] / h, ay = next[px, py] % h;
                bool mob = Cell(ax, ay).StartsWith("MOB");
                s.Run("key " + (ax > px ? "Right" : ax < px ? "Left" : ay > py ? "Up" : "Down"));
                s.Run(mob ? "wait 4" : "wait 0.4");
                if (mob && ax == tx && ay == ty && !Cell(tx, ty).StartsWith("MOB")) return;
            }
        }

        static MonsterR Nearest(bool boss)
        {
            return GameManagerROGUE.listMonsters.Where(m => m.isBoss == boss && m.mobType < 6)
                .OrderBy(m => Mathf.Abs(m.locX - GlobalData.PlayerPosX) + Mathf.Abs(m.locY - GlobalData.PlayerPosY)).First();
        }

        static void Strong()
        {
            GlobalData.PLAYER_ATTACK = 500;
            GlobalData.PLAYER_LIFEMAX = 5000;
            GlobalData.PLAYER_LIFE = 5000;
        }

        // The nearest mob made a strong one that a round does not kill, the hero next to it with the given
        // attack; one step into it is one round. The life the hero lost.
        static float OneRound(Session s, int attack)
        {
            Strong();
            GlobalData.PLAYER_ATTACK = attack;
            MonsterR mob = Nearest(false);
            mob.mobLevel = 20;
            mob.mobLife = 5000;
            int x = mob.locX - 1, y = mob.locY;
            if (LevelData.dataTilesLayer[x, y] || Cell(x, y).StartsWith("MOB")) { x = mob.locX; y = mob.locY - 1; }
            WalkTo(s, x, y);
            float life = GlobalData.PLAYER_LIFE;
            s.RunScript("key " + (mob.locX > x ? "Right" : "Up"), "wait 3");
            return life - GlobalData.PLAYER_LIFE;
        }

        [Fact]
        public void ANewRunIsNamedFightsWithDiceTakesLootAndGoesOnInTheNextSession()
        {
            string data = Play.NewData();
            Session s = NewRun(data);
            // The run's floors are drawn, the first one is on the board, the hero is named.
            Assert.Equal(10, GlobalData.levelsRogue.Count);
            Assert.Equal("Level " + GlobalData.levelsRogue[0], GlobalData.rogueLevelToLoad);
            Assert.Equal("Conan", GlobalData.RogueName);
            s.Run("show");
            Assert.Contains("tk2dTextMesh.text: \"Conan\"", s.Output);
            Assert.StartsWith("PLAYER-", Cell(GlobalData.PlayerPosX, GlobalData.PlayerPosY));
            Assert.Contains(GameManagerROGUE.listMonsters, m => m.isBoss);

            // A step opens the dark cells around the hero.
            int x = GlobalData.PlayerPosX, y = GlobalData.PlayerPosY;
            int sx = LevelData.dataTilesLayer[x + 1, y] ? x : x + 1, sy = sx == x ? y + 1 : y;
            WalkTo(s, sx, sy);
            Assert.Equal(sx + " " + sy, Pos());
            Assert.Equal("0-0-0-1-0-0-0-0", Cell(x, y));
            for (int i = sx - 1; i <= sx + 1; i++)
                for (int j = sy - 1; j <= sy + 1; j++) Assert.False(LevelData.dataDarksLayer[i, j]);

            // A dice fight with the nearest mob: it dies, the hero earns gold and experience.
            Strong();
            MonsterR mob = Nearest(false);
            int mobs = GameManagerROGUE.listMonsters.Count;
            WalkTo(s, mob.locX, mob.locY);
            s.Run("wait 3");
            Assert.Equal(mobs - 1, GameManagerROGUE.listMonsters.Count);
            Assert.True(GlobalData.PLAYER_XP > 0);
            Assert.True(GlobalData.PLAYER_GOLD > 0);
            Assert.Equal(1, GlobalData.statMobKilled.Sum());

            // A potion lying on the floor goes to the inventory.
            int px = -1, py = -1;
            for (int i = 0; i < GlobalData.COLUMNS && px < 0; i++)
                for (int j = 0; j < GlobalData.ROWS && px < 0; j++)
                    if (Cell(i, j).StartsWith("ITEM-25-")) { px = i; py = j; }
            string potion = Cell(px, py).Split('-')[2];
            WalkTo(s, px, py);
            Assert.Equal("25-" + potion, GlobalData.lootsInInventoryTXT);

            // Back to the menu: the run is kept, and the next session goes on from there.
            string at = Pos();
            s.RunScript("send ToMain", "wait 1");
            Assert.Equal("Intro", s.Scene);
            Assert.True(GlobalData.ExistSavePointROGUE);

            Session again = Play.Start(data);
            again.RunScript("wait 3", "send ContinueRogue", "wait 2");
            Assert.Equal("DungeonBoardROGUE", again.Scene);
            Assert.Equal(at, Pos());
            Assert.Equal("Conan", GlobalData.RogueName);
            Assert.Equal("25-" + potion, GlobalData.lootsInInventoryTXT);
            Assert.Equal(mobs - 1, GameManagerROGUE.listMonsters.Count);
        }

        [Fact]
        public void TheBossLeavesTheExitToTheNextFloorWhichKeepsTheHero()
        {
            Session s = NewRun();
            Strong();
            MonsterR boss = GameManagerROGUE.listMonsters.First(m => m.isBoss);
            int bx = boss.locX, by = boss.locY;
            WalkTo(s, bx, by);
            s.Run("wait 3");
            Assert.Equal("ITEM-27-0-0-0-0-0-0", Cell(bx, by));
            int level = GlobalData.PLAYER_LEVEL, xp = GlobalData.PLAYER_XP;
            float lifeMax = GlobalData.PLAYER_LIFEMAX;

            WalkTo(s, bx, by);
            s.Run("wait 2");
            Assert.Equal("DungeonBoardROGUE", s.Scene);
            Assert.Equal(1, GlobalData.actualRogueLevel);
            Assert.Equal("Level " + GlobalData.levelsRogue[1], GlobalData.rogueLevelToLoad);
            Assert.Equal(level, GlobalData.PLAYER_LEVEL);
            Assert.True(GlobalData.PLAYER_XP >= xp);   // a hunter met on the way may have fallen too
            Assert.Equal(lifeMax, GlobalData.PLAYER_LIFEMAX);
            Assert.StartsWith("PLAYER-", Cell(GlobalData.PlayerPosX, GlobalData.PlayerPosY));
            Assert.NotEmpty(GameManagerROGUE.listMonsters);
        }

        [Fact]
        public void DeathEndsTheRunWithItsScoreAndNoSavePoint()
        {
            Session s = NewRun();
            GlobalData.ExistSavePointROGUE = true;
            MonsterR mob = Nearest(false);
            int mx = mob.locX, my = mob.locY;
            // Next to the mob, then a hero with 1 life and nothing to hit or parry with steps on it.
            WalkTo(s, mx - (mx > GlobalData.PlayerPosX ? 1 : 0), my - (mx > GlobalData.PlayerPosX ? 0 : 1));
            GlobalData.PLAYER_LIFE = 1;
            GlobalData.PLAYER_ATTACK = 0;
            GlobalData.PLAYER_DEFENSE = 0;
            WalkTo(s, mx, my);
            s.Run("wait 8");
            Assert.Equal("HallOfFame", s.Scene);
            Assert.True(GlobalData.PLAYER_LIFE <= 0);
            Assert.Equal(100 + 10 * GlobalData.PLAYER_LEVEL + GlobalData.statMobKilled.Sum(), GlobalData.RogueMark);
            Assert.False(GlobalData.ExistSavePointROGUE);
        }

        // A class power armed from its icon resolves on the next clicked mob instead of starting a fight:
        // the warrior's shield rush (power 2) is spent and pushes the mob back.
        [Fact]
        public void AnArmedClassPowerResolvesOnTheClickedMob()
        {
            Session s = NewRun();
            MonsterR mob = Nearest(false);
            int mx = mob.locX, my = mob.locY;
            WalkTo(s, mx - (mx > GlobalData.PlayerPosX ? 1 : 0), my - (mx > GlobalData.PlayerPosX ? 0 : 1));
            Assert.Equal(100, GlobalData.AltPower[1]);
            s.RunScript("send AltPower 2", "wait 0.2");
            Assert.True(GlobalData.PowerSpell);
            Click(s, mx, my);
            Assert.False(GlobalData.PowerSpell);
            Assert.Equal(0, GlobalData.AltPower[1]);
            Assert.Equal(1, GlobalData.achievNumi[8]);
            Assert.NotEqual(mx + " " + my, mob.locX + " " + mob.locY);
            Assert.StartsWith("MOB-", Cell(mob.locX, mob.locY));
            Assert.False(Cell(mx, my).StartsWith("MOB-"));
        }

        // Input that aims at nothing: an empty bag slot pressed does nothing, and an armed power clicked on a
        // lit cell where no monster stands walks the hero there as to any other cell, the power still armed.
        [Fact]
        public void AnEmptyLootSlotDoesNothingAndAPowerOnAnEmptyCellWalksThere()
        {
            Session s = NewRun();
            s.RunScript("send UseLoot 0", "wait 0.2");
            Assert.Equal("", GlobalData.lootsInInventoryTXT);
            int x = GlobalData.PlayerPosX, y = GlobalData.PlayerPosY, ox = -1, oy = -1;
            for (int i = x - 2; i <= x + 2 && ox < 0; i++)
                for (int j = y - 2; j <= y + 2 && ox < 0; j++)
                    if (i > 0 && j > 0 && i < GlobalData.COLUMNS - 1 && j < GlobalData.ROWS - 1 && !LevelData.dataDarksLayer[i, j]
                        && !LevelData.dataTilesLayer[i, j] && Cell(i, j) == "0-0-0-1-0-0-0-0" && Mathf.Abs(i - x) + Mathf.Abs(j - y) >= 2) { ox = i; oy = j; }
            Assert.True(ox >= 0);
            s.RunScript("send AltPower 2", "wait 0.2");
            Assert.True(GlobalData.PowerSpell);
            Click(s, ox, oy);
            Assert.Equal(ox + " " + oy, Pos());
            Assert.True(GlobalData.PowerSpell);
        }

                // The chest of the dice-set panel keeps the run and opens the dice screen, whose Back returns to it;
        // an NPC stepped at opens its panel (the hero stays) until it is closed.
        [Fact]
        public void TheDiceChestReturnsToTheSameRunAndAnNpcTalksInsteadOfBeingWalkedOn()
        {
            Session s = NewRun();
            s.Run("key Up");
            s.Run("wait 0.5");
            string at = Pos();
            s.RunScript("send ChooseDice", "wait 0.2", "send ChooseDiceChest", "wait 0.5");
            Assert.Equal("DiceSelect", s.Scene);
            Assert.Equal("DungeonBoardRogue", GlobalData.pageToReload);
            s.RunScript("send Back", "wait 1.5");
            Assert.Equal("DungeonBoardROGUE", s.Scene);
            Assert.Equal(at, Pos());
            Assert.Equal("Conan", GlobalData.RogueName);

            int x = GlobalData.PlayerPosX, y = GlobalData.PlayerPosY;
            int nx = LevelData.dataTilesLayer[x + 1, y] ? x : x + 1, ny = nx == x ? y + 1 : y;
            LevelData.dataObjectsLayer[nx, ny] = "ITEM-28-1-0-0-0-0-0";
            LevelData.dataDarksLayer[nx, ny] = false;
            s.RunScript("key " + (nx > x ? "Right" : "Up"), "wait 0.5", "show");
            Assert.Equal(at, Pos());
            Assert.True(GlobalData.questionAsk);
            Assert.Contains("tk2dTextMesh.text: \"" + GlobalData.npc1Content[0].Split('#')[0] + "\"", s.Output);
            s.RunScript("send CancelNPC 1", "wait 0.2");
            Assert.False(GlobalData.questionAsk);
            Assert.Equal("ITEM-28-1-0-0-0-0-0", Cell(nx, ny));
        }

        // The screen point of a cell (the board camera shows cell x,y at x*64, y*64), hovered then clicked.
        static void Click(Session s, int x, int y)
        {
            s.RunScript("mouse " + x * 64 + " " + y * 64, "wait 0.1", "click " + x * 64 + " " + y * 64, "wait 1");
        }

        // Breaking a wall by hand costs class 1 (without the wall bonus) 30 % of the zone's wall damage:
        // 2 of 4 on the second zone. The cells around it are open, so no reveal heals.
        [Fact]
        public void ClassOneBreaksAWallForThirtyPercentOfItsDamage()
        {
            Session s = NewRun();
            GlobalData.PLAYER_CLASSNUM = 1;
            GlobalData.BonusWalls = false;
            GlobalData.DUNGEON_MINIZONE = 2;
            int x = GlobalData.PlayerPosX, y = GlobalData.PlayerPosY + 1;
            LevelData.dataObjectsLayer[x, y] = "0-0-0-1-0-0-0-0";
            LevelData.dataTilesLayer[x, y] = true;
            for (int i = x - 1; i <= x + 1; i++) for (int j = y - 1; j <= y + 1; j++) LevelData.dataDarksLayer[i, j] = false;
            float life = GlobalData.PLAYER_LIFE;
            Click(s, x, y);
            Assert.False(LevelData.dataTilesLayer[x, y]);
            Assert.Equal(life - 2, GlobalData.PLAYER_LIFE);
        }

        // A hit below a tenth of its attacker's attack is raised to that. The hero's strong attack does not
        // lower the mob's hit (18 - 5, +20 % by its die, is 16); poison resistance (defence 15 + 3 against
        // 18) does not take it below 2; a type 3 mob counts only the hero's own defence (18 - 12, +20 %).
        [Fact]
        public void AHitIsRaisedToATenthOfItsAttackersAttack()
        {
            Session s = NewRun();
            Assert.Equal(16, OneRound(s, 300));
            Assert.False(Engine.Objects().First(g => g.name == "reUpMobTxt").activeSelf);

            s = NewRun();
            Nearest(false).mobType = 4;
            GlobalData.ResistPoison = true;
            GlobalData.PLAYER_DEFENSE = 12;
            float lost = OneRound(s, 10);
            Assert.Equal(Mathf.CeilToInt(GlobalData.MOB_ATTACK_TOTAL / 10f), lost);
            Assert.True(Engine.Objects().First(g => g.name == "reUpMobTxt").activeSelf);

            s = NewRun();
            Nearest(false).mobType = 3;
            GlobalData.PLAYER_DEFENSE = 12;
            GlobalData.PLAYER_DEFENSE_BONUS = 5;
            Assert.Equal(8, OneRound(s, 10));
            Assert.Equal(18, GlobalData.PLAYER_DEFENSE_TOTAL);
        }

        [Fact]
        public void AClickWalksThePathToAnOpenCellButNotIntoTheDark()
        {
            Session s = NewRun();
            int x = GlobalData.PlayerPosX, y = GlobalData.PlayerPosY;
            int dx = -1, dy = -1, ox = -1, oy = -1;
            for (int i = x - 3; i <= x + 3; i++)
                for (int j = Mathf.Max(2, y - 3); j <= y + 3; j++)
                {
                    if (i < 1 || i >= GlobalData.COLUMNS - 1 || j >= GlobalData.ROWS - 1 || LevelData.dataTilesLayer[i, j] || Cell(i, j) != "0-0-0-1-0-0-0-0") continue;
                    if (LevelData.dataDarksLayer[i, j]) { if (dx < 0) { dx = i; dy = j; } }
                    else if (ox < 0 && Mathf.Abs(i - x) + Mathf.Abs(j - y) >= 2) { ox = i; oy = j; }
                }
            Assert.True(dx >= 0 && ox >= 0);
            Click(s, dx, dy);
            Assert.Equal(x + " " + y, Pos());
            Click(s, ox, oy);
            Assert.Equal(ox + " " + oy, Pos());
            Assert.StartsWith("PLAYER-", Cell(ox, oy));
            Assert.Equal("0-0-0-1-0-0-0-0", Cell(x, y));
        }

        // A key step onto (x, y) after laying cell there.
        static void StepOn(Session s, int x, int y, string cell)
        {
            LevelData.dataObjectsLayer[x, y] = cell;
            int px = GlobalData.PlayerPosX, py = GlobalData.PlayerPosY;
            s.RunScript("key " + (x > px ? "Right" : x < px ? "Left" : y > py ? "Up" : "Down"), "wait 0.4");
        }

        // Pickups and traps act (gold, trap, weakness, poison trap), and the poison costs a life a step
        // until its rounds run out. The hero first opens the cells he will use at full life (no healing).
        [Fact]
        public void PickupsAndTrapsActAndThePoisonTicksUntilItWearsOff()
        {
            Session s = NewRun();
            foreach (string k in new[] { "Up", "Up", "Up", "Right", "Left", "Down", "Down", "Down" }) s.RunScript("key " + k, "wait 0.4");
            Assert.Equal("1 1", Pos());
            StepOn(s, 2, 1, "ITEM-5-0-0-0-0-0-0");
            Assert.Equal(80, GlobalData.PLAYER_GOLD);
            float life = GlobalData.PLAYER_LIFE;
            StepOn(s, 1, 1, "ITEM-9-0-0-0-0-0-0");
            Assert.Equal(life - LevelData.DamageTraps[0], GlobalData.PLAYER_LIFE);
            Assert.Equal("ITEM-9-0-0-0-0-0-0", Cell(1, 1));
            StepOn(s, 1, 2, "ITEM-8-0-0-0-0-0-0");
            Assert.Equal(-2, GlobalData.PLAYER_ATTACK_BONUS);
            life = GlobalData.PLAYER_LIFE;
            StepOn(s, 1, 3, "ITEM-10-0-0-0-0-0-0");
            Assert.True(GlobalData.isPoisoned);
            Assert.Equal(life - LevelData.DamageTrapsPoison[0], GlobalData.PLAYER_LIFE);

            life = GlobalData.PLAYER_LIFE;
            s.RunScript("key Up", "wait 0.4");
            for (int i = 0; i < 12; i++) s.RunScript("key " + (i % 2 == 0 ? "Right" : "Left"), "wait 0.4");
            Assert.False(GlobalData.isPoisoned);
            Assert.Equal(life - GlobalData.NbRoundPoison * LevelData.DamagePoison[0], GlobalData.PLAYER_LIFE);
        }

        // A fresh floor shows no poison or weakness icon and no zone or lair warning; a hero poisoned when the
        // run is left is still poisoned in the next session: the icon shows and his next step costs the poison.
        [Fact]
        public void ThePoisonOfALeftRunGoesOnInTheNextSessionAndOnlyThenItsIconShows()
        {
            string data = Play.NewData();
            Session s = NewRun(data);
            s.Run("show");
            foreach (string icon in new[] { "poisonMalus", "weaknessMalus", "warningZone", "warningBoss" })
                Assert.Contains("- " + icon + " (inactive)", s.Output);
            StepOn(s, 2, 1, "ITEM-10-0-0-0-0-0-0");
            Assert.True(GlobalData.isPoisoned);
            s.RunScript("send ToMain", "wait 1");

            Session again = Play.Start(data);
            again.RunScript("wait 3", "send ContinueRogue", "wait 2", "show");
            Assert.Contains("- poisonMalus\n", again.Output.Replace("\r", ""));
            float life = GlobalData.PLAYER_LIFE;
            again.RunScript("key Left", "wait 0.4");
            Assert.True(GlobalData.isPoisoned);
            Assert.Equal(life - GlobalData.POISON_POWER, GlobalData.PLAYER_LIFE);
        }

        // A kill past 15 XP levels the hero up on the board's ladder (then 45 XP to level 3); the hit shows its damage
        // in red digits over the mob; the fade panel opens.
        [Fact]
        public void AKillLevelsUpOnTheLadderTheHitShowsItsNumberAndThePanelFades()
        {
            Session s = NewRun();
            Strong();
            GlobalData.PLAYER_XP = 14;
            MonsterR mob = Nearest(false);
            WalkTo(s, mob.locX, mob.locY);
            s.RunScript("wait 3", "send FadePanel", "show");
            Assert.Equal(2, GlobalData.PLAYER_LEVEL);
            Assert.Equal(45, GlobalData.PLAYER_XPTOLEVEL);
            Assert.Contains("tk2dTextMesh.text: \"XP : " + GlobalData.PLAYER_XP + "/45\"", s.Output);
            Assert.Contains("- fadePanel\n", s.Output.Replace("\r", ""));
            tk2dSprite[] digits = GameObject.Find("lifeNumberMob").GetComponentsInChildren<tk2dSprite>();
            string damage = "" + (GlobalData.MOB_LIFEMAX - GlobalData.MOB_LIFE);
            Assert.Equal(digits[1].GetSpriteIdByName("RedNumber" + damage[0]), digits[1].spriteId);
        }

        // The third floor is the first of zone 2: it is announced and its mobs, of the player's level plus a
        // band, have their level in the zone (20 less) and the stats of their own level.
        [Fact]
        public void TheNextZoneIsAnnouncedAndItsMobsKeepTheirOwnLevels()
        {
            Session s = NewRun();
            Strong();
            GlobalData.PLAYER_LEVEL = 25;
            GlobalData.actualRogueLevel = 1;
            MonsterR boss = GameManagerROGUE.listMonsters.First(m => m.isBoss);
            int bx = boss.locX, by = boss.locY;
            WalkTo(s, bx, by);
            s.Run("wait 3");
            WalkTo(s, bx, by);
            s.RunScript("wait 2", "show");
            Assert.Equal(2, GlobalData.actualRogueLevel);
            Assert.Equal(GlobalData.typeLevelsRogue[2], GlobalData.DUNGEON_MINIZONE);
            Assert.Contains("tk2dTextMesh.text: \"ZONE 2\"", s.Output);

            MonsterR mob = Nearest(false);
            Assert.True(mob.mobLevel > GlobalData.BOSSLEVEL);
            WalkTo(s, mob.locX, mob.locY);
            Assert.Equal(mob.mobLevel - 20, GlobalData.MOB_LEVEL);
            Assert.Equal(Mathf.CeilToInt(LevelData.mobHP[mob.mobType, mob.mobLevel - 1] * (1f + (mob.mobRank - 1) * 0.1f)), GlobalData.MOB_LIFEMAX);
        }

        // A carried weapon pressed in the inventory is worn: its slot, bonus and power are set, and its
        // charged power fires from its icon.
        [Fact]
        public void ACarriedWeaponIsWornAndItsPowerFires()
        {
            Session s = NewRun();
            StepOn(s, 2, 1, "ITEM-24-1-0-0-0-0-0");
            Assert.Equal("24-1", GlobalData.lootsInInventoryTXT);
            s.RunScript("send UseLoot 0", "wait 0.2");
            Assert.Equal(1, GlobalData.weaponEquiped);
            Assert.Equal(InventoryROGUE.equip[1].rarity + 1, GlobalData.PLAYER_ATTACK_BONUS_EQUIP);
            Assert.Equal("", GlobalData.lootsInInventoryTXT);
            s.RunScript("send UseWeapon", "wait 0.2");
            Assert.Equal(0, GlobalData.weaponCharge);
            Assert.Equal(GlobalData.weaponPower, GlobalData.activePower);
            Assert.True(GlobalData.PowerSpell);
        }
    }
}
