// Jobs 12 (campaign editor) and 13 (campaign story: Dialog, DialogRPG), driven through the player.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StoryTests : PlayTest
    {
        // ---- Job 13: the story screens of a campaign ----

        [Fact]
        public void OfficialCampaignShowsIntroDialogsBetweenMapsEndingAndGivesItsReward()
        {
            Session s = Play.Start();
            s.Run("wait 2.2");
            string[] official = StartOfficial("Campaign1", 1);

            s.Run("load Dialog");
            Assert.Equal("THE OLD MINES", Text("showTitle"));
            Assert.Equal("Long ago a guardian took the old mines of the valley.", Text("BigText"));
            Assert.Equal("Now a hero goes down to end its reign.", Text("BigText2"));

            s.Run("send GoStart");
            Assert.Equal("DungeonBoardCAMPAIGN", s.Scene);
            Assert.Equal(1, GlobalData.campaignPosi);
            Assert.True(GlobalData.newCampaignGame);
            Assert.False(GlobalData.nextCampaignLevel);
            Assert.Equal("CAMPAIGN", GlobalData.GameState);
            Assert.Equal(4, GlobalData.DUNGEON_MODE);
            Assert.Equal("CampaignMap1", GlobalData.levelToLoad);
            Assert.Equal(official[4], GlobalData.dungeonLayersTXT);
            Assert.Equal("THE MINE ENTRANCE", GlobalData.DUNGEON_NAME);

            // Map 1 won: the campaign goes on through Dialog.
            s.Run("load Dialog");
            Assert.Equal("The gate is clear. What lies below?", Text("DialogText"));
            Assert.True(Active("Skip"));
            s.Run("send GoNext");
            Assert.Equal("The deep hall. The guardian waits there.", Text("DialogText"));
            s.Run("send GoNext");
            Assert.Equal("Then I go down.", Text("DialogText"));
            Assert.False(Active("Skip"));
            s.Run("send GoNext");
            Assert.Equal("DungeonBoardCAMPAIGN", s.Scene);
            Assert.Equal(2, GlobalData.campaignPosi);
            Assert.False(GlobalData.newCampaignGame);
            Assert.True(GlobalData.nextCampaignLevel);
            Assert.Equal(official[6], GlobalData.dungeonLayersTXT);

            // Map 2 won: the final dialogue (Cancel skips it), the ending book, then victory and the reward.
            s.Run("load Dialog");
            Assert.Equal("You did it. The valley is safe again.", Text("DialogText"));
            s.Run("key Cancel");
            Assert.Equal("The guardian is dead and the mines are quiet.", Text("BigText"));
            Assert.Equal("The hero walks home in the morning light.", Text("BigText2"));
            Assert.False(Active("showDialog"));
            Assert.Equal(0, GlobalData.officialDone);
            s.Run("send GoStart");
            Assert.Equal("Dialog", s.Scene);
            Assert.Equal(1, GlobalData.officialDone);
            Assert.True(Active("ShowReward"));
            Assert.False(Active("showBook"));

            // With no ending book, skipping the final dialogue leads to the victory too.
            GlobalData.campaignDialogs[10] = "";
            s.RunScript("load Dialog", "key Cancel");
            Assert.Equal("Dialog", s.Scene);
            Assert.Equal(2, GlobalData.campaignPosi);
            Assert.Equal("Victory", AudioController.Played[AudioController.Played.Count - 1]);
        }

        // Official rewards come only in order: the next one is given, one that skips a campaign is not.
        [Fact]
        public void RewardsUnlockOnlyInOrder()
        {
            int[,] cases = { { 0, 2, 0 }, { 1, 2, 2 } };   // officialDone, isOfficial, after
            for (int i = 0; i < cases.GetLength(0); i++)
            {
                Session s = Play.Start();
                StartOfficial("Campaign1", cases[i, 1]);
                GlobalData.officialDone = cases[i, 0];
                GlobalData.campaignPosi = 2;            // every map won,
                GlobalData.campaignDialogs[2] = "";     // no final dialogue and no ending book: victory at once
                GlobalData.campaignDialogs[10] = "";
                s.Run("load Dialog");
                Assert.Equal(cases[i, 2], GlobalData.officialDone);
            }
        }

        // The board game's story page: SelectLevelRPG4.Dialog(n) -> DialogRPG, then map 2 of the story on the campaign board.
        [Fact]
        public void BoardStoryDialogLeadsToTheCampaignBoard()
        {
            Session s = Play.Start();
            s.RunScript("wait 2.2", "load SelectLevelRPG4", "send Dialog 1", "wait 0.1");
            Assert.Equal("DialogRPG", s.Scene);
            Assert.Equal("THE WATCHTOWER", Text("showTitle"));
            Assert.Equal("Goblins took the watchtower on the road.", Text("DialogText"));
            s.Run("send GoNext");
            Assert.Equal("I will climb it and drive them out.", Text("DialogText"));
            s.Run("send GoNext");
            Assert.Equal("DungeonBoardCAMPAIGN", s.Scene);
            Assert.Equal(2, GlobalData.campaignPosi);
            Assert.Equal("THE TOWER TOP", GlobalData.DUNGEON_NAME);
        }

        // ---- Job 12: the campaign editor ----

        [Fact]
        public void EditorBuildsACampaignSavesErasesLoadsAndTriesIt()
        {
            Session s = Play.Start();
            s.Run("wait 2.2");
            string[] official = OfficialText("Campaign1");
            ES2.Save(official[4], "Saves/Rpg/Gate.txt?tag=layers");   // two levels, as the level editor saves them
            ES2.Save(official[6], "Saves/Rpg/Hall.txt?tag=layers");

            s.RunScript("send GoCampaignEditor", "wait 0.1", "type canvasTitle MY~ TALE", "type canvasBigText Once upon", "type canvasBigText2 a time");
            Assert.Equal("CampaignEditor", s.Scene);
            AddMap(s, 1, "Gate");
            AddMap(s, 2, "Hall");
            Assert.Equal("THE GUARDIAN HALL", Text("toModifTitle"));
            s.RunScript("send Dialog 2", "send ChangeSet1 HERO", "send ChangeSet2 ELDER", "send GoZone 2",
                "type canvasDialog Where now?", "send AddDialog", "type canvasDialog Down there.",
                "send Dialog 11", "type canvasBigText The end", "type canvasBigText2 Bye",
                "send CallFile", "send SaveCampaign");
            Assert.Equal("MY TALE~2~Once upon|a time~The end|Bye~" + official[4] + "~2$0$HERO_ELDER_Where now?|HERO_ELDER_Down there.|~" + official[6],
                GlobalData.CampaignTXT);
            // The save window (prefab HoldSaveCampaign) writes the campaign under the name typed there.
            ES2.Save(GlobalData.CampaignTXT, "Saves/CampaignsUser/Tale.txt?tag=layers");
            CampaignEditor.CancelMenu("HoldSave");

            s.RunScript("send TrashClick", "send EraseYes", "wait 0.1");
            Assert.Equal("CampaignEditor", s.Scene);
            Assert.Equal("", GlobalData.CampaignTXT);
            Assert.Equal("", Text("canvasTitle"));

            // The load window (prefab HoldLoadCampaign) loads the chosen file; the editor rebuilds from it.
            s.Run("send LoadCampaign");
            LoadLevelo.LoadCampaignToFile("Tale");
            CampaignEditor.CancelMenu("HoldSave");
            s.Run("wait 0.1");
            Assert.Equal("MY TALE", Text("canvasTitle"));
            Assert.Equal("Once upon", Text("canvasBigText"));

            s.RunScript("send TryCampaign", "wait 0.1");
            Assert.Equal("Dialog", s.Scene);
            Assert.Equal("EDITOR", GlobalData.GameMode);
            Assert.Equal(-1, GlobalData.isOfficial);
            Assert.Equal(0, GlobalData.campaignPosi);
            Assert.Equal(2, GlobalData.campaignLenght);
            Assert.Equal("The end|Bye", GlobalData.campaignDialogs[10]);
            Assert.Equal(official[6], ES2.Load<string>("CampaignMap2.txt?savelocation=playerprefs&tag=layers"));
            Assert.Equal("MY TALE", Text("showTitle"));
            Assert.Equal("Once upon", Text("BigText"));
            Assert.Equal("a time", Text("BigText2"));

            s.RunScript("send GoBackEditor", "wait 0.1");
            Assert.Equal("CampaignEditor", s.Scene);
            Assert.Equal("MY TALE", Text("canvasTitle"));
        }

        // A campaign needs a title and two maps; a map slot opens only after the ones before it.
        [Fact]
        public void EditorRefusesAnIncompleteCampaign()
        {
            Session s = Play.Start();
            s.RunScript("wait 2.2", "send GoCampaignEditor", "wait 0.1", "type canvasTitle ALONE", "send ShowMap 2");
            Assert.False(GlobalData.questionAsk);     // the level window did not open
            string[] official = OfficialText("Campaign1");
            ES2.Save(official[4], "Saves/Rpg/Gate.txt?tag=layers");
            AddMap(s, 1, "Gate");
            s.Run("send TryCampaign");
            Assert.Equal("CampaignEditor", s.Scene);
            Assert.Equal("NOTGOOD", GlobalData.CampaignTXT);
            s.Run("send Dialog 11");                  // the ending needs two maps
            Assert.False(Active("baseDialog"));
            Assert.Equal("NotGood", AudioController.Played[AudioController.Played.Count - 1]);
        }

        // Publishing needs an account and a plain name; then the map server keeps the campaign.
        [Fact]
        public void PublishSendsTheCampaignToTheMapServer()
        {
            Session s = Play.Start();
            s.RunScript("wait 2.2", "send GoCampaignEditor", "wait 0.1");
            LoadLevelo.LoadOfficialCampaignToTxtAsset("Campaign1");
            ES2.Save(GlobalData.CampaignTXT, "Saves/CampaignsUser/Mines.txt?tag=layers");
            s.Run("send LoadCampaign");
            LoadLevelo.LoadCampaignToFile("Mines");
            CampaignEditor.CancelMenu("HoldSave");
            s.Run("wait 0.1");

            s.Run("send ShowPublish");                // Guest: refused
            Assert.False(GlobalData.questionAsk);
            GlobalData.PLAYER_NAME = "Hero";          // a registered account
            s.RunScript("send ShowPublish", "type textPublishMapName Old#Mines", "send PublishValidate");
            Assert.True(GlobalData.questionAsk);
            Assert.Equal("No special characters\nallowed in name", Text("infoPublish"));
            Assert.False(ES2.Exists("MapServer/maps.txt?tag=maps"));

            s.RunScript("type textPublishMapName Old Mines", "type publishInput A short\ntale", "send PublishValidate", "wait 0.1");
            Assert.False(GlobalData.questionAsk);
            Assert.False(Active("PublishPanel"));
            Assert.Equal("Old Mines", GlobalData.DUNGEON_NAME);
            Assert.Equal("A short tale", GlobalData.DUNGEON_COMMENT);
            JToken published = ES2.Load<JArray>("MapServer/maps.txt?tag=maps")[0];
            Assert.Equal("Hero", (string)published["creator"]);
            Assert.Equal("Old Mines", (string)published["name"]);
            Assert.Equal(GlobalData.CampaignTXT, ES2.Load<string>("MapServer/map_" + (int)published["id"] + ".txt?tag=map"));
        }

        // ---- helpers ----

        static string[] OfficialText(string name)
        {
            LoadLevelo.LoadOfficialCampaignToTxtAsset(name);
            return GlobalData.CampaignTXT.Split('~');
        }

        // As the campaign menu starts an official campaign: its text, the editor's parse, its official number.
        static string[] StartOfficial(string name, int official)
        {
            string[] text = OfficialText(name);
            typeof(CampaignEditor).GetMethod("PrepareCampaign", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(RuntimeHelpers.GetUninitializedObject(typeof(CampaignEditor)), null);
            GlobalData.isOfficial = official;
            GlobalData.GameMode = "NORMAL";
            return text;
        }

        // ShowMap opens the level window (prefab HoldGUICampaign), which hands over the chosen editor level.
        static void AddMap(Session s, int slot, string level)
        {
            s.Run("send ShowMap " + slot);
            Assert.True(GlobalData.questionAsk);
            GlobalData.levelToLoad = level;
            GlobalData.LOAD_MODE = 2;
            GlobalData.reInitEditor = true;
            CampaignEditor.CancelMenu("HoldSave");
            s.Run("wait 0.1");
        }

        static GameObject Find(string name)
        {
            foreach (GameObject g in Engine.Objects())
                if (g.name == name) return g;
            throw new Exception("no object " + name);
        }

        static bool Active(string name) { return Find(name).activeSelf; }

        // The text an object shows (a UI text, an input field or a text mesh); reading adds no component.
        static string Text(string name)
        {
            foreach (Component c in Find(name).GetComponents<Component>())
            {
                if (c is UnityEngine.UI.Text) return ((UnityEngine.UI.Text)c).text;
                if (c is UnityEngine.UI.InputField) return ((UnityEngine.UI.InputField)c).text;
                if (c is tk2dTextMesh) return ((tk2dTextMesh)c).text;
                if (c is tk2dUITextInput) return ((tk2dUITextInput)c).Text;
            }
            throw new Exception(name + " shows no text");
        }
    }
}
