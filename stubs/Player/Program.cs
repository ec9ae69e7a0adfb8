// The console player's entry point: options, then one command a line from stdin or --script FILE (own code).
using System;
using System.IO;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = "save", server = null, script = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else if (args[i] == "--server" && i + 1 < args.Length) server = args[++i];
                else if (args[i] == "--script" && i + 1 < args.Length) script = args[++i];
                else
                {
                    Console.Error.WriteLine("usage: Player [--data DIR] [--server URL] [--script FILE]");
                    return 2;
                }
            }
            Session session = new Session(data, server, Console.Out);
            session.Start();
            TextReader input = script != null ? new StreamReader(script) : Console.In;
            string line;
            while ((line = input.ReadLine()) != null)
                if (!session.Run(line)) break;
            return 0;
        }
    }
}
