// Job 14 (a campaign level: DungeonBoardCAMPAIGN, GameManagerCAMPAIGN + UIManagerCAMPAIGN), driven through the player.
using System;
using Player;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class CampaignBoardTests
    {
        readonly ITestOutputHelper log;
        public CampaignBoardTests(ITestOutputHelper log) { this.log = log; }

        [Fact]
        public void Explore()
        {
            var w = new System.IO.StringWriter(); Session s = new Session(Play.NewData(), null, w); s.Start(); Engine.Output = w;
            s.Run("wait 2.2");
            LoadLevelo.LoadOfficialCampaignToTxtAsset("Campaign1");
            typeof(CampaignEditor).GetMethod("PrepareCampaign", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(CampaignEditor)), null);
            GlobalData.isOfficial = 1; GlobalData.GameMode = "NORMAL";
            s.RunScript("load Dialog", "send GoStart", "wait 1.5");
            log.WriteLine(s.Scene + " hero " + GlobalData.PlayerPosX + "," + GlobalData.PlayerPosY + " life " + GlobalData.PLAYER_LIFE + " cols " + GlobalData.COLUMNS + "x" + GlobalData.ROWS);
            for (int y = GlobalData.ROWS - 1; y >= 0; y--)
            {
                string row = "";
                for (int x = 0; x < GlobalData.COLUMNS; x++)
                {
                    string c = LevelData.dataObjectsLayer[x, y];
                    string k = c.StartsWith("MOB") ? "M" : c.StartsWith("ITEM") ? "I" : c.StartsWith("PLAYER") ? "P" : c.StartsWith("WALL") ? "W" : LevelData.dataTilesLayer[x, y] ? "#" : ".";
                    if (LevelData.dataDarksLayer[x, y]) k = k.ToLower() == "." ? "~" : k.ToLower();
                    row += k;
                }
                log.WriteLine(row);
            }
            s.RunScript("key Right", "wait 0.5");
            log.WriteLine("after Right: hero " + GlobalData.PlayerPosX + "," + GlobalData.PlayerPosY + " life " + GlobalData.PLAYER_LIFE + " dark(3,1) " + LevelData.dataDarksLayer[3, 1]);
            // last mob: only the mob at (2,2) remains
            foreach (var m in GameManagerCAMPAIGN.listMonsters.ToArray())
                if (!(m.locX == 2 && m.locY == 2)) { LevelData.dataObjectsLayer[m.locX, m.locY] = "0-0-0-1-0-0-0-0"; GameManagerCAMPAIGN.listMonsters.Remove(m); }
            for (int round = 0; round < 8 && GameManagerCAMPAIGN.listMonsters.Count > 0; round++)
                s.RunScript("mouse 128 128", "wait 0.1", "click 128 128", "wait 3");
            log.WriteLine("last mob dead: cell " + LevelData.dataObjectsLayer[2, 2] + " mobs " + GameManagerCAMPAIGN.listMonsters.Count);
            s.RunScript("mouse 128 128", "wait 0.1", "click 128 128", "wait 1");
            log.WriteLine("stepped: hero " + GlobalData.PlayerPosX + "," + GlobalData.PlayerPosY + " questionAsk " + GlobalData.questionAsk);
            s.RunScript("send GoNextMap", "wait 0.5");
            log.WriteLine("next: scene " + s.Scene + " posi " + GlobalData.campaignPosi + " next " + GlobalData.nextCampaignLevel);
            s.RunScript("send GoNext", "send GoNext", "send GoNext", "wait 1.5");
            log.WriteLine("map2: scene " + s.Scene + " posi " + GlobalData.campaignPosi + " name " + GlobalData.DUNGEON_NAME + " xp " + GlobalData.PLAYER_XP + " life " + GlobalData.PLAYER_LIFE + " hero " + GlobalData.PlayerPosX + "," + GlobalData.PlayerPosY + " mobs " + GameManagerCAMPAIGN.listMonsters.Count);
            log.WriteLine(w.ToString()); log.WriteLine("lifemax " + GlobalData.PLAYER_LIFEMAX + " new " + GlobalData.newCampaignGame + " next " + GlobalData.nextCampaignLevel);
            foreach (var m in GameManagerCAMPAIGN.listMonsters) log.WriteLine("mob " + m.locX + "," + m.locY + " " + LevelData.dataObjectsLayer[m.locX, m.locY] + " state " + m.mobState);
        }
    }
}
