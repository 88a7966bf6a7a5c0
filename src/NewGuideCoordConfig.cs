/*
 * Holds new-player guide coordinate rows: Parse reads each element child of the root into a new
 * NewGuideCoordConfig and collects them in the list GetList returns. Each row has an Id, an item
 * name, three note and coordinate string pairs and a battle players string, copied as raw
 * attribute text. The protobuf member numbers let binary deserialization fill the same fields and
 * list instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using ProtoBuf;
/// <summary>
/// 新手指引坐标配置
/// </summary>
[ProtoContract]
public class NewGuideCoordConfig : BaseConfig
{
    [ProtoMember(1)]
    public int Id;
    [ProtoMember(2)]
    public string ItemName;
    [ProtoMember(3)]
    public string Note_1;
    [ProtoMember(4)]
    public string Coord_1;
    [ProtoMember(5)]
    public string Note_2;
    [ProtoMember(6)]
    public string Coord_2;
    [ProtoMember(7)]
    public string Note_3;
    [ProtoMember(8)]
    public string Coord_3;
    [ProtoMember(9)]
    public string BattlePlayers;
    /// <summary>
    /// 数据列表
    /// </summary> 
    [ProtoMember(10)]
    List<NewGuideCoordConfig> list;

    /// <summary>
    /// 资源路径
    /// </summary>
    [ProtoIgnore]
    public readonly string urlKey = "NewGuideCoordConfig";

    /// <summary>
    /// 通过解析xml生成对象
    /// </summary>
    /// <param name="xml"></param>
    public override void Parse(XmlNode node)
    {
        base.Parse(node);

        if (node == null)
            return;
        XmlNodeList childList = node.ChildNodes;
        if (childList == null || childList.Count == 0)
            return;
        // Created only when the root has children, so GetList returns null for a null or empty
        // root; parsing again replaces the previous list.
        list = new List<NewGuideCoordConfig>();
        for (int i = 0; i < childList.Count; i++)
        {
            //不是属性元素的继续遍历
            if (!childList[i].GetType().Equals(typeof(XmlElement)))
                continue;
            XmlElement itemEle = childList[i] as XmlElement;
            NewGuideCoordConfig tempConfig = new NewGuideCoordConfig();
            // Only Id is converted; a missing or non-numeric Id throws and stops the parse, and
            // the other fields are kept as raw strings.
            tempConfig.Id = int.Parse(itemEle.GetAttribute("Id"));
            tempConfig.ItemName = itemEle.GetAttribute("ItemName");
            tempConfig.Note_1 = itemEle.GetAttribute("Note_1");
            tempConfig.Coord_1 = itemEle.GetAttribute("Coord_1");
            tempConfig.Note_2 = itemEle.GetAttribute("Note_2");
            tempConfig.Coord_2 = itemEle.GetAttribute("Coord_2");
            tempConfig.Note_3 = itemEle.GetAttribute("Note_3");
            tempConfig.Coord_3 = itemEle.GetAttribute("Coord_3");
            tempConfig.BattlePlayers = itemEle.GetAttribute("BattlePlayers");
            list.Add(tempConfig);
        } 
    }

    public List<NewGuideCoordConfig> GetList()
    {
        return list;
    }
}
