// Stand-in for the game's servers: the console program. Starts the login HTTP server on GlobalCfg's port, the gateway and the game server, then reads typed commands.
using System;
using System.IO;
using System.Security;
using Mono.Xml;

namespace StandIn.Server
{
    public static class Program
    {
        // Usage: Server.exe [http-port [gateway-port [game-port]]]. Without a port the HTTP port is
        // globalcfg.xml's serverport (src/Resources, found from here upwards), else 9900; the gateway
        // and game server take any free port unless given (the client learns them from the server).
        public static int Main(string[] args)
        {
            int[] ports = { ConfiguredPort(), 0, 0 };
            for (int i = 0; i < args.Length; i++)
            {
                if (i > 2 || !int.TryParse(args[i], out ports[i]) || ports[i] < 0 || ports[i] > 65535)
                {
                    Console.Error.WriteLine("usage: Server.exe [http-port [gateway-port [game-port]]]  (0: any free port)");
                    return 2;
                }
            }
            int httpPort = ports[0];
            int gatewayPort = ports[1];
            int gamePort = ports[2];

            StandInServer server = new StandInServer(httpPort, gatewayPort, gamePort);
            try
            {
                server.Start();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("cannot start: " + e.Message);
                return 1;
            }
            Console.WriteLine("stand-in server on " + StandInServer.Host + ": http " + server.HttpPort
                + ", gateway " + server.GatewayPort + ", game " + server.GamePort);
            Console.WriteLine("type 'help' for the commands");

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit")
                {
                    break;
                }
                string said = server.Command(line);
                if (said.Length > 0)
                {
                    Console.WriteLine(said);
                }
            }
            if (line == null)
            {
                // Input closed (started in the background with its input from /dev/null): keep
                // serving until the process is ended.
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
            server.Stop();
            Console.WriteLine("stopped");
            return 0;
        }

        // A file under src/Resources, found from here upwards; null when there is none.
        public static string ResourceFile(string name)
        {
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string path = Path.Combine(d.FullName, "src", "Resources", name);
                if (File.Exists(path))
                {
                    return path;
                }
            }
            return null;
        }

        private static int ConfiguredPort()
        {
            string path = ResourceFile("globalcfg.xml");
            if (path != null)
            {
                SecurityParser parser = new SecurityParser();
                parser.LoadXml(File.ReadAllText(path));
                SecurityElement port = parser.ToXml().SearchForChildByTag("serverport");
                int p;
                if (port != null && port.Text != null && int.TryParse(port.Text.Trim(), out p))
                {
                    return p;
                }
            }
            return 9900;
        }
    }
}
