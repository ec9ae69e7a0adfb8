// A class power that kills the fought monster, on the rogue and campaign boards: it leaves the board and gives the kill's rewards.
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PowerKillTests : PlayTest
    {
        // One round of fight with the mob (clicked), then the class-1 action power (shot) on it at 1 life.
        static void ShotKills(Session s, MonsterR mob)
        {
            s.RunScript("mouse " + mob.locX * 64 + " " + mob.locY * 64, "wait 0.1", "click " + mob.locX * 64 + " " + mob.locY * 64, "wait 3");
            Assert.True(GlobalData.MOB_LIFE > 0);
            int gold = GlobalData.PLAYER_GOLD;
            GlobalData.PLAYER_CLASSNUM = 1;
            GlobalData.AltPower[2] = 100;
            GlobalData.MOB_LIFE = 1;
            s.RunScript("send AltPower 3", "wait 1.5", "show");
            Assert.Equal(0, GlobalData.AltPower[2]);
            Assert.DoesNotContain("- mob_" + mob.locX + "_" + mob.locY + " [", s.Output);
            Assert.Equal(gold + 5, GlobalData.PLAYER_GOLD);
            Assert.True(GlobalData.PLAYER_XP > 0);
        }

        [Fact]
        public void OnTheRogueBoard()
        {
            Session s = Play.Start();
            s.Run("wait 3");
            GlobalData.ROGUE_ENABLED = true;
            s.RunScript("send GoRogue", "wait 2", "type MyNameInput Conan", "send ValidateName", "wait 1", "key Up", "wait 0.4", "key Right", "wait 0.4");
            ShotKills(s, GameManagerROGUE.listMonsters.Where(m => !m.isBoss && !LevelData.dataDarksLayer[m.locX, m.locY]).First());
        }

        [Fact]
        public void OnTheCampaignBoard()
        {
            Session s = CampaignMap();
            ShotKills(s, GameManagerCAMPAIGN.listMonsters.Where(m => !LevelData.dataDarksLayer[m.locX, m.locY]).First());
        }

        // The ice spell's kill too (ResolveIceSpell): the monster goes and its gold is given.
        [Fact]
        public void ByTheIceSpellOnTheCampaignBoard()
        {
            Session s = CampaignMap();
            MonsterR mob = GameManagerCAMPAIGN.listMonsters.Where(m => !LevelData.dataDarksLayer[m.locX, m.locY]).First();
            mob.mobLife = 1;
            GlobalData.IceSpell = true;
            s.RunScript("mouse " + mob.locX * 64 + " " + mob.locY * 64, "wait 0.1", "click " + mob.locX * 64 + " " + mob.locY * 64, "wait 3", "show");
            Assert.DoesNotContain(mob, GameManagerCAMPAIGN.listMonsters);
            Assert.DoesNotContain("- mob_" + mob.locX + "_" + mob.locY + " [", s.Output);
            Assert.True(GlobalData.PLAYER_GOLD > 0);
        }

        // The first official map, started as the board story starts it.
        static Session CampaignMap()
        {
            Session s = Play.Start();
            s.Run("wait 2.2");
            LoadLevelo.LoadOfficialCampaignToTxtAsset("Campaign1");
            typeof(CampaignEditor).GetMethod("PrepareCampaign", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(RuntimeHelpers.GetUninitializedObject(typeof(CampaignEditor)), null);
            GlobalData.isOfficial = 1;
            GlobalData.GameMode = "NORMAL";
            s.RunScript("load Dialog", "send GoStart", "wait 1.5", "key Right", "wait 0.5");
            return s;
        }
    }
}
