// Stand-in for the game's three servers (login HTTP server, gateway, game server) in one process on 127.0.0.1, with the commands typed on its console.
using System;
using System.Linq;
using System.Text;
using message;

namespace StandIn.Server
{
    public class StandInServer
    {
        public const string Host = "127.0.0.1";

        // One lock for all server state: HTTP requests, gateway and game messages and typed
        // commands run one at a time.
        public readonly object Sync = new object();
        public readonly AccountStore Accounts = new AccountStore();
        public readonly KeySigner Keys = new KeySigner();
        public readonly LoginServer Login;
        public readonly GatewayServer Gateway;
        public readonly GameServer Game;

        private readonly HttpFront _http;
        private readonly int _httpPort;
        private readonly int _gatewayPort;
        private readonly int _gamePort;

        // Where the one-line reports of handled requests go; Console.WriteLine by default.
        public Action<string> Output = Console.WriteLine;

        // Port 0 means any free port; the actual ports are read back after Start.
        public StandInServer(int httpPort, int gatewayPort = 0, int gamePort = 0)
        {
            _httpPort = httpPort;
            _gatewayPort = gatewayPort;
            _gamePort = gamePort;
            Login = new LoginServer(this);
            Gateway = new GatewayServer(this);
            Game = new GameServer(this);
            _http = new HttpFront(Login.Handle, Log);
        }

        public int HttpPort
        {
            get { return _http.Port; }
        }

        public int GatewayPort
        {
            get { return Gateway.Listener.Port; }
        }

        public int GamePort
        {
            get { return Game.Listener.Port; }
        }

        public void Log(string line)
        {
            Action<string> o = Output;
            if (o != null)
            {
                o(DateTime.Now.ToString("HH:mm:ss.fff") + " " + line);
            }
        }

        public void Start()
        {
            Gateway.Listener.Start(_gatewayPort);
            Game.Listener.Start(_gamePort);
            _http.Start(_httpPort);
        }

        public void Stop()
        {
            _http.Stop();
            Gateway.Listener.Stop();
            Game.Listener.Stop();
        }

        // Runs one typed line and returns what it has to say.
        public string Command(string line)
        {
            line = (line ?? "").Trim();
            int sp = line.IndexOf(' ');
            string verb = sp < 0 ? line : line.Substring(0, sp);
            string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            lock (Sync)
            {
                switch (verb)
                {
                    case "":
                        return "";
                    case "broadcast":
                        return Broadcast(rest);
                    case "tutorial-done":
                        return TutorialDone(rest);
                    case "accounts":
                        return ListAccounts();
                    case "help":
                        return Help;
                    default:
                        return "unknown command '" + verb + "'\n" + Help;
                }
            }
        }

        public const string Help =
            "commands:\n"
            + "  broadcast <text>        system broadcast (301) to every client on the game server\n"
            + "  tutorial-done <account> mark the account's tutorial done (start leads to role choose)\n"
            + "  accounts                list accounts, roles and connections\n"
            + "  quit                    stop the server";

        private string Broadcast(string text)
        {
            if (text.Length == 0)
            {
                return "usage: broadcast <text>";
            }
            int n = Game.Broadcast(301, new m_system_broadcast_toc { content = text });
            return "broadcast 301 \"" + text + "\" sent to " + n + " game client(s)";
        }

        private string TutorialDone(string name)
        {
            Account a = Accounts.Find(name);
            if (a == null)
            {
                return "no account '" + name + "'";
            }
            a.GuideIndex = Account.GuideFinished;
            return "account " + a.Name + ": tutorial done (guide index " + a.GuideIndex + " from its next login)";
        }

        private string ListAccounts()
        {
            StringBuilder sb = new StringBuilder();
            var gateway = Gateway.Listener.Connections.Where(c => c.Account != null).Select(c => c.Account).ToList();
            foreach (Account a in Accounts.All.OrderBy(x => x.Uid))
            {
                sb.Append(a.Name).Append(" uid ").Append(a.Uid)
                    .Append(" nickname \"").Append(a.Nickname).Append('"')
                    .Append(" guide ").Append(a.GuideIndex).Append(a.TutorialDone ? " (tutorial done)" : " (tutorial not done)")
                    .Append(gateway.Contains(a.Name) ? " gateway:on" : " gateway:off");
                foreach (Room room in Game.Rooms)
                {
                    Seat s = room.SeatOf(a);
                    if (s != null)
                    {
                        sb.Append(" room ").Append(room.Id).Append(room.Over ? "(over)" : "")
                            .Append(" player ").Append(s.PlayerId).Append(s.Connected ? " game:on" : " game:off");
                    }
                }
                sb.Append('\n');
                foreach (Role r in a.Roles)
                {
                    sb.Append("  role ").Append(r.Id).Append(' ').Append((SelectRole)r.Pos)
                        .Append(" level ").Append(r.Level).Append(" exp ").Append(r.Exp)
                        .Append(" matches ").Append(r.Records.Count).Append('\n');
                }
            }
            if (sb.Length == 0)
            {
                return "no accounts";
            }
            return sb.ToString().TrimEnd('\n');
        }
    }
}
