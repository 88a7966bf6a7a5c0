/*
 * Reads role attribute rows from XML, using RoleAttrConfig both as the row type and as the
 * container that holds all rows. Parse builds a new RoleAttrConfig for each child element of the
 * root and collects them in list. The container's own row fields are left unset, and each row's
 * list stays null.
 */
using System;
using System.Xml;

using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class RoleAttrConfig : BaseConfig
{
	[ProtoMember(1)]
	public int Id;

	[ProtoMember(2)]
	public string Name;

	[ProtoMember(3)]
	public string Sex;

	[ProtoMember(4)]
	public int Pos;

	[ProtoMember(5)]
	public string Type;

	[ProtoMember(6)]
	public int Height;

	[ProtoMember(7)]
	public string GoodAt;

	[ProtoMember(8)]
	public string Skill;
    
    [ProtoMember(9)]
    private List<RoleAttrConfig> list;

	[ProtoIgnore]
	public readonly string urlKey = "RoleAttrConfig";
	
	public override void Parse(System.Xml.XmlNode node)
	{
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
		
		// Created only after the root has child nodes, so GetList returns null for a missing or
		// childless root.
		list = new List<RoleAttrConfig>();
		
		for (int xxiRoot = 0; xxiRoot < xxnlRoot.Count; xxiRoot++)
		{
			if (xxnlRoot[xxiRoot].GetType().Equals(typeof(XmlElement)) == false) 
			{
				continue;
			}
			
			XmlElement xxeRoot = (XmlElement)xxnlRoot[xxiRoot];

			RoleAttrConfig xxRoleAttrConfig = new RoleAttrConfig();

			xxRoleAttrConfig.Id = int.Parse(xxeRoot.GetAttribute("Id"));
			xxRoleAttrConfig.Name = xxeRoot.GetAttribute("Name");
			xxRoleAttrConfig.Sex = xxeRoot.GetAttribute("Sex");
			// Pos and Height must parse as integers or int.Parse throws; the text fields are
			// copied as written.
			xxRoleAttrConfig.Pos = int.Parse(xxeRoot.GetAttribute("Pos"));
			xxRoleAttrConfig.Type = xxeRoot.GetAttribute("Type");
			xxRoleAttrConfig.Height = int.Parse(xxeRoot.GetAttribute("Height"));
			xxRoleAttrConfig.GoodAt = xxeRoot.GetAttribute("GoodAt");
			xxRoleAttrConfig.Skill = xxeRoot.GetAttribute("Skill");

			list.Add(xxRoleAttrConfig);
		}
	}
    public List<RoleAttrConfig> GetList()
    {
        return list;
    }
}
