/*
 * Holds animation-type rows parsed from XML: Parse reads each element child of the root into a new
 * AnimationConfig with its ID and HandleType, and GetList returns the collected rows. The type
 * serves as both container and row, and its protobuf member numbers let binary deserialization
 * fill the same list.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// 动作类型配置
/// </summary>
[ProtoContract]
public class AnimationConfig : BaseConfig
{
    [ProtoMember(1)]
    public int ID;
    [ProtoMember(2)]
    public string HandleType;
    /// <summary>
    /// 数据列表
    /// </summary> 
    [ProtoMember(3)]
    List<AnimationConfig> list;
   
    /// <summary>
    /// 资源路径
    /// </summary>
    [ProtoIgnore]
    public readonly string urlKey = "AnimationConfig";

    /// <summary>
    /// 通过解析xml生成对象
    /// </summary>
    /// <param name="xml"></param>
    public override void Parse(System.Xml.XmlNode node)
    {
        base.Parse(node);

        if (node == null)
            return;
        System.Xml.XmlNodeList childList = node.ChildNodes;
        if (childList == null || childList.Count == 0)
            return;
        // Created only when the root has children, so GetList returns null for a null or empty
        // root.
        list = new List<AnimationConfig>();
       
        for (int i = 0; i < childList.Count; i++)
        {
             //不是属性元素的继续遍历
            if (!childList[i].GetType().Equals(typeof(System.Xml.XmlElement)))
                continue;
            System.Xml.XmlElement itemEle = childList[i] as System.Xml.XmlElement;
            AnimationConfig tempConfig = new AnimationConfig();
            // A missing or non-numeric ID makes int.Parse throw and stops the whole parse.
            tempConfig.ID = int.Parse(itemEle.GetAttribute("ID"));
            tempConfig.HandleType = itemEle.GetAttribute("HandleType");
            list.Add(tempConfig);
        }

    }

    public List<AnimationConfig> GetList()
    {
        return list;
    }
}
