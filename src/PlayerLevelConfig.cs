/*
 * Reads a level table from XML into two lists, LvExp rows and Factor rows, which are also the
 * protobuf-serialized members. Parse walks the root's child elements and hands an element named
 * LvExp or Factor to the matching Parse*Node method. Each of those methods builds a fresh list
 * from its own child elements' attributes. The getters return the stored lists themselves, which
 * remain null when a section is absent or has no child nodes.
 */
using System;
using System.Xml;

using System.Collections.Generic;

using ProtoBuf;

[ProtoContract]
[ProtoInclude(1, typeof(PlayerLevelConfig.LvExp))]
[ProtoInclude(2, typeof(PlayerLevelConfig.Factor))]
public class PlayerLevelConfig : BaseConfig
{
    /// <summary>
    /// Null until ParseLvExpNode meets a section with at least one child node.
    /// </summary>
    [ProtoMember(1)]
    private System.Collections.Generic.List<LvExp> LvExpNodeList;
    [ProtoMember(2)]
    private System.Collections.Generic.List<Factor> FactorNodeList;
    [ProtoIgnore]
    public readonly string urlKey = "PlayerLevelConfig";

    public PlayerLevelConfig()
    {
    }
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
		
		for (int xxiRoot = 0; xxiRoot < xxnlRoot.Count; xxiRoot++)
		{
			// The exact type check skips comments, whitespace and text nodes, so only elements are
			// read.
			if (xxnlRoot[xxiRoot].GetType().Equals(typeof(XmlElement)) == false) 
			{
				continue;
			}
			
			XmlElement xxeRoot = (XmlElement)xxnlRoot[xxiRoot];
			if (xxeRoot.Name == "LvExp")
			{
				ParseLvExpNode(xxeRoot);
			}
			if (xxeRoot.Name == "Factor")
			{
				ParseFactorNode(xxeRoot);
			}
        }
    }
    public void ParseLvExpNode(System.Xml.XmlNode node)
    {
        if (node == null)
        {
            return;
        }

		// 取得LvExp根节点Nodes
		XmlNodeList xxnlLvExp = node.ChildNodes;

        if ((xxnlLvExp == null) || (xxnlLvExp.Count == 0))
        {
            return;
        }

        // Created anew on each call, so a second LvExp section replaces the rows of the first
        // rather than adding to them.
        LvExpNodeList = new System.Collections.Generic.List<LvExp>();
		for (int xxiLvExp = 0; xxiLvExp < xxnlLvExp.Count; xxiLvExp++)
		{
			if (xxnlLvExp[xxiLvExp].GetType().Equals(typeof(XmlElement)) == false) 
			{
				continue;
			}
			
			// Row element names are not checked, so any element child counts as a row; for example
			// <r LV="2" EXP="150"/> becomes LV 2, EXP 150.
			XmlElement xxeLvExp = (XmlElement)xxnlLvExp[xxiLvExp];
			
			LvExp xxLvExp = new LvExp();

			xxLvExp.LV = int.Parse(xxeLvExp.GetAttribute("LV"));
			xxLvExp.EXP = int.Parse(xxeLvExp.GetAttribute("EXP"));

            LvExpNodeList.Add(xxLvExp);
        }
    }
    public System.Collections.Generic.List<LvExp> GetLvExpList()
    {	
        return LvExpNodeList;
    }

    public void ParseFactorNode(System.Xml.XmlNode node)
    {
        if (node == null)
        {
            return;
        }

		// 取得Factor根节点Nodes
		XmlNodeList xxnlFactor = node.ChildNodes;

        if ((xxnlFactor == null) || (xxnlFactor.Count == 0))
        {
            return;
        }

        FactorNodeList = new System.Collections.Generic.List<Factor>();
		for (int xxiFactor = 0; xxiFactor < xxnlFactor.Count; xxiFactor++)
		{
			if (xxnlFactor[xxiFactor].GetType().Equals(typeof(XmlElement)) == false) 
			{
				continue;
			}
			
			XmlElement xxeFactor = (XmlElement)xxnlFactor[xxiFactor];
			
			Factor xxFactor = new Factor();

			// A missing or non-numeric attribute makes int.Parse throw, ending the parse with the
			// rows added so far kept in the list.
			xxFactor.win = int.Parse(xxeFactor.GetAttribute("win"));
			xxFactor.lost = int.Parse(xxeFactor.GetAttribute("lost"));
			xxFactor.flat = int.Parse(xxeFactor.GetAttribute("flat"));

            FactorNodeList.Add(xxFactor);
        }
    }
    public System.Collections.Generic.List<Factor> GetFactorList()
    {	
        return FactorNodeList;
    }
	
	[ProtoContract]
	public class LvExp{

		[ProtoMember(1)]
		public int LV;
		
		[ProtoMember(2)]
		public int EXP;
	}
	
	[ProtoContract]
	public class Factor{

		[ProtoMember(1)]
		public int win;
		
		[ProtoMember(2)]
		public int lost;
		
		[ProtoMember(3)]
		public int flat;
	}
}
