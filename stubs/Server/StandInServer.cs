// Stand-in for the game's servers (login HTTP server, gateway, game server, voice relay) in one process on 127.0.0.1, with the commands typed on its console.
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
        public readonly VoiceRelay Voice;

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
            Voice = new VoiceRelay(this);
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
            Game.StartTicking(100);
            Voice.Start();
            _http.Start(_httpPort);
        }

        public void Stop()
        {
            _http.Stop();
            Gateway.Listener.Stop();
            Game.Listener.Stop();
            Voice.Stop();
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
                try
                {
                    return Run(verb, rest);
                }
                catch (Exception e)
                {
                    return verb + " failed: " + e;
                }
            }
        }

        private string Run(string verb, string rest)
        {
            switch (verb)
            {
                case "":
                    return "";
                case "broadcast":
                    return Broadcast(rest);
                case "tutorial-done":
                    return TutorialDone(rest);
                case "speak":
                    return Voice.Speak(rest);
                case "accounts":
                    return ListAccounts();
                case "goal":
                case "halftime":
                case "end":
                case "join":
                case "leave":
                    return Match(verb, rest);
                case "kick":
                case "ai":
                case "drop":
                    return Person(verb, rest);
                case "help":
                    return Help;
                default:
                    return "unknown command '" + verb + "'\n" + Help;
            }
        }

        public const string Help =
            "commands:\n"
            + "  broadcast <text>        system broadcast (301) to every client on the game server\n"
            + "  tutorial-done <account> mark the account's tutorial done (start leads to role choose)\n"
            + "  speak [seconds]         a player the server plays speaks in the newest running match (503, voice to its clients)\n"
            + "  accounts                list accounts, roles and connections\n"
            + "  goal home|away          a goal in the newest running match (9, then 10 when the cut-scene ends)\n"
            + "  halftime                half time now (7); end: the match ends now (8, recorded on the roles)\n"
            + "  join [name]             a person takes an away seat (2); leave <name|player id>: back to NPC (3)\n"
            + "  kick <account>          kicked out of its match (17); drop <account>: its game connection closed\n"
            + "  ai <account> on|off     AI management of the account's player (16)\n"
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

        private Room Running()
        {
            return Game.Rooms.LastOrDefault(r => !r.Over);
        }

        private string Match(string verb, string arg)
        {
            Room r = Running();
            if (r == null)
            {
                return "no match running";
            }
            switch (verb)
            {
                case "goal":
                    if (arg != "home" && arg != "away")
                    {
                        return "usage: goal home|away";
                    }
                    int team = arg == "home" ? 0 : 1;
                    Seat owner = r.Owner >= 0 ? r.Seats[r.Owner] : null;
                    Seat scorer = owner != null && owner.IsHome == (team == 0) ? owner : r.Seats.Where(x => x.IsHome == (team == 0)).OrderBy(x => x.IsNpc).First();
                    r.Goal(team, scorer);
                    break;
                case "halftime":
                    r.HalfTime();
                    break;
                case "end":
                    r.End();
                    break;
                case "join":
                    Seat free = r.Seats.LastOrDefault(x => x.IsNpc);
                    if (free == null)
                    {
                        return "room " + r.Id + " is full";
                    }
                    free.Guest = free.Name = arg.Length > 0 ? arg : "Guest " + free.PlayerId;
                    free.UserId = 90000 + (ulong)free.PlayerId;
                    r.Push(2, new m_adduser_toc { user_info = free.Info() });
                    return "room " + r.Id + ": " + free.Name + " joins as player " + free.PlayerId;
                case "leave":
                    Seat g = r.Seats.FirstOrDefault(x => x.Guest != null && (x.Guest == arg || x.PlayerId.ToString() == arg));
                    if (g == null)
                    {
                        return "no guest '" + arg + "' in room " + r.Id;
                    }
                    g.BecomeNpc();
                    r.Push(3, new m_removeuser_toc { user_info = g.Info() });
                    return "room " + r.Id + ": player " + g.PlayerId + " left, an NPC again";
            }
            return "room " + r.Id + ": " + verb + " sent";
        }

        private string Person(string verb, string arg)
        {
            string[] a = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Account acc = a.Length > 0 ? Accounts.Find(a[0]) : null;
            Room r = acc == null ? null : Game.Rooms.LastOrDefault(x => !x.Over && x.SeatOf(acc) != null);
            if (r == null)
            {
                return "no match running for '" + arg + "'";
            }
            Seat s = r.SeatOf(acc);
            switch (verb)
            {
                case "kick":
                    if (s.Conn != null)
                    {
                        s.Conn.Send(17, new m_kicked_out_toc());
                    }
                    s.BecomeNpc();
                    s.Conn = null;
                    r.Push(3, new m_removeuser_toc { user_info = s.Info() });
                    return acc.Name + " kicked out of room " + r.Id + " (17), player " + s.PlayerId + " an NPC again";
                case "drop":
                    if (s.Conn == null)
                    {
                        return acc.Name + " is not connected";
                    }
                    s.Conn.Close();
                    return acc.Name + ": game connection closed";
                default:
                    if (a.Length < 2 || (a[1] != "on" && a[1] != "off"))
                    {
                        return "usage: ai <account> on|off";
                    }
                    s.AiManaged = a[1] == "on";
                    if (s.Conn != null)
                    {
                        s.Conn.Send(16, new m_aimanaged_toc { yes = s.AiManaged });
                    }
                    return acc.Name + ": AI management " + a[1] + " (16)";
            }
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
