/*
 * Wraps one GNetwork.NetTCPClient as a singleton so game code shares a single TCP connection.
 * Connect opens it, and RegHandler binds message numbers to typed handlers. Send queues outgoing
 * packets. Update must be called regularly to drain the receive pool and call exce on each packet
 * on the caller's thread. Disconnect closes the socket, and Destory frees the client.
 */
using Game;
using GNetwork;
using message;
using System;
using UnityEngine;

namespace Game
{
    public class NetManager : TsiU.TSingleton<NetManager>
    {
        /// <param name="isCompleted">是否连接成功</param>
        public delegate void ConnectedCB(bool isCompleted);



        private GNetwork.NetTCPClient _netClient;

        public NetManager() : base()
        {
            _netClient = new GNetwork.NetTCPClient();
        }

        public bool Connect(string ip, int port, ConnectedCB connectedCB)
        {
            return _netClient.Connect(ip, port, connectedCB);
        }

        public void Update()
        {
            GNetwork.NetPacketRecv packet = null;
            // Loops until the pool returns null, so every packet queued since the last call is run
            // in this one call.
            while ((packet = _netClient.NetPool.GetRecvPacket()) != null)
            {
                packet.exce();
            }
        }
        public void Send(int msgNo, System.Object obj)
        {
            // Packets sent while disconnected are dropped without notice; the raw byte overload
            // below skips this check.
            if (IsConnected)
            {
                _netClient.NetPool.AddSendPacket(msgNo, obj);
            }
        }
        public void Send(byte[] buffer)
        {
            _netClient.Send(buffer);
        }

        public void Disconnect()
        {
            _netClient.Close();
        }
        public void Destory()
        {
            Debuger.Log("关闭网络线程", LogColor.red);
            _netClient.Free();
        }

        public bool IsConnected { get { return _netClient.IsConnected; } }

        public void RegHandler<T>(int msgNo, GNetwork.MessageCallbackMappings.MessageHandler<T> handle)
        {
            _netClient.RegHandler<T>(msgNo, handle);
        }

        public void UnRegHandler<T>(int msgNo, GNetwork.MessageCallbackMappings.MessageHandler<T> handle)
        {
            _netClient.UnRegHandler<T>(msgNo, handle);
        }

        public void UnRegHandler(int msgNo)
        {
            _netClient.UnRegHandler(msgNo);
        }
    }
}
