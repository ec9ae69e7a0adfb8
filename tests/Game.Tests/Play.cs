// Shared by the tests: a player session on its own data folder (tests run one at a time: the engine is static).
using System;
using System.IO;
using Player;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    static class Play
    {
        public static string NewData()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A session started at Splash, as the player starts.</summary>
        public static Session Start(string data = null, string server = null)
        {
            Session s = new Session(data ?? NewData(), server);
            s.Start();
            return s;
        }
    }
}
