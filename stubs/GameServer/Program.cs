// A stand-in for CatLight's game API server, which is not available: the console program.
namespace GameServer
{
    public static class Program
    {
        // GameServer [--port N] [--state path] [--catalog path]
        // Settings: CATLIGHT_SERVER_PORT (default 18080), CATLIGHT_SERVER_STATE (default ./gameserver-state.json),
        // CATLIGHT_SERVER_CATALOG (default catalog.json beside the program). Arguments win over the environment.
        public static int Main(string[] args)
        {
            string portText = Environment.GetEnvironmentVariable("CATLIGHT_SERVER_PORT");
            string statePath = Environment.GetEnvironmentVariable("CATLIGHT_SERVER_STATE");
            string catalogPath = Environment.GetEnvironmentVariable("CATLIGHT_SERVER_CATALOG");
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--port": portText = value; i++; break;
                    case "--state": statePath = value; i++; break;
                    case "--catalog": catalogPath = value; i++; break;
                    default:
                        Console.Error.WriteLine("usage: GameServer [--port N] [--state path] [--catalog path]");
                        return 2;
                }
            }
            int port = 18080;
            if (!string.IsNullOrEmpty(portText) && (!int.TryParse(portText, out port) || port < 0 || port > 65535))
            {
                Console.Error.WriteLine("bad port: " + portText);
                return 2;
            }
            statePath = Path.GetFullPath(string.IsNullOrEmpty(statePath) ? "gameserver-state.json" : statePath);
            if (string.IsNullOrEmpty(catalogPath)) catalogPath = null;

            var server = Server.Start(port, statePath, catalogPath);
            server.Log = Console.Out;
            Console.WriteLine($"CatLight game API stand-in listening on {server.Url} (POST {server.Url}api), state {statePath}");
            Console.WriteLine("Ctrl+C stops it.");

            var quit = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) => { e.Cancel = true; quit.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (_, _) => quit.Set();
            quit.Wait();
            server.Stop();
            return 0;
        }
    }
}
