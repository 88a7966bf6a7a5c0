/*
 * Build-wide settings read once from the text asset "globalcfg" (src/Resources/globalcfg.xml):
 * where the login server is, the client version prefix, the agent (platform SDK) settings and
 * whether assets come from bundles. GameCfg may replace ServerIP/ServerPORT later.
 */
using System.Security;
using Mono.Xml;
using UnityEngine;

public class GlobalCfg
{
    /// <summary>
    /// The whole settings element, for callers that read further children by tag.
    /// </summary>
    public static SecurityElement globalcfg;

    public static string ServerIP;
    public static string ServerPORT;
    public static string Version;
    public static int AgentID;
    public static bool IsAgent;
    public static bool useBundle;
    public static bool useSendSever;

    /// <summary>
    /// Reads the settings: one child element per setting, named in lower case.
    /// </summary>
    static GlobalCfg()
    {
        SecurityParser parser = new SecurityParser();
        parser.LoadXml((Resources.Load("globalcfg") as TextAsset).text);
        globalcfg = parser.ToXml();

        ServerIP = Text("serverip");
        ServerPORT = Text("serverport");
        Version = Text("version");
        int agent;
        AgentID = int.TryParse(Text("agentid"), out agent) ? agent : 0;
        IsAgent = Flag("isagent");
        useBundle = Flag("usebundle");
        useSendSever = Flag("usesendsever");
    }

    private static string Text(string tag)
    {
        SecurityElement child = globalcfg.SearchForChildByTag(tag);
        return child == null || child.Text == null ? string.Empty : child.Text.Trim();
    }

    private static bool Flag(string tag)
    {
        string v = Text(tag).ToLowerInvariant();
        return v == "true" || v == "1";
    }
}
