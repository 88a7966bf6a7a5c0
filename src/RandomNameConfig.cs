/*
 * Loads name tables from XML into three lists: player nicknames, AI name prefixes and AI name
 * suffixes, kept as protobuf members. Parse scans the root's child elements and passes those named
 * NickName, AINamePrefix or AINameSuffix to the matching Parse*Node method, ignoring any other
 * name. Each of those methods replaces its own list with one row per child element, reading an
 * integer Id and one text attribute. The getters hand back the stored lists as they are, so
 * callers see null for a section that never appeared or had no child nodes.
 */
using System;
using System.Xml;

using System.Collections.Generic;

using ProtoBuf;

[ProtoInclude(1, typeof(RandomNameConfig.NickName))]
[ProtoInclude(3, typeof(RandomNameConfig.AINameSuffix))]
[ProtoContract]
[ProtoInclude(2, typeof(RandomNameConfig.AINamePrefix))]
public class RandomNameConfig : BaseConfig
{
    /// <summary>
    /// Each list is null until its section is parsed with at least one child node.
    /// </summary>
    [ProtoMember(1)]
    private System.Collections.Generic.List<NickName> NickNameNodeList;
    [ProtoMember(2)]
    private System.Collections.Generic.List<AINamePrefix> AINamePrefixNodeList;
    [ProtoMember(3)]
    private System.Collections.Generic.List<AINameSuffix> AINameSuffixNodeList;
    [ProtoIgnore]
    public readonly string urlKey = "RandomNameConfig";

    public RandomNameConfig()
    {
    }
    public override void Parse(System.Xml.XmlNode node)
    {
        // The base class receives the node before the null check, so it also sees a null node.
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
			// Only element nodes are read; comments and whitespace between sections are skipped.
			if (xxnlRoot[xxiRoot].GetType().Equals(typeof(XmlElement)) == false) 
			{
				continue;
			}
			
			XmlElement xxeRoot = (XmlElement)xxnlRoot[xxiRoot];
			if (xxeRoot.Name == "NickName")
			{
				ParseNickNameNode(xxeRoot);
			}
			if (xxeRoot.Name == "AINamePrefix")
			{
				ParseAINamePrefixNode(xxeRoot);
			}
			if (xxeRoot.Name == "AINameSuffix")
			{
				ParseAINameSuffixNode(xxeRoot);
			}
        }
    }
    public void ParseNickNameNode(System.Xml.XmlNode node)
    {
        if (node == null)
        {
            return;
        }

		// 取得NickName根节点Nodes
		XmlNodeList xxnlNickName = node.ChildNodes;

        if ((xxnlNickName == null) || (xxnlNickName.Count == 0))
        {
            return;
        }

        // Replaced on every call, so when NickName appears twice only the last section's rows
        // survive.
        NickNameNodeList = new System.Collections.Generic.List<NickName>();
		for (int xxiNickName = 0; xxiNickName < xxnlNickName.Count; xxiNickName++)
		{
			if (xxnlNickName[xxiNickName].GetType().Equals(typeof(XmlElement)) == false) 
			{
				continue;
			}
			
			XmlElement xxeNickName = (XmlElement)xxnlNickName[xxiNickName];
			
			NickName xxNickName = new NickName();

			// Id must be an integer; a missing or malformed value makes int.Parse throw and stops
			// the whole Parse, leaving earlier rows in place.
			xxNickName.Id = int.Parse(xxeNickName.GetAttribute("Id"));
			// Name is stored as the raw attribute text, with no trimming or check for emptiness.
			xxNickName.Name = xxeNickName.GetAttribute("Name");

            NickNameNodeList.Add(xxNickName);
        }
    }
    public System.Collections.Generic.List<NickName> GetNickNameList()
    {	
        return NickNameNodeList;
    }

    public void ParseAINamePrefixNode(System.Xml.XmlNode node)
    {
        if (node == null)
        {
            return;
        }

		// 取得AINamePrefix根节点Nodes
		XmlNodeList xxnlAINamePrefix = node.ChildNodes;

        if ((xxnlAINamePrefix == null) || (xxnlAINamePrefix.Count == 0))
        {
            return;
        }

        // Same rule as the nickname list: each section replaces the list rather than appending to
        // it.
        AINamePrefixNodeList = new System.Collections.Generic.List<AINamePrefix>();
		for (int xxiAINamePrefix = 0; xxiAINamePrefix < xxnlAINamePrefix.Count; xxiAINamePrefix++)
		{
			if (xxnlAINamePrefix[xxiAINamePrefix].GetType().Equals(typeof(XmlElement)) == false) 
			{
				continue;
			}
			
			XmlElement xxeAINamePrefix = (XmlElement)xxnlAINamePrefix[xxiAINamePrefix];
			
			AINamePrefix xxAINamePrefix = new AINamePrefix();

			xxAINamePrefix.Id = int.Parse(xxeAINamePrefix.GetAttribute("Id"));
			xxAINamePrefix.Prefix = xxeAINamePrefix.GetAttribute("Prefix");

            AINamePrefixNodeList.Add(xxAINamePrefix);
        }
    }
    public System.Collections.Generic.List<AINamePrefix> GetAINamePrefixList()
    {	
        return AINamePrefixNodeList;
    }

    public void ParseAINameSuffixNode(System.Xml.XmlNode node)
    {
        if (node == null)
        {
            return;
        }

		// 取得AINameSuffix根节点Nodes
		XmlNodeList xxnlAINameSuffix = node.ChildNodes;

        if ((xxnlAINameSuffix == null) || (xxnlAINameSuffix.Count == 0))
        {
            return;
        }

        AINameSuffixNodeList = new System.Collections.Generic.List<AINameSuffix>();
		for (int xxiAINameSuffix = 0; xxiAINameSuffix < xxnlAINameSuffix.Count; xxiAINameSuffix++)
		{
			if (xxnlAINameSuffix[xxiAINameSuffix].GetType().Equals(typeof(XmlElement)) == false) 
			{
				continue;
			}
			
			XmlElement xxeAINameSuffix = (XmlElement)xxnlAINameSuffix[xxiAINameSuffix];
			
			AINameSuffix xxAINameSuffix = new AINameSuffix();

			// For a child such as <s Id="4" Suffix="x"/> the row gets Id 4 and Suffix "x"; the
			// child's element name is never checked.
			xxAINameSuffix.Id = int.Parse(xxeAINameSuffix.GetAttribute("Id"));
			xxAINameSuffix.Suffix = xxeAINameSuffix.GetAttribute("Suffix");

            AINameSuffixNodeList.Add(xxAINameSuffix);
        }
    }
    public System.Collections.Generic.List<AINameSuffix> GetAINameSuffixList()
    {	
        return AINameSuffixNodeList;
    }
	
	[ProtoContract]
	public class NickName{

		[ProtoMember(1)]
		public int Id;
		
		[ProtoMember(2)]
		public string Name;
	}
	
	[ProtoContract]
	public class AINamePrefix{

		[ProtoMember(1)]
		public int Id;
		
		[ProtoMember(2)]
		public string Prefix;
	}
	
	[ProtoContract]
	public class AINameSuffix{

		[ProtoMember(1)]
		public int Id;
		
		[ProtoMember(2)]
		public string Suffix;
	}
}
