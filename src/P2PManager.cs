/*
 * The voice client's UDP socket. Init binds a local port and starts a receiving thread that
 * queues whole packets; Update, on the main thread, hands each queued packet to P2PWorkUpdate by
 * its first (protocol) byte. StopListen closes the socket and ends the thread.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class P2PManager
{
    private volatile UdpClient mClient;
    private Thread mRecvThread;
    private readonly Queue<byte[]> mReceived = new Queue<byte[]>();

    public void Init()
    {
        StopListen();
        mClient = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
        UdpClient client = mClient;
        mRecvThread = new Thread(() => Receive(client));
        mRecvThread.IsBackground = true;
        mRecvThread.Start();
    }

    public void Update()
    {
        while (true)
        {
            byte[] packet;
            lock (mReceived)
            {
                if (mReceived.Count == 0)
                {
                    return;
                }
                packet = mReceived.Dequeue();
            }
            if (packet.Length > 0 && P2PWorkUpdate.instance != null)
            {
                P2PWorkUpdate.instance.Handle(packet[0], new P2PReadStream(packet));
            }
        }
    }

    public void Send(byte[] packet, IPEndPoint ip)
    {
        if (mClient == null)
        {
            Init();
        }
        mClient.Send(packet, packet.Length, ip);
    }

    public void StopListen()
    {
        if (mClient != null)
        {
            mClient.Close();
            mClient = null;
        }
        mRecvThread = null;
        lock (mReceived)
        {
            mReceived.Clear();
        }
    }

    private void Receive(UdpClient client)
    {
        IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
        while (true)
        {
            byte[] packet;
            try
            {
                packet = client.Receive(ref from);
            }
            catch (SocketException)
            {
                // A refused earlier send surfaces here on some systems; only a closed or replaced
                // socket ends the thread.
                if (client != mClient)
                {
                    return;
                }
                continue;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            lock (mReceived)
            {
                mReceived.Enqueue(packet);
            }
        }
    }
}
