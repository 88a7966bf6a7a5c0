/*
 * Loads rows of detailed attributes keyed by pos and level from XML. The object Parse runs on acts
 * as the container, and each child element becomes a new RoleSmallAttrConfig row in list. Each row
 * reads sixteen attributes by exact, case-sensitive name, so the XML attribute names, including
 * boundce, must match the field names' spelling.
 */
using System;
using System.Xml;

using System.Collections.Generic;
using ProtoBuf;
using System.Globalization;

[ProtoContract]
public class RoleSmallAttrConfig : BaseConfig
{
	[ProtoMember(1)]
	public int pos;

	[ProtoMember(2)]
	public int level;

	[ProtoMember(3)]
	public float endurance;

	[ProtoMember(4)]
	public float speed;

	[ProtoMember(5)]
	public float power;

	[ProtoMember(6)]
	public float boundce;

	[ProtoMember(7)]
	public float agile;

	[ProtoMember(8)]
	public float dribbleSpeed;

	[ProtoMember(9)]
	public float dribbleTec;

	[ProtoMember(10)]
	public float ShootPower;

	[ProtoMember(11)]
	public int shootTec;

	[ProtoMember(12)]
	public int pass;

	[ProtoMember(13)]
	public int steals;

	[ProtoMember(14)]
	public float slidingTackle;

	[ProtoMember(15)]
	public float marker;

	[ProtoMember(16)]
	public float intercept;
	
	/// <summary>
	/// Null until Parse sees a root with child nodes; row instances never fill it.
	/// </summary>
	[ProtoMember(17)]
	private List<RoleSmallAttrConfig> list;
	
	[ProtoIgnore]
	public readonly string urlKey = "RoleSmallAttrConfig";
	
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
		
		list = new List<RoleSmallAttrConfig>();
		
		for (int xxiRoot = 0; xxiRoot < xxnlRoot.Count; xxiRoot++)
		{
			// Non-element children such as comments are skipped, so they never produce an empty
			// row.
			if (xxnlRoot[xxiRoot].GetType().Equals(typeof(XmlElement)) == false) 
			{
				continue;
			}
			
			XmlElement xxeRoot = (XmlElement)xxnlRoot[xxiRoot];

			RoleSmallAttrConfig xxRoleSmallAttrConfig = new RoleSmallAttrConfig();

			// pos and level use int.Parse with the current culture, unlike the float fields below.
			xxRoleSmallAttrConfig.pos = int.Parse(xxeRoot.GetAttribute("pos"));
			xxRoleSmallAttrConfig.level = int.Parse(xxeRoot.GetAttribute("level"));
			// Float attributes use the invariant culture, so their decimal separator is '.' on
			// every device locale.
			xxRoleSmallAttrConfig.endurance = float.Parse(xxeRoot.GetAttribute("endurance"), CultureInfo.InvariantCulture);
			xxRoleSmallAttrConfig.speed = float.Parse(xxeRoot.GetAttribute("speed"), CultureInfo.InvariantCulture);
			xxRoleSmallAttrConfig.power = float.Parse(xxeRoot.GetAttribute("power"), CultureInfo.InvariantCulture);
			xxRoleSmallAttrConfig.boundce = float.Parse(xxeRoot.GetAttribute("boundce"), CultureInfo.InvariantCulture);
			xxRoleSmallAttrConfig.agile = float.Parse(xxeRoot.GetAttribute("agile"), CultureInfo.InvariantCulture);
			xxRoleSmallAttrConfig.dribbleSpeed = float.Parse(xxeRoot.GetAttribute("dribbleSpeed"), CultureInfo.InvariantCulture);
			xxRoleSmallAttrConfig.dribbleTec = float.Parse(xxeRoot.GetAttribute("dribbleTec"), CultureInfo.InvariantCulture);
			xxRoleSmallAttrConfig.ShootPower = float.Parse(xxeRoot.GetAttribute("ShootPower"), CultureInfo.InvariantCulture);
			// shootTec, pass and steals are integers: a value like "3.5", which the float fields
			// would accept, makes int.Parse throw here and aborts the parse.
			xxRoleSmallAttrConfig.shootTec = int.Parse(xxeRoot.GetAttribute("shootTec"));
			xxRoleSmallAttrConfig.pass = int.Parse(xxeRoot.GetAttribute("pass"));
			xxRoleSmallAttrConfig.steals = int.Parse(xxeRoot.GetAttribute("steals"));
			xxRoleSmallAttrConfig.slidingTackle = float.Parse(xxeRoot.GetAttribute("slidingTackle"), CultureInfo.InvariantCulture);
			xxRoleSmallAttrConfig.marker = float.Parse(xxeRoot.GetAttribute("marker"), CultureInfo.InvariantCulture);
			xxRoleSmallAttrConfig.intercept = float.Parse(xxeRoot.GetAttribute("intercept"), CultureInfo.InvariantCulture);

			// Rows are appended in document order; nothing checks for duplicate pos and level
			// pairs.
			list.Add(xxRoleSmallAttrConfig);
		}
	}
    public List<RoleSmallAttrConfig> GetList()
    {
        return list;
    }
}
