/*
 * Runs the network client against a local TcpListener on an OS-chosen port and checks the bytes on
 * both sides. As the tests parse them, frames are a two-byte length, a compression flag byte, a
 * two-byte message id sent low byte first and the body, with the length counting the flag, id and
 * body. The raw NetTCPClient tests read received packets by polling NetPool. The gateway and HTTP
 * tests instead step the engine host frame by frame so their time-based checks move forward. Each
 * test stops its listener in finally, so a failed assertion does not leave the port open.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GNetwork;
using message;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    /// <summary>
    /// Polls up to 200 times, 25 ms apart, about 5 s in all, and returns null if nothing came; the
    /// class constraint is why the waits on a bool below poll for an empty string or null.
    /// </summary>
    static T WaitFor<T>(Func<T> poll) where T : class
    {
        for (int i = 0; i < 200; i++)
        {
            T value = poll();
            if (value != null)
            {
                return value;
            }
            Thread.Sleep(25);
        }
        return null;
    }

    [Fact]
    public void FramesFromTheServerArriveWholeEvenWhenSplitAndCompressed()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        NetTCPClient client = new NetTCPClient();
        try
        {
            List<string> got = new List<string>();
            // The handler only runs when exce is called on a received packet below, which is what
            // fills got in arrival order.
            client.RegHandler<m_system_broadcast_toc>(301, msg => got.Add(msg.content));
            // The connect result is ignored here; the test waits on received packets instead.
            client.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, new Action<bool>(ok => { }));
            using (Socket server = listener.AcceptSocket())
            {
                string large = new string('x', 3000);
                byte[] small = MessageParser.Write(new NetPacketSend(301, new m_system_broadcast_toc { content = "hello" }));
                byte[] big = MessageParser.Write(new NetPacketSend(301, new m_system_broadcast_toc { content = large }));
                Assert.Equal(1, big[2]); // a body over 1024 bytes travels compressed
                // Even with its 5-byte header the compressed frame stays under 1024 bytes, well
                // below the 3000-character text it carries.
                Assert.True(big.Length < 1024);

                byte[] all = new byte[small.Length + big.Length];
                small.CopyTo(all, 0);
                big.CopyTo(all, small.Length);
                // The cut leaves 4 of the second frame's 5 header bytes in the first send, so the
                // client must hold them until the last header byte and the body arrive.
                int cut = small.Length + 4; // the second frame's header arrives in two pieces
                server.Send(all, 0, cut, SocketFlags.None);
                // The pause makes it likely that the two sends reach the client as separate reads.
                Thread.Sleep(100);
                server.Send(all, cut, all.Length - cut, SocketFlags.None);

                // Each poll takes one whole packet and exce runs its handler, so got must list the
                // short text before the long one.
                for (int i = 0; i < 2; i++)
                {
                    WaitFor(() => client.NetPool.GetRecvPacket()).exce();
                }
                Assert.Equal(new[] { "hello", large }, got);

                byte[] broken = (byte[])big.Clone();
                // Byte 10 lies past the 5-byte header, inside the compressed body.
                broken[10] ^= 0xFF; // its compressed body no longer unpacks
                server.Send(broken);
                server.Send(small);
                // The assert only needs some packet to arrive after the corrupted frame, so the
                // client must keep reading past a body that fails to unpack.
                Assert.NotNull(WaitFor(() => client.NetPool.GetRecvPacket()));
            }
        }
        finally
        {
            client.Free();
            listener.Stop();
        }
    }

    [Fact]
    public void ClientSendsFramesTheParserReadsBack()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        NetTCPClient client = new NetTCPClient();
        try
        {
            bool connected = false;
            client.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, new Action<bool>(ok => connected = ok));
            using (Socket server = listener.AcceptSocket())
            {
                // Returns once the connect callback has reported true, or gives up after about 5
                // s.
                WaitFor(() => connected ? "" : null);
                client.NetPool.AddSendPacket(403, new GWHeartBeat());
                client.NetPool.AddSendPacket(301, new m_system_broadcast_toc { content = "ping" });

                byte[] buf = new byte[256];
                int n = 0;
                // Waits for at least 16 bytes: the 5-byte heartbeat frame, then the next frame's 2
                // length bytes, 3 flag and id bytes and 6 more; one Receive may bring more than
                // that.
                while (n < 5 + 2 + 3 + 6)
                {
                    n += server.Receive(buf, n, buf.Length - n, SocketFlags.None);
                }
                BytesStream stream = new BytesStream(n);
                // The buffer is trimmed to n so the stream holds only the bytes actually received.
                Array.Resize(ref buf, n);
                stream.Write(buf);

                Assert.Equal(3, stream.ReadInt16()); // an empty heartbeat: flag and id only
                Assert.Equal(0, stream.ReadByte());
                Assert.Equal(403, stream.ReadInt16());

                // The second frame starts right after the heartbeat's 5 bytes.
                int len = stream.ReadInt16();
                bool compressed = stream.ReadByte() > 0;
                int msgNo = stream.ReadInt16();
                MessageHandlerHolder holder = new MessageHandlerHolder { msgType = typeof(m_system_broadcast_toc) };
                // The length counts the flag byte and the two id bytes, so the body is len - 3;
                // msgType on the holder tells Read which message type to build.
                NetPacketRecv packet = MessageParser.Read(msgNo, holder, stream.ReadBytes(len - 3), compressed);
                Assert.Equal(301, packet.msgNo);
                Assert.Equal("ping", ((m_system_broadcast_toc)packet.obj).content);
            }
        }
        finally
        {
            client.Free();
            listener.Stop();
        }
    }

    // Free ends the client's threads; a later Connect starts them again.
    [Fact]
    public void ClientConnectsAndSendsAgainAfterFree()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        NetTCPClient client = new NetTCPClient();
        try
        {
            bool connected = false;
            client.Connect("127.0.0.1", port, new Action<bool>(ok => connected = ok));
            using (Socket server = listener.AcceptSocket())
            {
                WaitFor(() => connected ? "" : null);
            }
            client.Free();
            connected = false;
            client.Connect("127.0.0.1", port, new Action<bool>(ok => connected = ok));
            using (Socket server = listener.AcceptSocket())
            {
                WaitFor(() => connected ? "" : null);
                client.NetPool.AddSendPacket(403, new GWHeartBeat());
                // A 5-second receive timeout makes a heartbeat that never comes throw instead of
                // blocking the test forever.
                server.ReceiveTimeout = 5000;
                byte[] buf = new byte[5];
                Assert.Equal(5, server.Receive(buf));
                // Bytes 3 and 4 of the heartbeat frame hold the id, low byte first.
                Assert.Equal(403, buf[3] | buf[4] << 8);
            }
        }
        finally
        {
            client.Free();
            listener.Stop();
        }
    }

    // Logged in to a gateway that stops answering heartbeats: after five heartbeat periods the
    // client drops the connection.
    [Fact]
    public void GatewaySilentForFiveHeartbeatPeriodsIsDisconnected()
    {
        EngineHost.Reset();
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        NetReqGWLoginManager gateway = NetReqGWLoginManager.Instance;
        try
        {
            bool connected = false;
            gateway.SetIp("127.0.0.1");
            gateway.SetPort(((IPEndPoint)listener.LocalEndpoint).Port);
            gateway.Connect(ok => connected = ok);
            using (Socket server = listener.AcceptSocket())
            {
                WaitFor(() => connected ? "" : null);
                // The state is set to logged in and the last-heartbeat time to the current real
                // time, so the silence is counted from here.
                gateway.SetGWState(GWLoginState.LOGIN_OK);
                gateway.ReviceHeartTime = Time.realtimeSinceStartup;
                // At most 70 one-second frames, stopping early once the gateway drops; each frame
                // is followed by GameModule.Update, and the short sleep gives the client's threads
                // time to run.
                for (int second = 0; second < 70 && gateway.IsConnected; second++)
                {
                    EngineHost.Frame(1f);
                    Singleton<GameModule>.Instance.Update();
                    Thread.Sleep(20);
                }
                Assert.False(gateway.IsConnected);
                Assert.True(server.Available > 0); // the heartbeats went out meanwhile
            }
        }
        finally
        {
            // NetReqGWLoginManager.Instance is shared, so it is disconnected here even when an
            // assert failed.
            gateway.Disconnect();
            listener.Stop();
            EngineHost.Reset();
        }
    }

    // A login request that the server never answers times out after five seconds, and the request
    // is given up, so its connection closes.
    [Fact]
    public void HttpRequestPastItsTimeoutIsClosed()
    {
        EngineHost.Reset();
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            Singleton<UIManager>.Instance.UIRoot = new GameObject("UI Root");
            Singleton<UIManager>.Instance.Init();
            string error = null;
            // The success handler does nothing; the error handler keeps the message so the loop
            // below can stop on it.
            HttpManager.Instance.Push(new HttpManager.Request("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/msg", www => { }, e => error = e, new byte[] { 1 }));
            HttpManager.Instance.Excute();
            using (Socket server = listener.AcceptSocket())
            {
                System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
                // Each 0.1 s frame is paired with a 100 ms sleep so engine time and wall time
                // advance together; the 10 s wall limit leaves room past the 5 s timeout.
                while (error == null && clock.Elapsed.TotalSeconds < 10)
                {
                    EngineHost.Frame(0.1f);
                    Thread.Sleep(100);
                }
                Assert.Equal("time out", error);
                server.ReceiveTimeout = 3000; // a request left open makes Receive time out and throw
                byte[] buf = new byte[4096];
                // Receive returns 0 only when the client closes its side, which is what ends this
                // loop.
                while (server.Receive(buf) > 0)
                {
                }
            }
        }
        finally
        {
            listener.Stop();
            EngineHost.Reset();
        }
    }
}
