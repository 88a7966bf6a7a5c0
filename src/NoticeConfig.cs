/*
 * Holds notice entries keyed by id, filled either from an XmlNode by Parse(XmlNode), or by
 * XmlSerializer into noticeList followed by the parameterless Parse. GetByID reads noticeDic and
 * returns null for an unknown id.
 */
using System.Xml;
using System.Xml.Serialization;
using Game;
using System.Collections.Generic;

[System.Xml.Serialization.XmlRoot("info")]
public class NoticeConfig : BaseConfig
{
    /// <summary>
    /// 提示信息配置
    /// </summary>
    [XmlArray("notices")]
    public List<NoticeInfo> noticeList = new List<NoticeInfo>();

    [XmlIgnore]
    public Dictionary<int, NoticeInfo> noticeDic = new Dictionary<int, NoticeInfo>();

    /// <summary>
    /// Declared without override, so it runs through a NoticeConfig reference, as in ConfigManager;
    /// through a BaseConfig reference the empty base method runs.
    /// </summary>
    public void Parse(XmlNode node)
    {
        if (node != null)
        {
            XmlNodeList childList = node.ChildNodes;
            if (childList != null && childList.Count > 0)
            {
                for (int i = 0; i < childList.Count; i++)
                {
                    //不是属性元素的继续遍历
                    if (!childList[i].GetType().Equals(typeof(XmlElement)))
                        continue;
                    XmlElement itemEle = childList[i] as XmlElement;
                    NoticeInfo tempInfo = new NoticeInfo();
                    tempInfo.id = int.Parse(itemEle.GetAttribute("id"));
                    tempInfo.buttonName = itemEle.GetAttribute("buttonName");
                    tempInfo.picDesc = itemEle.GetAttribute("picDesc");
                    tempInfo.fontDesc = itemEle.GetAttribute("fontDesc");
                    noticeList.Add(tempInfo);
                    // A repeated id keeps the later entry in the dictionary while both stay in the
                    // list.
                    noticeDic[tempInfo.id] = tempInfo ;
                }
            }
        }
    }

    public NoticeInfo GetByID(int id)
    {
        if (noticeDic.ContainsKey(id))
        {
            return noticeDic[id];
        }
        return null;
    }

    /// <summary>
    /// Indexes the deserialized list, then drops it; a second call, or Parse(XmlNode) afterwards,
    /// throws on the null list.
    /// </summary>
    public void Parse()
    {
        foreach (NoticeInfo tempInfo in noticeList)
        {
            noticeDic[tempInfo.id] = tempInfo;
        }
        noticeList = null;
    }


    public void WriteTest()
    {

    }
}

[System.Xml.Serialization.XmlTypeAttribute("notice")]
public class NoticeInfo
{
    /// <summary>
    /// 描述
    /// </summary>
    [XmlAttribute]
    public int id;

     /// <summary>
    /// 按键名称
    /// </summary>
    [XmlAttribute]
    public string buttonName;

     /// <summary>
    /// 图片描述
    /// </summary>
    [XmlAttribute]
    public string picDesc;

    /// <summary>
    /// 文字描述
    /// </summary>
    [XmlAttribute]
    public string fontDesc;
}
