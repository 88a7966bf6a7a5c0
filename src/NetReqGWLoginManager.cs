/*
 * Keeps a separate TCP client for the gateway login connection, with the target address and login
 * state held in static properties. Callers set Ip and Port, then call Connect. Update drains
 * received packets and, once the state is VERSION_ERROR or later, watches for a lost socket and
 * fires the callback set by ListenClose. Disconnect and Destory both reset the state to
 * CONNECT_NONE.
 */
using Game;
using GNetwork;
using System;
using UnityEngine;

public class NetReqGWLoginManager : TsiU.TSingleton<NetReqGWLoginManager>
{
    /// <param name="isCompleted">是否连接成功</param>
    public delegate void ConnectedCB(bool isCompleted);

    /// <summary>
    /// Heartbeat interval in seconds, added to the real-time clock by SetSendHeartTime.
    /// </summary>
    public static readonly float HeartPackTime = 10;


    public float SendHeartTime;
    public float ReviceHeartTime;
    public static string Ip { get; private set; }
    public static int Port { get; private set; }
    public static bool IsReEnter { get; private set; }
    public static GWLoginState CurrentGWState { get; private set; }


    public void SetIp(string ip)
    {
        Ip = ip;
    }
    public void SetPort(int port)
    {
        Port = port;
    }
    public void SetGWState(GWLoginState state)
    {
        CurrentGWState = state;
    }

    private GNetwork.NetTCPClient _netClient;


    public NetReqGWLoginManager() : base()
    {
        _netClient = new GNetwork.NetTCPClient();
        IsReEnter = false;
        CurrentGWState = GWLoginState.CONNECT_NONE;
    }


    public GNetwork.NetTCPClient NetClient
    {
        get
        {
            return _netClient;
        }
        private set
        {
            _netClient = value;
        }
    }

    public bool Connect(ConnectedCB connectedCB)
    {
        // Reads the static values set by SetIp and SetPort; if neither was called, Ip is null and
        // Port is 0.
        string ip = Ip;
        int port = Port;
        return _netClient.Connect(ip, port, connectedCB);
    }

    /// <summary>
    /// Held as a field and nulled after each run so the last handled packet is not kept referenced.
    /// </summary>
    private GNetwork.NetPacketRecv packet;
    public void Update()
    {
        while ((packet = _netClient.NetPool.GetRecvPacket()) != null)
        {
            packet.exce();
            packet = null;
        }

        // The callback fires on every Update while the state stays at or past VERSION_ERROR and
        // the socket is closed, not once. Disconnect stops it by resetting the state to
        // CONNECT_NONE.
        if (CurrentGWState >= GWLoginState.VERSION_ERROR)
        {
            if (!_netClient.IsConnected)
            {
                if (closeCallBack != null)
                {
                    closeCallBack();
                }
            }
        }
    }
    public void Send(int msgNo, System.Object obj)
    {
        if (IsConnected)
        {
            _netClient.NetPool.AddSendPacket(msgNo, obj);
        }
    }
    public void Send(byte[] buffer)
    {
        _netClient.Send(buffer);
    }

    public void Disconnect(bool manual = false)
    {
        if (_netClient != null)
        {
            Debuger.Log("---->>>Disconnect _netClient.Close() before ", LogColor.w_yellow);
            _netClient.Close();
            Debuger.Log("---->>>Disconnect _netClient.Close()  after  ", LogColor.w_yellow);
        }

        SetGWState(GWLoginState.CONNECT_NONE);

    }
    public void Destory()
    {
        Debuger.Log("关闭GW 网络线程", LogColor.red);
        _netClient.Free();
        SetGWState(GWLoginState.CONNECT_NONE);
    }

    public bool IsConnected { get { return _netClient.IsConnected; } }

    public void SetSendHeartTime()
    {
        // Example: at realtimeSinceStartup 100 the next heartbeat is due at 110.
        SendHeartTime = Time.realtimeSinceStartup + HeartPackTime;
    }

    private System.Action closeCallBack;
    public void ListenClose(Action OnLostConnect)
    {
        // Replaces any earlier listener; only one callback is kept.
        closeCallBack = OnLostConnect;
    }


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
