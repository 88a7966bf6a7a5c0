/*
 * Loads rows of skill button settings from XML, each made of six integers, into list on the object
 * Parse is called on. Every other instance built here is a row whose own list stays null.
 */
using System;
using System.Xml;

using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class SkillBtnConfig : BaseConfig
{
	[ProtoMember(1)]
	public int Id;

	[ProtoMember(2)]
	public int Pos;

	[ProtoMember(3)]
	public int Status;

	[ProtoMember(4)]
	public int Btn1;

	[ProtoMember(5)]
	public int Btn2;

	[ProtoMember(6)]
	public int Btn3;
	
	[ProtoMember(7)]
	private List<SkillBtnConfig> list;
	
	[ProtoIgnore]
	public readonly string urlKey = "SkillBtnConfig";
	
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
		
		// Only built when the root has child nodes, so GetList can return null.
		list = new List<SkillBtnConfig>();
		
		for (int xxiRoot = 0; xxiRoot < xxnlRoot.Count; xxiRoot++)
		{
			// Text and comment nodes are skipped so only elements become rows.
			if (xxnlRoot[xxiRoot].GetType().Equals(typeof(XmlElement)) == false) 
			{
				continue;
			}
			
			XmlElement xxeRoot = (XmlElement)xxnlRoot[xxiRoot];

			SkillBtnConfig xxSkillBtnConfig = new SkillBtnConfig();

			xxSkillBtnConfig.Id = int.Parse(xxeRoot.GetAttribute("Id"));
			xxSkillBtnConfig.Pos = int.Parse(xxeRoot.GetAttribute("Pos"));
			xxSkillBtnConfig.Status = int.Parse(xxeRoot.GetAttribute("Status"));
			// Btn1 to Btn3 are plain integers; any missing one makes int.Parse throw and stops the
			// load.
			xxSkillBtnConfig.Btn1 = int.Parse(xxeRoot.GetAttribute("Btn1"));
			xxSkillBtnConfig.Btn2 = int.Parse(xxeRoot.GetAttribute("Btn2"));
			xxSkillBtnConfig.Btn3 = int.Parse(xxeRoot.GetAttribute("Btn3"));

			list.Add(xxSkillBtnConfig);
		}
	}
    public List<SkillBtnConfig> GetList()
    {
        return list;
    }
}
