// Stand-in for the game's voice server: hands out its UDP address (501), grants the mic (502, 503) and relays the voice packets of src/P2P*.cs between the clients registered in a room.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using message;

namespace StandIn.Server
{
    public class VoiceRelay
    {
        // Seconds a speaker holds the mic (RetToSpeak.Time, RetSpeakUser.NeedTm/TotalTm);
        // RetToSpeak.RetCode 1: someone else speaks.
        public const uint SpeakSeconds = 5;
        public const uint Busy = 1;

        private class Member
        {
            public ulong Id;
            public uint Room;
            public IPEndPoint At;
            public readonly HashSet<ulong> Shielded = new HashSet<ulong>();
            public int Packets, Samples;
            public DateTime LastLog;
        }

        private readonly StandInServer _server;
        private readonly List<Member> _members = new List<Member>();
        private readonly Dictionary<int, DateTime> _speakingUntil = new Dictionary<int, DateTime>();
        private readonly AudioDecoder _codec = AudioDecoder.Create(false);
        private UdpClient _udp;

        public VoiceRelay(StandInServer server)
        {
            _server = server;
            server.Game.Listener.On<ReqToSpeak>(502, OnToSpeak);
        }

        public int Port { get; private set; }

        public void Start()
        {
            _udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            Port = ((IPEndPoint)_udp.Client.LocalEndPoint).Port;
            Thread t = new Thread(() => Receive(_udp));
            t.IsBackground = true;
            t.Name = "voice";
            t.Start();
        }

        public void Stop()
        {
            if (_udp != null)
            {
                _udp.Close();
            }
        }

        // After a game login: where to send voice and which room to register in (501).
        public void Joined(FrameConnection c, Room room)
        {
            c.Send(501, new RetVoiceInfo { Address = StandInServer.Host + ":" + Port, RoomId = (ulong)room.Id });
        }

        // The mic button (502): the mic for SpeakSeconds unless another speaks; the room learns who (503).
        private void OnToSpeak(FrameConnection c, ReqToSpeak req)
        {
            Room room = _server.Game.RoomOf(c);
            Seat s = c.Session as Seat;
            if (room == null)
            {
                return;
            }
            DateTime until;
            if (_speakingUntil.TryGetValue(room.Id, out until) && until > DateTime.Now)
            {
                c.Send(502, new RetToSpeak { RetCode = Busy });
                _server.Log("voice room " + room.Id + ": player " + s.PlayerId + " asks to speak, busy");
                return;
            }
            c.Send(502, new RetToSpeak { RetCode = 0, Time = SpeakSeconds });
            Speaks(room, s, SpeakSeconds);
        }

        private void Speaks(Room room, Seat s, uint seconds)
        {
            _speakingUntil[room.Id] = DateTime.Now.AddSeconds(seconds);
            room.Push(503, new RetSpeakUser
            {
                Id = s.Role != null ? s.Role.Id : s.UserId, Name = s.Name ?? "", NeedTm = seconds, TotalTm = seconds, player_id = (uint)s.PlayerId,
            });
            _server.Log("voice room " + room.Id + ": player " + s.PlayerId + " \"" + s.Name + "\" speaks for " + seconds + " s (503)");
        }

        // Typed `speak [seconds]`: a player the server plays in the newest running match speaks;
        // its voice (a 440 Hz tone through the game's codec) goes to the clients registered there.
        public string Speak(string arg)
        {
            Room room = _server.Game.Rooms.LastOrDefault(r => !r.Over);
            Seat s = room == null ? null : room.Seats.Where(x => x.ServerPlayed).OrderBy(x => x.IsNpc).FirstOrDefault();
            uint seconds;
            if (!uint.TryParse(arg.Length > 0 ? arg : "3", out seconds) || seconds == 0 || seconds > 30)
            {
                return "usage: speak [seconds 1-30]";
            }
            if (s == null)
            {
                return room == null ? "no match running" : "room " + room.Id + " has no player the server plays";
            }
            Speaks(room, s, seconds);
            ulong id = s.UserId;
            int total = (int)seconds * MicPhoneCenter.Freq, chunk = MicPhoneCenter.Freq / 10;
            int offset = 0;
            Timer timer = null;
            timer = new Timer(o =>
            {
                float[] samples = new float[chunk];
                for (int i = 0; i < chunk; i++)
                {
                    samples[i] = 0.5f * (float)Math.Sin(2 * Math.PI * 440 * (offset + i) / MicPhoneCenter.Freq);
                }
                lock (_server.Sync)
                {
                    P2PWriteStream w = new P2PWriteStream();
                    w.WriteProtocal(P2PMessageType.SEND_MIC);
                    w.WriteData(new P2PMicInfo(id, offset, offset, _codec.CompressAudioData(samples)));
                    Relay(null, (uint)room.Id, id, w.GetBytes());
                }
                offset += chunk;
                if (offset >= total)
                {
                    timer.Dispose();
                }
            }, null, 0, 100);
            return "room " + room.Id + ": player " + s.PlayerId + " speaks for " + seconds + " s to " + _members.Count(m => m.Room == room.Id) + " registered client(s)";
        }

