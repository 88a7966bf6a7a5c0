// Stand-in for the game's match server: a room of 3 against 3, the client's seat and the others filled by the server.
using System;
using System.Collections.Generic;
using System.Linq;
using message;

namespace StandIn.Server
{
    public class Seat
    {
        // 0 to 2 play for home, 3 to 5 for away (MatchData.IsHomeTeam: below half the room).
        public int PlayerId;
        // p_user_info.id: the account's uid for a person, a small number for a server player.
        public ulong UserId;
        public string Name;
        public Account Account;
        public Role Role;
        public readonly List<int> Skills = new List<int>();
        public FrameConnection Conn;
        public int Goals;
        public int EnergyMax = 100;
        public int X;
        public int Z;

        public bool IsNpc
        {
            get { return Account == null; }
        }

        public bool Connected
        {
            get { return Conn != null && Conn.Connected; }
        }

        public p_user_info Info()
        {
            p_user_info u = new p_user_info();
            u.id = UserId;
            u.name = Name ?? "";
            u.player_id = PlayerId;
            u.player_pos = new p_vector2_int { x = X, y = Z };
            u.is_npc = IsNpc;
            u.goals = Goals;
            u.energy_max = EnergyMax;
            u.role_id = Role != null ? Role.Id : 0;
            return u;
        }
    }

    public class Room
    {
        public const int TeamSize = 3;

        // Kick-off places in centimetres (x across, z along the pitch; home defends -z).
        private static readonly int[,] Formation =
        {
            { 0, -300 }, { -400, -700 }, { 400, -700 },
            { 0, 300 }, { 400, 700 }, { -400, 700 },
        };

        public readonly int Id;
        public readonly Seat[] Seats = new Seat[TeamSize * 2];
        public readonly DateTime Created;
        public GameMode Mode;
        public GameModeDetail Detail;
        // Seconds before kick-off and of the whole match; milliseconds between syncs.
        public int CountDown = 4;
        public int TotalMatchTime = 180;
        public int SyncInterval = 100;
        public bool Ended;

        public Room(int id, GameMode mode, GameModeDetail detail)
        {
            Id = id;
            Mode = mode;
            Detail = detail;
            Created = DateTime.Now;
            for (int i = 0; i < Seats.Length; i++)
            {
                Seat s = new Seat();
                s.PlayerId = i;
                s.UserId = (ulong)(i + 1);
                s.Name = "NPC " + (i + 1);
                s.X = Formation[i, 0];
                s.Z = Formation[i, 1];
                Seats[i] = s;
            }
        }

        public DateTime KickOff
        {
            get { return Created.AddSeconds(CountDown); }
        }

        public bool Started
        {
            get { return DateTime.Now >= KickOff; }
        }

        // Match clock in milliseconds since kick-off.
        public int Clock
        {
            get { return Started ? (int)Math.Min((DateTime.Now - KickOff).TotalMilliseconds, TotalMatchTime * 1000.0) : 0; }
        }

        // Until the match events take over, a match is over once its time has run.
        public bool Over
        {
            get { return Ended || Clock >= TotalMatchTime * 1000; }
        }

        public IEnumerable<Seat> People
        {
            get { return Seats.Where(s => !s.IsNpc); }
        }

        public Seat SeatOf(Account acc)
        {
            return Seats.FirstOrDefault(s => s.Account == acc);
        }

        // Puts a person in the home seat of the role's position (forward 0, midfielder 1,
        // defender 2), or the first home seat a server player holds.
        public Seat Take(Account acc, Role role, IEnumerable<int> skills)
        {
            Seat s = Seats[Math.Max(0, Math.Min(TeamSize - 1, role.Pos - 1))];
            if (!s.IsNpc)
            {
                s = Seats.Take(TeamSize).FirstOrDefault(x => x.IsNpc);
            }
            if (s == null)
            {
                return null;
            }
            s.Account = acc;
            s.Role = role;
            s.UserId = acc.Uid;
            s.Name = string.IsNullOrEmpty(acc.Nickname) ? acc.Name : acc.Nickname;
            s.Skills.Clear();
            s.Skills.AddRange(skills);
            return s;
        }

        // What m_login_toc tells the seat's client: the room, the count-down left, the clock.
        public m_login_toc LoginReply(Seat self)
        {
            m_login_toc m = new m_login_toc();
            m.reason = 0;
            m.user_id = self.UserId;
            foreach (Seat s in Seats)
            {
                m.user_list.Add(s.Info());
            }
            double left = (KickOff - DateTime.Now).TotalSeconds;
            m.count_down = left > 0 ? (int)Math.Ceiling(left) : 0;
            m.total_match_time = TotalMatchTime;
            m.ball_pos = new p_vector3_int { x = 0, y = 0, z = 0 };
            m.max_player_number = Seats.Length;
            m.sync_internal = SyncInterval;
            m.hide_ai_icon = false;
            m.state = Started ? 1 : 0;
            m.cur_game_time = Clock;
            m.role_id = self.Role != null ? self.Role.Id : 0;
            return m;
        }
    }
}
