/*
 * Counts network messages per transport and message index and, while IsOpen is set, turns the
 * counts into a text payload every m_fStepTime seconds and posts it as a form to a stats server.
 * OnReciveMsg fills the three per-transport dictionaries, and Update adds up frame time. When the
 * interval is reached, OnPushSurveySrv builds the payload from all three maps, and then OnClear
 * empties them and restarts the timer. Nothing is counted or sent until IsOpen is set to true.
 */
using System.Collections.Generic;

using UnityEngine;

public class NetSurveyMgr
{
    /// <summary>
    /// One map per transport, keyed by message index; each entry holds the running byte total and
    /// message count for that index.
    /// </summary>
    private Dictionary<int, NetSurveyItem> m_itemhttpMap = new Dictionary<int, NetSurveyItem>();
    private Dictionary<int, NetSurveyItem> m_itemTcpMap = new Dictionary<int, NetSurveyItem>();
    private Dictionary<int, NetSurveyItem> m_itemUdpMap = new Dictionary<int, NetSurveyItem>();
    public bool IsOpen;



    public NetSurveyMgr()
    {
        IsOpen = false;
    }
    private static NetSurveyMgr m_instance = null;
    public static NetSurveyMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new NetSurveyMgr();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Returns the live dictionary, so callers see and change the counts; any other type gives
    /// null.
    /// </summary>
    public Dictionary<int, NetSurveyItem> OnGetItemMap(NetSurveyItemType type) 
    
    {
        if (type == NetSurveyItemType.Http) 
        {
            return m_itemhttpMap;
        }
        if (type == NetSurveyItemType.Tcp)
        {
            return m_itemTcpMap;
        }
        if (type == NetSurveyItemType.Udp)
        {
            return m_itemUdpMap;
        }
        return null;
    }

    private string OnGetSurveyStreamByType(NetSurveyItemType type)
    {
        if (!IsOpen)
        {
            return null;
        }
        string streamStr = string.Empty;
        Dictionary<int, NetSurveyItem> map = OnGetItemMap(type);
        if (map != null) 
        {
            int count = 0;
            foreach (NetSurveyItem item in map.Values) 
            {
                string valueStr = item.OnGetDataStream();
                streamStr += valueStr;
                // A comma follows every item except the last: three items give "a,b,c", and an
                // empty map gives an empty string.
                if (count < map.Count - 1) 
                {
                    count++;
                    streamStr += ",";
                }
            }
        }
        return streamStr;
    }

    public void OnReciveMsg(NetSurveyItemType type, int index,int len)
    {
        if (!IsOpen)
        {
            return;
        }
        NetSurveyItem item = null;
        Dictionary<int, NetSurveyItem> map = OnGetItemMap(type);
        // The first message for an index creates its entry; later ones add len to its total and
        // raise its count by one.
        if (map != null)
        {
            if (map.ContainsKey(index))
            {
                item = map[index];
                item.m_msgIndex = index;
                item.m_nLen += len;
                item.m_nCount += 1;
            }
            else
            {
                item = new NetSurveyItem();
                item.m_msgIndex = index;
                item.m_itemType = type;
                item.m_nLen += len;
                item.m_nCount += 1;
                map.Add(index, item);
            }
        }
    }

    public void OnPushSurveySrv() 
    {
        string httpStram = OnGetSurveyStreamByType(NetSurveyItemType.Http);
        string tcpStram = OnGetSurveyStreamByType(NetSurveyItemType.Tcp);
        string udpStram = OnGetSurveyStreamByType(NetSurveyItemType.Udp);
        // Transports are separated by semicolons in the order Http, Tcp, Udp, so an empty
        // transport still keeps its slot, e.g. "a;;b".
        string ss = httpStram + ";" + tcpStram + ";" + udpStram;
        Debug.LogWarning("[Survey Src :]" + ss);
        WWWForm form = new WWWForm();
        form.AddField("type", "net");
        form.AddField("data", SecretInfo.ToBase64(ss));
        string txtUrl = "http://203.0.113.10/netstate";
        WWW www = new WWW(txtUrl, form.data);
    }
    public float m_fStepTime = 5.0f;
    private float _startTime;
    public void OnClear() 
    {
        m_itemhttpMap.Clear();
        m_itemTcpMap.Clear();
        m_itemUdpMap.Clear();
        _startTime = 0f;
    }
    public void Update()
    {
        if (!IsOpen)
        {
            return;
        }
        // The push happens on the frame after the timer reaches the threshold, and OnClear then
        // resets the timer to zero, so at 5 s and 60 fps about 300 frames pass between pushes.
        if (_startTime >= m_fStepTime)
        {
            OnPushSurveySrv();
            OnClear();
          
        }
        else 
        {
          _startTime += Time.deltaTime;
        }
    }
}
