/*
 * Loads skill rows from XML, each an integer Id and Charge plus five text fields, into list on the
 * object whose Parse is called. Parse reads one new SkillConfig per child element of the root, in
 * document order, and GetList returns that list directly.
 */
using System;
using System.Xml;

using System.Collections.Generic;

using ProtoBuf;

[ProtoContract]
public class SkillConfig : BaseConfig
{
    [ProtoMember(1)]
    public int Id;
    [ProtoMember(2)]
    public string Name;
    [ProtoMember(3)]
    public string Icon;
    [ProtoMember(4)]
    public string Descript;
    [ProtoMember(5)]
    public string Short;
    [ProtoMember(6)]
    public int Charge;
    [ProtoMember(7)]
    public string SkillTex;
    [ProtoMember(8)]
    private List<SkillConfig> list;

    [ProtoIgnore]
    public readonly string urlKey = "SkillConfig";

    public override void Parse(System.Xml.XmlNode node)
    {
        // The base class gets the node first, even when it is null.
        base.Parse(node);
        if (node == null)
        {
            return;
        }
        // 取得根节点Nodes
        XmlNodeList xxnlRoot = node.ChildNodes;

        if ((xxnlRoot == null) || (xxnlRoot.Count == 0))
        {
            return;
        }

        // Each Parse call starts a fresh list, dropping rows from any earlier call.
        list = new List<SkillConfig>();

        for (int xxiRoot = 0; xxiRoot < xxnlRoot.Count; xxiRoot++)
        {
            if (xxnlRoot[xxiRoot].GetType().Equals(typeof(XmlElement)) == false)
            {
                continue;
            }

            XmlElement xxeRoot = (XmlElement)xxnlRoot[xxiRoot];

            SkillConfig xxSkillConfig = new SkillConfig();

            xxSkillConfig.Id = int.Parse(xxeRoot.GetAttribute("Id"));
            xxSkillConfig.Name = xxeRoot.GetAttribute("Name");
            xxSkillConfig.Icon = xxeRoot.GetAttribute("Icon");
            xxSkillConfig.Descript = xxeRoot.GetAttribute("Descript");
            xxSkillConfig.Short = xxeRoot.GetAttribute("Short");
            // Charge must be an integer; text fields such as Icon and SkillTex are stored exactly
            // as written.
            xxSkillConfig.Charge = int.Parse(xxeRoot.GetAttribute("Charge"));
            xxSkillConfig.SkillTex = xxeRoot.GetAttribute("SkillTex");

            list.Add(xxSkillConfig);
        }
    }
    public List<SkillConfig> GetList()
    {
        return list;
    }
}
