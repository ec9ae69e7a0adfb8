// Continuing in a later launch: two runs of the player on one data folder (the second starts with nothing of the
// first in memory but the data folder): the rogue and campaign boards, the puzzle save point, the rogue kill count
// and the accounts of the account server stand-in.
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ContinueTests : PlayTest
    {
        static string Pos() { return GlobalData.PlayerPosX + " " + GlobalData.PlayerPosY; }

        // A continued run's steps find the effect tables (the hero moves, the darkness opens); the kills of the
        // earlier launch count in the score at the end.
        [Fact]
        public void ARogueRunContinuedInALaterLaunchMovesAndScoresTheEarlierKills()
        {
            string data = Play.NewData();
            Session s = Play.Start(data);
            s.Run("wait 3");
            GlobalData.ROGUE_ENABLED = true;
            s.RunScript("send GoRogue", "wait 2", "type MyNameInput Conan", "send ValidateName", "wait 1");
            GlobalData.statMobKilled[0] = 2;   // two kills, as the fights count them
            s.RunScript("send ToMain", "wait 1");

            s = Play.Start(data);
            s.RunScript("wait 3", "send ContinueRogue", "wait 2");
            int x = GlobalData.PlayerPosX, y = GlobalData.PlayerPosY;
            bool right = !LevelData.dataTilesLayer[x + 1, y];
            s.RunScript(right ? "key Right" : "key Up", "wait 0.5");
            int nx = right ? x + 1 : x, ny = right ? y : y + 1;
            Assert.Equal(nx + " " + ny, Pos());
            Assert.False(LevelData.dataDarksLayer[nx + 1, ny + 1]);

            GlobalData.PLAYER_LIFE = 0;
            s.RunScript(right ? "key Left" : "key Down", "wait 6");
            Assert.Equal("HallOfFame", s.Scene);
            Assert.Contains("Conan - DUNGEON 1 - LEVEL 1 - KILLS 2 - SCORE 112", s.Output);
        }

        [Fact]
        public void ACampaignMapContinuedInALaterLaunchFights()
        {
            string data = Play.NewData();
            Session s = Play.Start(data);
            s.RunScript("wait 2.2", "load SelectLevelRPG4", "send Dialog 1", "wait 1", "send GoNext", "send GoNext", "wait 1.5",
                "key Right", "wait 0.5", "send ToMain", "wait 0.5");

            s = Play.Start(data);
            s.RunScript("wait 2.2", "load DungeonBoardCAMPAIGN", "wait 1.5");   // the campaign menu's Continue
            Assert.StartsWith("MOB-", LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1]);
            s.RunScript("key Up", "wait 3");
            Assert.True(GlobalData.MOB_LIFE < GlobalData.MOB_LIFEMAX);
        }

        // The menu's puzzle button continues the save point that the profile keeps, and the load point then
        // goes back to it.
        [Fact]
        public void APuzzleLeftForTheMenuIsContinuedInALaterLaunchAndItsLoadPointWorks()
        {
            string data = Play.NewData();
            Play.Start(data);
            ES2.Save(new[] { 1, 4, 1, 1, 0 }, "Guest.txt?savelocation=file&tag=levelreached");
            Session s = Play.Start(data);
            s.RunScript("wait 2.2", "send GoPuzzle", "wait 1.2", "send OffInfo", "send OffInfo", "send OffInfo", "send OffInfo",
                "wait 0.1", "key Up", "wait 0.3", "key Up", "wait 0.3", "key Right", "wait 0.3", "send ToMain", "wait 1");

            s = Play.Start(data);
            s.RunScript("wait 2.2", "send GoPuzzle", "wait 1.2");
            Assert.Equal("2 3", Pos());
            Assert.Equal(80, GlobalData.PLAYER_GOLD);
            s.RunScript("key Up", "wait 0.3");
            Assert.Equal("2 4", Pos());
            s.RunScript("key LoadPoint", "wait 1.5");
            Assert.Equal("DungeonBoard", s.Scene);
            Assert.Equal("2 3", Pos());
        }

        [Fact]
        public void AnAccountMadeInOneLaunchIsKnownToTheNext()
        {
            string data = Play.NewData();
            Session s = Play.Start(data);
            s.RunScript("wait 2.2", "send Register", "type Email bob@mail.org", "type Password abcd", "type Retype Password abcd",
                "type Username bob", "click 525 206");
            Assert.Null(GameObject.Find("Register"));

            s = Play.Start(data);
            s.RunScript("wait 2.2", "send Register", "type Email other@mail.org", "type Password wxyz", "type Retype Password wxyz",
                "type Username bob", "click 525 206");
            Assert.Contains("Label \"Username already exist\"", GUI.Controls);
            s.RunScript("type Email bob@mail.org", "type Username alice", "click 525 206");
            Assert.Contains("Label \"Email already registered\"", GUI.Controls);
            Assert.Equal("bob", GlobalData.PLAYER_NAME);
        }
    }
}
