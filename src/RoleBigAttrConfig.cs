using System;
using System.Xml;

using System.Collections.Generic;
using ProtoBuf;
using System.Globalization;

[ProtoContract]
public class RoleBigAttrConfig : BaseConfig
{
	[ProtoMember(1)]
	public int pos;

	[ProtoMember(2)]
	public int level;

	[ProtoMember(3)]
	public float dribbling;

	[ProtoMember(4)]
	public float attack;

	[ProtoMember(5)]
	public float defend;

	[ProtoMember(6)]
	public float power;

	[ProtoMember(7)]
	public float speed;

	[ProtoMember(8)]
	public float pass;
	
	[ProtoMember(9)]
	private List<RoleBigAttrConfig> list;
		
	[ProtoIgnore]
	public readonly string urlKey = "RoleBigAttrConfig";
	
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
		
		list = new List<RoleBigAttrConfig>();
		
		for (int xxiRoot = 0; xxiRoot < xxnlRoot.Count; xxiRoot++)
		{
			if (xxnlRoot[xxiRoot].GetType().Equals(typeof(XmlElement)) == false) 
			{
				continue;
			}
			
			XmlElement xxeRoot = (XmlElement)xxnlRoot[xxiRoot];

			RoleBigAttrConfig xxRoleBigAttrConfig = new RoleBigAttrConfig();

			xxRoleBigAttrConfig.pos = int.Parse(xxeRoot.GetAttribute("pos"));
			xxRoleBigAttrConfig.level = int.Parse(xxeRoot.GetAttribute("level"));
			xxRoleBigAttrConfig.dribbling = float.Parse(xxeRoot.GetAttribute("dribbling"), CultureInfo.InvariantCulture);
			xxRoleBigAttrConfig.attack = float.Parse(xxeRoot.GetAttribute("attack"), CultureInfo.InvariantCulture);
			xxRoleBigAttrConfig.defend = float.Parse(xxeRoot.GetAttribute("defend"), CultureInfo.InvariantCulture);
			xxRoleBigAttrConfig.power = float.Parse(xxeRoot.GetAttribute("power"), CultureInfo.InvariantCulture);
			xxRoleBigAttrConfig.speed = float.Parse(xxeRoot.GetAttribute("speed"), CultureInfo.InvariantCulture);
			xxRoleBigAttrConfig.pass = float.Parse(xxeRoot.GetAttribute("pass"), CultureInfo.InvariantCulture);

			list.Add(xxRoleBigAttrConfig);
		}
	}
    public List<RoleBigAttrConfig> GetList()
    {
        return list;
    }
}
