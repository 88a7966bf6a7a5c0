// Stand-in for the game's match server: TCP login (1 m_login_tos -> m_login_toc), ping (6) and the pushes typed on the console (301 system broadcast).
using System;
using System.Collections.Generic;
using System.Linq;
using message;

namespace StandIn.Server
{
    public class GameServer
    {
        // m_login_toc.reason values; 58 is the client's "match over" (GameModule.onLoginToc).
        public const int ReasonBadKey = 1;
        public const int ReasonNoSeat = 2;
        public const int ReasonMatchOver = 58;

        private readonly StandInServer _server;
        private int _lastRoomId;
        public readonly FrameServer Listener;
        public readonly List<Room> Rooms = new List<Room>();

        public GameServer(StandInServer server)
        {
            _server = server;
            Listener = new FrameServer("game", server.Sync, server.Log);
            Listener.On<m_login_tos>(1, OnLogin);
            Listener.On<m_server_ping_tos>(6, OnPing);
            Listener.Closed = OnClosed;
        }

        // The seat of a match still running that the account has left, so it can come back
        // (RetLastLoginGSInfo flag 1).
        public Seat LeftSeatOf(Account acc)
        {
            foreach (Room r in Rooms)
            {
                Seat s = r.SeatOf(acc);
                if (s != null && !r.Over && !s.Connected)
                {
                    return s;
                }
            }
            return null;
        }

        public Room RoomOf(FrameConnection c)
        {
            Seat s = c.Session as Seat;
            return s == null ? null : Rooms.FirstOrDefault(r => r.Seats.Contains(s));
        }

        // Sends to every client logged in to the game server; returns how many it reached.
        public int Broadcast(int msgNo, object msg)
        {
            int n = 0;
            foreach (FrameConnection c in Listener.Connections)
            {
                if (c.Session != null && c.Send(msgNo, msg))
                {
                    n++;
                }
            }
            return n;
        }

        private void OnLogin(FrameConnection c, m_login_tos req)
        {
            string owner = _server.Keys.Check(KeySigner.GamePurpose, req.key);
            Account acc = owner == null ? null : _server.Accounts.Find(owner);
            if (acc == null)
            {
                _server.Log("game #" + c.Id + " login \"" + req.name + "\" -> reason " + ReasonBadKey + " (bad or expired key)");
                c.Send(1, new m_login_toc { reason = ReasonBadKey });
                return;
            }
            Rooms.RemoveAll(r => r.Over && !r.People.Any(s => s.Connected));
            if (!string.IsNullOrEmpty(req.name))
            {
                acc.Nickname = req.name;
            }

            Seat seat = LeftSeatOf(acc);
            Room room;
            string how;
            if (seat != null)
            {
                room = Rooms.First(r => r.Seats.Contains(seat));
                how = "back in";
            }
            else
            {
                room = new Room(++_lastRoomId, req.game_mode, req.game_mode_detail);
                seat = room.Take(acc, acc.RoleForJob(req.select_role), req.skill_list);
                if (seat == null)
                {
                    c.Send(1, new m_login_toc { reason = ReasonNoSeat });
                    return;
                }
                Rooms.Add(room);
                how = "in new";
            }
            seat.Conn = c;
            seat.Name = string.IsNullOrEmpty(acc.Nickname) ? acc.Name : acc.Nickname;
            c.Account = acc.Name;
            c.Session = seat;
            m_login_toc toc = room.LoginReply(seat);
            c.Send(1, toc);
            _server.Log("game #" + c.Id + " login " + acc.Name + " \"" + seat.Name + "\" " + how + " room " + room.Id
                + " (" + room.Mode + "/" + room.Detail + ") as player " + seat.PlayerId
                + ", role " + seat.Role.Id + " " + (SelectRole)seat.Role.Pos
                + ", skills [" + string.Join(",", seat.Skills) + "], count-down " + toc.count_down + "s");
        }

        // The client stamps its own time and measures the round trip from the echo
        // (GameModule.onServerPing). One line every 10 s per client, not one per ping.
        private void OnPing(FrameConnection c, m_server_ping_tos req)
        {
            c.Send(6, new m_server_ping_toc { server_ping = req.server_ping });
            c.PingCount++;
            if ((DateTime.Now - c.LastPingLog).TotalSeconds >= 10)
            {
                _server.Log("game #" + c.Id + " ping (" + c.PingCount + " answered)");
                c.LastPingLog = DateTime.Now;
            }
        }

        private void OnClosed(FrameConnection c)
        {
            Seat s = c.Session as Seat;
            if (s != null && s.Conn == c)
            {
                s.Conn = null;
            }
        }
    }
}