        private void Receive(UdpClient udp)
        {
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            while (true)
            {
                byte[] packet;
                try
                {
                    packet = udp.Receive(ref from);
                }
                catch (SocketException)
                {
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                if (packet.Length == 0)
                {
                    continue;
                }
                lock (_server.Sync)
                {
                    try
                    {
                        Handle(packet, new P2PReadStream(packet), from);
                    }
                    catch (Exception e)
                    {
                        _server.Log("voice packet " + packet[0] + " from " + from + " failed: " + e.Message);
                    }
                }
            }
        }

        // The packets as MicPhoneCenter writes them: register (1: id, room, team[, player]),
        // deregister (3: id, room), voice (2 and live 7: P2PMicInfo), shield and back (5, 6: id, user).
        private void Handle(byte[] packet, P2PReadStream r, IPEndPoint from)
        {
            byte kind = packet[0];
            Member m = _members.FirstOrDefault(x => x.At.Equals(from));
            switch (kind)
            {
                case P2PMessageType.REGISTER_MIC:
                    ulong id = r.ReadULong();
                    uint room = (uint)r.ReadInt();
                    _members.RemoveAll(x => x.At.Equals(from) || (x.Id == id && x.Room == room));
                    _members.Add(new Member { Id = id, Room = room, At = new IPEndPoint(from.Address, from.Port) });
                    P2PWriteStream w = new P2PWriteStream();
                    w.WriteProtocal(P2PMessageType.REGISTER_MIC);
                    w.WriteULong(id);
                    Send(w.GetBytes(), from);
                    _server.Log("voice register " + id + " in room " + room + " from " + from);
                    break;
                case P2PMessageType.DEREGISTER_MIC:
                    _members.RemoveAll(x => x.At.Equals(from));
                    _server.Log("voice deregister " + r.ReadULong() + " from " + from);
                    break;
                case P2PMessageType.SEND_MIC:
                case P2PMessageType.SEND_LIVE_MIC:
                    if (m == null)
                    {
                        break;
                    }
                    P2PMicInfo info = r.ReadData<P2PMicInfo>();
                    m.Packets++;
                    m.Samples += _codec.DecompressAudioData(info.Datas).Length;
                    int to = Relay(m, m.Room, info.PlayerID, packet);
                    if ((DateTime.Now - m.LastLog).TotalSeconds >= 1)
                    {
                        _server.Log("voice room " + m.Room + ": " + m.Id + " sent " + m.Packets + " packet(s), " + m.Samples + " samples, relayed to " + to + " client(s)");
                        m.LastLog = DateTime.Now;
                    }
                    break;
                case P2PMessageType.SHIELD_SPEAK:
                case P2PMessageType.SHIELD_SPEAK_BACK:
                    if (m != null)
                    {
                        r.ReadULong();
                        ulong user = r.ReadULong();
                        if (kind == P2PMessageType.SHIELD_SPEAK)
                        {
                            m.Shielded.Add(user);
                        }
                        else
                        {
                            m.Shielded.Remove(user);
                        }
                    }
                    break;
                default:
                    _server.Log("voice packet " + kind + " from " + from + " not handled");
                    break;
            }
        }

        // To every other client registered in the room that has not shielded the speaker.
        private int Relay(Member from, uint room, ulong speaker, byte[] packet)
        {
            int n = 0;
            foreach (Member m in _members.Where(x => x != from && x.Room == room && !x.Shielded.Contains(speaker)).ToList())
            {
                Send(packet, m.At);
                n++;
            }
            return n;
        }

        private void Send(byte[] packet, IPEndPoint to)
        {
            try
            {
                _udp.Send(packet, packet.Length, to);
            }
            catch (Exception)
            {
            }
        }
    }
}
