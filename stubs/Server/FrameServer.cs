// Stand-in for the game's servers: a TCP listener speaking the client's frame format through the game's own GNetwork.MessageParser and BytesStream.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GNetwork;

namespace StandIn.Server
{
    // One client on a TCP listener. Frames read [int16 length][byte compressed][int16 id][body],
    // the length counting everything after itself (GNetwork.NetTCPClient, MessageParser.Write).
    public class FrameConnection
    {
        private static int _lastId;

        private readonly TcpClient _tcp;
        private readonly NetworkStream _stream;
        private readonly object _sendLock = new object();
        private volatile bool _closed;

        public readonly int Id;

        // What the server knows of this client once it has logged in.
        public string Account;
        public object Session;
        public int PingCount;
        public DateTime LastPingLog;

        public FrameConnection(TcpClient tcp)
        {
            _tcp = tcp;
            _tcp.NoDelay = true;
            _stream = tcp.GetStream();
            Id = Interlocked.Increment(ref _lastId);
        }

        public bool Connected
        {
            get { return !_closed; }
        }

        public string Remote
        {
            get
            {
                try
                {
                    return _tcp.Client.RemoteEndPoint.ToString();
                }
                catch (Exception)
                {
                    return "?";
                }
            }
        }

        public bool Send(int msgNo, object msg)
        {
            byte[] frame = MessageParser.Write(new NetPacketSend(msgNo, msg));
            if (frame == null || _closed)
            {
                return false;
            }
            try
            {
                lock (_sendLock)
                {
                    _stream.Write(frame, 0, frame.Length);
                }
                return true;
            }
            catch (Exception)
            {
                Close();
                return false;
            }
        }

        public void Close()
        {
            _closed = true;
            try
            {
                _tcp.Close();
            }
            catch (Exception)
            {
            }
        }

        // Reads frames until the peer goes; each whole frame is handed on as (id, compressed, body).
        internal void ReadLoop(Action<int, bool, byte[]> onFrame)
        {
            BytesStream buf = new BytesStream(4096);
            byte[] chunk = new byte[8192];
            try
            {
                while (!_closed)
                {
                    int n = _stream.Read(chunk, 0, chunk.Length);
                    if (n <= 0)
                    {
                        break;
                    }
                    byte[] got = new byte[n];
                    Array.Copy(chunk, got, n);
                    buf.Write(got);
                    while (buf.bytesAvailable >= 2)
                    {
                        int len = buf.ReadInt16() & 0xFFFF;
                        if (len < 3)
                        {
                            throw new InvalidOperationException("frame length " + len);
                        }
                        if (buf.bytesAvailable < len)
                        {
                            buf.Pos -= 2;
                            break;
                        }
                        bool compressed = buf.ReadByte() > 0;
                        int msgNo = buf.ReadInt16();
                        byte[] body = buf.ReadBytes(len - 3);
                        onFrame(msgNo, compressed, body);
                    }
                    if (buf.bytesAvailable == 0)
                    {
                        buf.Clear();
                    }
                }
            }
            catch (Exception)
            {
            }
            Close();
        }
    }

    public static class Loopback
    {
        // A listener on 127.0.0.1 (port 0: any free port) that hands each accepted client to
        // accepted, on an accept thread of its own, until the listener is stopped.
        public static TcpListener Listen(int port, string name, Action<TcpClient> accepted)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread t = new Thread(() =>
            {
                while (true)
                {
                    TcpClient tcp;
                    try
                    {
                        tcp = listener.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    accepted(tcp);
                }
            });
            t.IsBackground = true;
            t.Name = name + " accept";
            t.Start();
            return listener;
        }
    }

    public class FrameServer
    {
        private class Registration
        {
            public MessageHandlerHolder Holder;
            public Action<FrameConnection, object> Handle;
        }

        private readonly string _name;
        private readonly object _sync;
        private readonly Action<string> _log;
        private readonly Dictionary<int, Registration> _handlers = new Dictionary<int, Registration>();
        private readonly List<FrameConnection> _connections = new List<FrameConnection>();
        private TcpListener _listener;

        // Called under the server lock when a client goes away.
        public Action<FrameConnection> Closed;

        public FrameServer(string name, object sync, Action<string> log)
        {
            _name = name;
            _sync = sync;
            _log = log;
        }

        public int Port { get; private set; }

        // Handlers run one at a time under the shared server lock, on the client's reader thread.
        public void On<T>(int msgNo, Action<FrameConnection, T> handle)
        {
            Registration r = new Registration();
            r.Holder = new MessageHandlerHolder { msgType = typeof(T) };
            r.Handle = (c, o) => handle(c, (T)o);
            _handlers[msgNo] = r;
        }

        public List<FrameConnection> Connections
        {
            get
            {
                lock (_connections)
                {
                    return new List<FrameConnection>(_connections);
                }
            }
        }

        public void Start(int port)
        {
            _listener = Loopback.Listen(port, _name, Accepted);
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            if (_listener != null)
            {
                _listener.Stop();
                _listener = null;
            }
            foreach (FrameConnection c in Connections)
            {
                c.Close();
            }
        }

        private void Accepted(TcpClient tcp)
        {
            FrameConnection conn = new FrameConnection(tcp);
            lock (_connections)
            {
                _connections.Add(conn);
            }
            _log(_name + " #" + conn.Id + " connected from " + conn.Remote);
            Thread t = new Thread(() => Serve(conn));
            t.IsBackground = true;
            t.Name = _name + " #" + conn.Id;
            t.Start();
        }

        private void Serve(FrameConnection conn)
        {
            conn.ReadLoop((msgNo, compressed, body) => Dispatch(conn, msgNo, compressed, body));
            lock (_connections)
            {
                _connections.Remove(conn);
            }
            lock (_sync)
            {
                _log(_name + " #" + conn.Id + " closed" + (conn.Account != null ? " (" + conn.Account + ")" : ""));
                if (Closed != null)
                {
                    Closed(conn);
                }
            }
        }

        private void Dispatch(FrameConnection conn, int msgNo, bool compressed, byte[] body)
        {
            Registration r;
            if (!_handlers.TryGetValue(msgNo, out r))
            {
                _log(_name + " #" + conn.Id + " message " + msgNo + " not handled (" + body.Length + " bytes)");
                return;
            }
            NetPacketRecv packet = MessageParser.Read(msgNo, r.Holder, body, compressed);
            if (packet == null)
            {
                _log(_name + " #" + conn.Id + " message " + msgNo + " could not be read");
                return;
            }
            lock (_sync)
            {
                try
                {
                    r.Handle(conn, packet.obj);
                }
                catch (Exception e)
                {
                    _log(_name + " #" + conn.Id + " message " + msgNo + " failed: " + e.Message);
                }
            }
        }
    }
}
