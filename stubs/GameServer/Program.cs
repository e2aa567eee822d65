// Stand-in for the game's server: console entry point, `dotnet run --project stubs/GameServer -- <port>`.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port) || port < 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: GameServer <port>");
                return 2;
            }
            StandInServer server = new StandInServer();
            server.Start(port);
            Console.WriteLine("stand-in game server listening on 127.0.0.1:" + server.Port + " (Ctrl+C stops)");
            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.Wait();
            server.Stop();
            return 0;
        }
    }
}
