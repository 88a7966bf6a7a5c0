/*
 * Holds new-player guide step rows: each element child of the root becomes a row with numeric Id,
 * Type and SortId and a Dialogue string, and GetList returns them in document order. GetList
 * returns null when the root is null or has no children.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using ProtoBuf;

/// <summary>
/// 新手指引步骤配置
/// </summary>
[ProtoContract]
public class NewGuideStepConfig : BaseConfig
{
    [ProtoMember(1)]
    public int Id;
    [ProtoMember(2)]
	public int Type;
    [ProtoMember(3)]
	public int SortId;
    [ProtoMember(4)]
    public string Dialogue;
    /// <summary>
    /// 数据列表
    /// </summary> 
    [ProtoMember(5)]
    List<NewGuideStepConfig> list;

    /// <summary>
    /// 资源路径
    /// </summary>
    [ProtoIgnore]
    public readonly string urlKey = "NewGuideStepConfig";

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
        list = new List<NewGuideStepConfig>();
        for (int i = 0; i < childList.Count; i++)
        {
            //不是属性元素的继续遍历
            if (!childList[i].GetType().Equals(typeof(XmlElement)))
                continue;
            XmlElement itemEle = childList[i] as XmlElement;
            NewGuideStepConfig tempConfig = new NewGuideStepConfig();
            // All three numbers go through int.Parse, so any one missing or non-numeric stops the
            // parse.
            tempConfig.Id = int.Parse(itemEle.GetAttribute("Id"));
			tempConfig.Type = int.Parse(itemEle.GetAttribute("Type"));
			tempConfig.SortId = int.Parse(itemEle.GetAttribute("SortId"));
            tempConfig.Dialogue = itemEle.GetAttribute("Dialogue");
            list.Add(tempConfig);
        } 
    }

    public List<NewGuideStepConfig> GetList()
    {
        return list;
    }
}
