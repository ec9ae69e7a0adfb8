// Shared by the tests: a player session on its own data folder (tests run one at a time: the engine is static).
using System;
using System.Collections.Generic;
using System.IO;
using Player;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    static class Play
    {
        // The sessions started by the running test, checked by PlayTest when it ends.
        internal static readonly List<Session> Started = new List<Session>();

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
            Started.Add(s);
            s.Start();
            return s;
        }
    }

    /// <summary>
    /// Base of the test classes: the engine logs an exception thrown inside a game script as an
    /// "Exception:" line instead of failing, so a test fails when one of its sessions printed one.
    /// </summary>
    public abstract class PlayTest : IDisposable
    {
        protected PlayTest() { Play.Started.Clear(); }

        public void Dispose()
        {
            Session[] started = Play.Started.ToArray();
            Play.Started.Clear();
            foreach (Session s in started)
            {
                string output = s.Output;
                int at = output.IndexOf("Exception: ", StringComparison.Ordinal);
                if (at < 0) continue;
                string[] lines = output.Substring(at).Split('\n');
                Assert.Fail("A game script threw: " + string.Join("\n", lines, 0, Math.Min(6, lines.Length)));
            }
        }
    }
}
