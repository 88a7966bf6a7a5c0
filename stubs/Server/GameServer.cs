// Stand-in for the game's match server: TCP login (1 m_login_tos -> m_login_toc), ping (6), the match input (4, 10, 22, 23, 25) played in the rooms at the sync interval, and the pushes typed on the console.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using message;
using UnityEngine;

namespace StandIn.Server
{
    public class GameServer
    {
        // m_login_toc.reason values.
        public const int ReasonBadKey = 1;
        public const int ReasonNoSeat = 2;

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
            Listener.On<m_userinput_tos>(4, (c, m) => Play(c, (r, s) =>
            {
                s.Input = m.direction == null ? Vector3.zero : new Vector3(m.direction.x, 0, m.direction.y);
                if (m.key >= 2)
                {
                    r.Key(s, m.key, m.key_state == KeyState.DOWN);
                }
            }));
            Listener.On<m_user_gestureinput_tos>(22, (c, m) => Play(c, (r, s) => r.Touch(s, m.gesture_type,
                m.direction == null ? Vector3.zero : new Vector3(m.direction.x, m.direction.y, m.direction.z), m.power / 100f, m.common_value)));
            Listener.On<m_set_match_mode_tos>(23, (c, m) => Play(c, (r, s) => s.InputMode = m.curr_mode));
            Listener.On<m_userinput_charging_finished_tos>(25, (c, m) => Play(c, (r, s) => r.ChargeFinished(s, m.value, m.area)));
            Listener.On<m_finish_cutscenes_tos>(10, (c, m) => Play(c, (r, s) => r.FinishCut()));
            Listener.On<m_pause_game_tos>(18, (c, m) => Play(c, (r, s) => TutorialRoom.Pause(r, s, m.yes)));
            Listener.Closed = OnClosed;
            _ticker = new Timer(o => Tick(), null, Timeout.Infinite, Timeout.Infinite);
        }

        private readonly Timer _ticker;
        private DateTime _lastTick = DateTime.Now;

        public void StartTicking(int intervalMs)
        {
            _ticker.Change(intervalMs, intervalMs);
        }

        // Runs every room's match one step of the real time gone by (at most a quarter second).
        private void Tick()
        {
            lock (_server.Sync)
            {
                float dt = (float)Math.Min(0.25, (DateTime.Now - _lastTick).TotalSeconds);
                _lastTick = DateTime.Now;
                foreach (Room r in Rooms)
                {
                    try
                    {
                        r.Tick(dt);
                    }
                    catch (Exception e)
                    {
                        _server.Log("room " + r.Id + " failed: " + e);
                    }
                }
            }
        }

        private void Play(FrameConnection c, Action<Room, Seat> act)
        {
            Room r = RoomOf(c);
            if (r != null && !r.Over)
            {
                act(r, (Seat)c.Session);
            }
        }

        // The finished match on every person's role: its record and the experience.
        private void Record(Room room)
        {
            foreach (Seat s in room.People.Where(x => x.Role != null))
            {
                MatchRecord rec = new MatchRecord { At = DateTime.Now, Result = room.Result(s), Goals = s.Goals, Assists = s.Assists, Steals = s.Steals, Intercepts = s.Intercepts };
                rec.Score = s.Score + (rec.Result > 0 ? MatchData.winScore : rec.Result < 0 ? MatchData.loseScore : MatchData.flatScore);
                rec.Mvp = room.Seats.OrderByDescending(x => x.Score).First() == s;
                s.Role.Records.Add(rec);
                s.Role.LastReward = rec.Score;
                s.Role.AddExp(rec.Score);
                _server.Log("room " + room.Id + " recorded for " + s.Account.Name + " role " + s.Role.Id + ": result " + rec.Result
                    + ", score " + rec.Score + ", level " + s.Role.Level + " exp " + s.Role.Exp);
            }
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
            Rooms.RemoveAll(r => r.Over && !r.Seats.Any(s => s.Connected));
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
                room = TutorialRoom.NewRoom(++_lastRoomId, req.game_mode, req.game_mode_detail);
                room.Log = _server.Log;
                room.Finished = Record;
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
            _server.Voice.Joined(c, room);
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
                Room r = RoomOf(c);
                if (r != null && !r.Over)
                {
                    r.Push(3, new m_removeuser_toc { user_info = s.Info() });
                }
            }
        }
    }
}
