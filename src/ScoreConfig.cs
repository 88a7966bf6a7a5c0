/*
 * Loads score rules from XML, each row carrying two integer ids, a team score, a personal score
 * and three text fields. The object Parse runs on keeps the rows in list, while each row's own
 * list stays null.
 */
using System;
using System.Xml;

using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class ScoreConfig : BaseConfig
{
	[ProtoMember(1)]
	public int Id;

	[ProtoMember(2)]
	public int SpecialId;

	[ProtoMember(3)]
	public int TeamScore;

	[ProtoMember(4)]
	public int PersonalScore;

	[ProtoMember(5)]
	public string Animation;

	[ProtoMember(6)]
	public string Note;

	[ProtoMember(7)]
	public string ActionDescribe;
    
    [ProtoMember(8)]
    private List<ScoreConfig> list;

	[ProtoIgnore]
	public readonly string urlKey = "ScoreConfig";
	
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
		
		// Rebuilt on each Parse, so parsing again discards earlier rows; GetList returns null if
		// the root has no child nodes.
		list = new List<ScoreConfig>();
		
		for (int xxiRoot = 0; xxiRoot < xxnlRoot.Count; xxiRoot++)
		{
			if (xxnlRoot[xxiRoot].GetType().Equals(typeof(XmlElement)) == false) 
			{
				continue;
			}
			
			XmlElement xxeRoot = (XmlElement)xxnlRoot[xxiRoot];

			ScoreConfig xxScoreConfig = new ScoreConfig();

			xxScoreConfig.Id = int.Parse(xxeRoot.GetAttribute("Id"));
			// All four integer attributes must be present and numeric, otherwise int.Parse throws
			// partway through the loop.
			xxScoreConfig.SpecialId = int.Parse(xxeRoot.GetAttribute("SpecialId"));
			xxScoreConfig.TeamScore = int.Parse(xxeRoot.GetAttribute("TeamScore"));
			xxScoreConfig.PersonalScore = int.Parse(xxeRoot.GetAttribute("PersonalScore"));
			xxScoreConfig.Animation = xxeRoot.GetAttribute("Animation");
			xxScoreConfig.Note = xxeRoot.GetAttribute("Note");
			xxScoreConfig.ActionDescribe = xxeRoot.GetAttribute("ActionDescribe");

			list.Add(xxScoreConfig);
		}
	}
    public List<ScoreConfig> GetList()
    {
        return list;
    }
}
