/*
 * Loads the game's configuration tables, keeps one static instance of each, and answers lookups
 * over them. Tables come either from text assets by name (LoadAllConfig) or from zlib-compressed
 * .res bundles (Load), whose single record is unpacked by ParseByte and routed to ParseXml or
 * ParseBinXml. Both parsers replace the static properties, so lookups must run only after loading.
 * The lookup dictionaries are built lazily from whatever config was loaded at first use and are
 * never reset, so a later reload does not reach them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using zlib;
using ProtoBuf;
using System.IO;

/// <summary>
/// 配置管理类
/// </summary>
public class ConfigManager
{
    #region 各种属性配置
    /// <summary>
    /// 角色属性配置
    /// </summary>
    public static RoleAttrConfig roleAttrConfig { get; private set; }
    /// <summary>
    /// 属性大加成配置
    /// </summary>
    public static RoleBigAttrConfig roleBigAttrConfig { get; private set; }
    /// <summary>
    /// 属性小加成配置
    /// </summary>
    public static RoleSmallAttrConfig roleSmallAttrConfig { get; private set; }
    /// <summary>
    /// 玩家等级配置表
    /// </summary>
    public static PlayerLevelConfig playerLevelConfig { get; private set; }
    /// <summary>
    /// 动作配置
    /// </summary>
    public static AnimationConfig animationConfig { get; private set; }
    /// <summary>
    /// 消息配置
    /// </summary>
    public static NoticeConfig noticeConfig { get; private set; }
    /// <summary>
    /// 随机名字
    /// </summary>
    public static RandomNameConfig randomNameConfig { get; private set; }
    /// <summary>
    /// 新手指引坐标配置
    /// </summary>
    public static NewGuideCoordConfig newGuideCoordConfig { get; private set; }
    /// <summary>
    /// 新手指引步骤配置
    /// </summary>
    public static NewGuideStepConfig newGuideStepConfig { get; private set; }
    /// <summary>
    /// 技能配置
    /// </summary>
    public static SkillConfig skillConfig { get; private set; }
    /// <summary>
    /// 技能按钮配置
    /// </summary>
    public static SkillBtnConfig skillBtnConfig { get; private set; }
    #endregion
    /// <summary>
    /// currCount rises once per parsed .res callback; allCount is every entry listed under
    /// common/config, .res or not, and the two together serve as a progress measure.
    /// </summary>
    public static int currCount = 0;
    public static int allCount = 0;

    /// <summary>
    /// Lazy caches keyed by position (then level for the nested ones) or by level; null means not
    /// built yet.
    /// </summary>
    static Dictionary<int, RoleAttrConfig> roleAttrConfigDic;
    static Dictionary<int, Dictionary<int, RoleBigAttrConfig>> roleBigAttrConfigDic;
    static Dictionary<int, Dictionary<int, RoleSmallAttrConfig>> roleSmallAttrConfigDic;
    static Dictionary<int, PlayerLevelConfig.LvExp> playerLevelConfigDic;

    /// <summary>
    /// Built on first call from roleAttrConfig's rows keyed by Pos. Dictionary.Add throws on a
    /// duplicate Pos, and the partly filled dictionary then stays cached because the field is
    /// already assigned.
    /// </summary>
    public static Dictionary<int, RoleAttrConfig> RoleAttrConfigDic()
    {
        if (roleAttrConfigDic == null)
        {
            roleAttrConfigDic = new Dictionary<int, RoleAttrConfig>();
            // Throws if roleAttrConfig has not been loaded; an empty list leaves an empty
            // dictionary cached for good.
            if (roleAttrConfig.GetList() != null)
            {
                List<RoleAttrConfig> list = new List<RoleAttrConfig>();
                list.AddRange(roleAttrConfig.GetList());
                for (int i = 0; i < list.Count; i++)
                {
                    roleAttrConfigDic.Add(list[i].Pos, list[i]);
                }
            }

        }
        return roleAttrConfigDic;
    }

    /// <summary>
    /// 根据职业获取配置
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static RoleAttrConfig GetRoleAttrConfigById(int pos)
    {
        RoleAttrConfig tempConfig = null;
        Dictionary<int, RoleAttrConfig> tempDic = RoleAttrConfigDic();
        if (tempDic != null)
        {
            if (tempDic.ContainsKey(pos))
            {
                tempConfig = tempDic[pos];
            }
        }
        return tempConfig;
    }

    /// <summary>
    /// Groups rows by pos, then by level: rows (pos 1, lv 1), (pos 1, lv 2), (pos 2, lv 1) give {1:
    /// {1, 2}, 2: {1}}. A repeated pos and level pair throws from Add.
    /// </summary>
    public static Dictionary<int, Dictionary<int, RoleBigAttrConfig>> RoleBigAttrConfigDic()
    {
        if (roleBigAttrConfigDic == null)
        {
            roleBigAttrConfigDic = new Dictionary<int, Dictionary<int, RoleBigAttrConfig>>();
            if (roleBigAttrConfig.GetList() != null)
            {
                List<RoleBigAttrConfig> tempList = new List<RoleBigAttrConfig>();
                tempList.AddRange(roleBigAttrConfig.GetList());
                for (int i = 0; i < tempList.Count; i++)
                {
                    if (!roleBigAttrConfigDic.ContainsKey(tempList[i].pos))
                    {
                        roleBigAttrConfigDic[tempList[i].pos] = new Dictionary<int, RoleBigAttrConfig>();
                        roleBigAttrConfigDic[tempList[i].pos].Add(tempList[i].level, tempList[i]);
                    }
                    else
                    {
                        roleBigAttrConfigDic[tempList[i].pos].Add(tempList[i].level, tempList[i]);
                    }
                }
            }

        }
        return roleBigAttrConfigDic;
    }

    /// <summary>
    /// 根据等级获取大属性加成
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static RoleBigAttrConfig GetBigAttr(int pos, int lv)
    {
        Dictionary<int, Dictionary<int, RoleBigAttrConfig>> tempDic = RoleBigAttrConfigDic();
        RoleBigAttrConfig tempConfig = null;
        if (tempDic != null)
        {
            // Checking both keys makes a missing position or a missing level return null rather
            // than throw.
            if (tempDic.ContainsKey(pos) && tempDic[pos].ContainsKey(lv))
            {
                tempConfig = tempDic[pos][lv];
            }
        }
        return tempConfig;
    }

    /// <summary>
    /// Same two-level pos and level grouping as RoleBigAttrConfigDic, applied to the small
    /// attribute rows.
    /// </summary>
    public static Dictionary<int, Dictionary<int, RoleSmallAttrConfig>> RoleSmallAttrConfigDic()
    {
        if (roleSmallAttrConfigDic == null)
        {
            roleSmallAttrConfigDic = new Dictionary<int, Dictionary<int, RoleSmallAttrConfig>>();
            if (roleSmallAttrConfig.GetList() != null)
            {
                List<RoleSmallAttrConfig> tempList = new List<RoleSmallAttrConfig>();
                tempList.AddRange(roleSmallAttrConfig.GetList());
                for (int i = 0; i < tempList.Count; i++)
                {
                    if (!roleSmallAttrConfigDic.ContainsKey(tempList[i].pos))
                    {
                        roleSmallAttrConfigDic[tempList[i].pos] = new Dictionary<int, RoleSmallAttrConfig>();
                        roleSmallAttrConfigDic[tempList[i].pos].Add(tempList[i].level, tempList[i]);
                    }
                    else
                    {
                        roleSmallAttrConfigDic[tempList[i].pos].Add(tempList[i].level, tempList[i]);
                    }
                }
            }

        }
        return roleSmallAttrConfigDic;
    }

    /// <summary>
    /// 根据等获取小数值增量
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static RoleSmallAttrConfig GetSmallAttr(int pos, int lv)
    {
        Dictionary<int, Dictionary<int, RoleSmallAttrConfig>> tempDic = RoleSmallAttrConfigDic();
        RoleSmallAttrConfig tempConfig = null;
        if (tempDic != null)
        {
            if (tempDic.ContainsKey(pos) && tempDic[pos].ContainsKey(lv))
            {
                tempConfig = tempDic[pos][lv];
            }
        }
        return tempConfig;
    }


    /// <summary>
    /// Keyed by LV; a repeated level throws from Add.
    /// </summary>
    public static Dictionary<int, PlayerLevelConfig.LvExp> PlayerLevelConfigDic()
    {
        if (playerLevelConfigDic == null)
        {
            playerLevelConfigDic = new Dictionary<int, PlayerLevelConfig.LvExp>();
            if (playerLevelConfig.GetLvExpList() != null)
            {
                List<PlayerLevelConfig.LvExp> tempList = new List<PlayerLevelConfig.LvExp>();
                tempList.AddRange(playerLevelConfig.GetLvExpList());
                for (int i = 0; i < tempList.Count; i++)
                {
                    playerLevelConfigDic.Add(tempList[i].LV, tempList[i]);
                }
            }

        }
        return playerLevelConfigDic;
    }

    public static PlayerLevelConfig.LvExp GetPlayerLevelConfigByLev(int lv)
    {
        PlayerLevelConfig.LvExp tempLvExp = null;
        Dictionary<int, PlayerLevelConfig.LvExp> playerLevelDic = PlayerLevelConfigDic();
        if (playerLevelDic != null)
        {
            if (playerLevelDic.ContainsKey(lv))
            {
                tempLvExp = playerLevelDic[lv];
            }
        }
        return tempLvExp;
    }

    /// <summary>
    /// Caches split HandleType arrays per animation id, filled one id at a time on demand.
    /// </summary>
    static Dictionary<int, string[]> AnimationConfigDic = new Dictionary<int, string[]>();
    //获取动作类型
    public static string[] GetAnimationType(int animationId)
    {
        if (AnimationConfigDic.ContainsKey(animationId))
        {
            return AnimationConfigDic[animationId];
        }
        // On a miss the list is scanned linearly and the first row with that ID wins. Unknown ids
        // return null without being cached, so they are rescanned on every call; a null list
        // throws here.
        List<AnimationConfig> typeList = animationConfig.GetList();
        foreach (var animation in typeList)
        {
            if (animation.ID == animationId)
            {
                // A HandleType of "a;b" becomes {"a", "b"}; a trailing ';' adds an empty last
                // element.
                AnimationConfigDic[animationId] = animation.HandleType.Split(';');
                return AnimationConfigDic[animationId];
            }

        }
        return null;
    }

    /// <summary>
    /// 随机名字
    /// </summary>
    private static Dictionary<int, RandomNameConfig.NickName> randomNickNameDic;

    /// <summary>
    /// 加载随机名字
    /// </summary>
    /// <returns></returns>
    public static Dictionary<int, RandomNameConfig.NickName> RandomNickNameDic()
    {
        // This dictionary stays null while the nickname list is null, so a later call tries again;
        // a repeated Id keeps the last row.
        if (randomNickNameDic == null)
        {
            if (randomNameConfig.GetNickNameList() != null)
            {
                randomNickNameDic = new Dictionary<int, RandomNameConfig.NickName>();
                List<RandomNameConfig.NickName> tempList = new List<RandomNameConfig.NickName>();
                tempList.AddRange(randomNameConfig.GetNickNameList());
                for (int i = 0; i < tempList.Count; i++)
                {
                    randomNickNameDic[tempList[i].Id] = tempList[i];
                }
            }

        }
        return randomNickNameDic;
    }

    /// <summary>
    /// 获取随机名字
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetRandomNickName()
    {
        string ret = string.Empty;
        if (randomNameConfig.GetNickNameList() != null)
        {
            // The int overload of Random.Range excludes its upper bound, so the index runs 0 to
            // Count - 1.
            ret = randomNameConfig.GetNickNameList()[UnityEngine.Random.Range(0, randomNameConfig.GetNickNameList().Count)].Name;
        }


        return ret;
    }

    /// <summary>
    /// 获取Npc名字
    /// </summary>
    /// <param name="npcId"></param>
    /// <returns></returns>
    public static string GetNPCName(int playerId, int id)
    {
        string ret = string.Empty;
        List<RandomNameConfig.NickName> tempList = new List<RandomNameConfig.NickName>();
        if (randomNameConfig.GetNickNameList() == null)
        {
            Debuger.Log("---->>> GetNPCName  error !!!  randomNameConfig.GetList() == null ");
            return ret;
        }
        tempList.AddRange(randomNameConfig.GetNickNameList());
        //随机名字总数 随机8等分
        int playerNum = 8; // playerId = 0 - 7
        // Splits the names into 8 slices of randomNum each, leaving the Count % 8 remainder
        // unused. A player normally takes the slice after its own index: with 80 names, playerId 2
        // gets 30 to 39.
        int randomNum = tempList.Count / playerNum;
        int StartIndex = randomNum * (playerId + 1);
        int EndIndex = randomNum * (playerId + 2);
        // A slice reaching the next-to-last name or beyond falls back to the player's own index:
        // with 80 names, playerId 6 goes from 70..80 to 60..70, and playerId 7 from 80..90 to
        // 70..80.
        if (StartIndex >= EndIndex || EndIndex >= tempList.Count - 1)
        {
            StartIndex = randomNum * playerId;
            EndIndex = randomNum * (playerId + 1);
        }
        // A slice starting at 0 or ending at Count is rejected: with 80 names, playerId 7's 70..80
        // fails and an empty string is returned. Fewer than 8 names gives randomNum 0, which stops
        // here before the modulo.
        if (StartIndex > 0 && EndIndex < tempList.Count)
        {
            // The id picks a fixed offset in the slice: id 23 with randomNum 10 gives offset 3, so
            // playerId 2 gets index 33.
            int tempId = id % randomNum;
            int randIndex = StartIndex + tempId;
            if (tempList.Count > randIndex && randIndex > 0)
            {
                ret = tempList[StartIndex + tempId].Name;
            }
            else
            {
                Debuger.Log("---->>> GetNPCName random error 0000 !!!  ");
            }

        }
        else
        {
            Debuger.Log("---->>> GetNPCName random error !!!  ");
        }
        return ret;
    }

    static Dictionary<int, SkillConfig> skillConfigDic = null;
    /// <summary>
    /// 加载技能配置
    /// </summary>
    /// <returns></returns>
    public static Dictionary<int, SkillConfig> SkillConfigDic()
    {
        // Stays null, and is retried next call, until skillConfig has a list; a repeated Id keeps
        // the later row.
        if (skillConfigDic == null && skillConfig.GetList() != null)
        {
            skillConfigDic = new Dictionary<int, SkillConfig>();
            List<SkillConfig> tempList = new List<SkillConfig>();
            tempList.AddRange(skillConfig.GetList());
            for (int i = 0; i < tempList.Count; i++)
            {
                skillConfigDic[tempList[i].Id] = tempList[i];
            }
        }
        return skillConfigDic;
    }

    /// <summary>
    /// 根据Id 获取技能
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static SkillConfig GetSkillConfigById(int id)
    {
        SkillConfig retConfig = null;
        Dictionary<int, SkillConfig> tempSkillDic = SkillConfigDic();
        if (tempSkillDic != null && tempSkillDic.ContainsKey(id))
        {
            // Reading the field gives the same dictionary SkillConfigDic just returned.
            retConfig = skillConfigDic[id];
        }
        return retConfig;
    }

    /// <summary>
    /// 根据位置 状态 获得玩家技能
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="status"></param>
    /// <returns></returns>
    public static SkillConfig[] GetPlayerSkill(int pos, int status)
    {
        // The first button row matching both Pos and Status is used; no match returns null rather
        // than an array.
        List<SkillBtnConfig> tempList = skillBtnConfig.GetList();
        SkillConfig[] ret = new SkillConfig[3];
        SkillBtnConfig tempSBC = null;
        //查询位置状态符合的 技能配置
        foreach (SkillBtnConfig temp in tempList)
        {
            if (temp.Pos == pos && temp.Status == status)
            {
                tempSBC = temp;
                break;
            }
        }
        if (tempSBC == null )
        {
            return null;
        }
        // A slot is null when its button's skill id is not in the skill table.
        ret[0] = GetSkillConfigById(tempSBC.Btn1);
        ret[1] = GetSkillConfigById(tempSBC.Btn2);
        ret[2] = GetSkillConfigById(tempSBC.Btn3);
        return ret;
    }

    #region 加载

    /// <summary>
    /// onFinishLoad is called once every .res load has been started, without waiting for their
    /// callbacks.
    /// </summary>
    public static void Load(Action onFinishLoad)
    {
        List<LocalVersion.ResInfo> list = ResmgrNative.Instance.verLocal.GetResInfoList("common/config");
        ResmgrNative.Instance.taskState.Clear();
        allCount = list.Count;
        foreach (LocalVersion.ResInfo info in list)
        {
            // IndexOf accepts ".res" anywhere in the name, not only as a suffix.
            if (info.FileName.IndexOf(".res") != -1)
            { 
                Action<byte[], string> complete = delegate(byte[] allByte, string tag)
                {
                    MemoryStream ms = new MemoryStream(allByte);
                    zlib.ZInputStream zipInputStream = new zlib.ZInputStream(ms);
                    // The first 4 decompressed bytes come before the record and are consumed so
                    // ParseByte starts at the name length.
                    byte[] countByte = new byte[4];
                    zipInputStream.read(countByte, 0, 4);
					int readLen = 0;
					List<byte> tempBytesList = new List<byte>();
					byte[] readByte = new byte[4096];
					List<byte> tempList = new List<byte>();
					// Only the first readLen bytes of each 4096-byte chunk are kept, so a short
					// final read adds no stale bytes.
					while ((readLen = zipInputStream.read(readByte, 0, 4096)) > 0)
					{
						tempList.AddRange(readByte);
						tempBytesList.AddRange(tempList.GetRange(0, readLen));
						tempList.Clear();
					}
				
                    ParseByte(tempBytesList);
					currCount++;
					
					zipInputStream.Close();
					ms.Dispose();
                };
                info.BeginLoadBytes(complete);
            }
        }
        if (onFinishLoad != null)
        {
            onFinishLoad();
        }
    }

    public static void LoadAllConfig()
    {
        // Each name is both the asset path and the ParseXml switch key, so it must match a case
        // there exactly. If GetObj returns nothing usable as a TextAsset, textAsset.text throws.
        string[] names = {
		    "RandomNameConfig",
		    "AnimationConfig",
		    "PlayerLevelConfig",
		    "RoleAttrConfig",
		    "RoleBigAttrConfig",
		    "RoleSmallAttrConfig",
		    "NoticeConfig",
		    "NewGuideCoordConfig",
		    "NewGuideStepConfig",
            "SkillConfig",
            "SkillBtnConfig"
	    };
        for (int i = 0; i < names.Length; i++)
        {
            TextAsset textAsset = Singleton<ResMgr>.Instance.GetObj("config/" + names[i], true) as TextAsset;
            ParseXml(names[i], textAsset.text);
        }
        UnSafeTextCheck.LoadTextRes();
    }

    /// <summary>
    /// 解析字节流
    /// </summary>
    static void ParseByte(List<byte> DataList)
    {
		// Layout: 4-byte length, UTF-8 name, 4-byte length, content. A 9-byte name puts the
		// content length at offset 13 and the content at 17. BitConverter reads in the machine's
		// byte order.
		int index = 0;
        int len = 0;
		len = BitConverter.ToInt32(DataList.GetRange(index, 4).ToArray(), 0);
		index += 4;
		byte[] valueByte = DataList.GetRange(index, len).ToArray();
		string fileName = System.Text.Encoding.UTF8.GetString(valueByte);
        index += valueByte.Length;

        len = BitConverter.ToInt32(DataList.GetRange(index, 4).ToArray(), 0);
		index += 4;
		byte[] contentByte = DataList.GetRange(index, len).ToArray();
        index += contentByte.Length;

		// The content is decoded as text even when binary; only the XML branch uses that string.
		string xml = System.Text.Encoding.UTF8.GetString(contentByte);
        Debuger.Log("---->> fileName  :  " + fileName, LogColor.Green);
		//根据后缀判断配置是否bin结尾，如果是则按照bin结尾进行反序列化，
		//否则按照普通xml反序列化
		if(fileName.Contains(".bin.xml"))
		{
			ParseBinXml(fileName, contentByte);
		}
		else
		{
			ParseXml(fileName, xml);
		}
		
    }
	
    /// <summary>
    /// 解析二进制xml数据 
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="xml"></param>
    static void ParseBinXml(string fileName, byte[] xml)
    {
        // Matches the whole file name; only lineup.bin.xml fills a config, and other names have no
        // effect.
        switch (fileName)
        {
            case "lineup.bin.xml":
				roleAttrConfig = ProtoDeserialize<RoleAttrConfig>(xml);
                break;
        }
    }
    /// <summary>
    /// After protobuf deserialization, Parse(null) runs; the shown overrides return at once on a
    /// null node, leaving the deserialized fields intact.
    /// </summary>
    private static T ProtoDeserialize<T>(byte[] xml) where T : BaseConfig
    {
        MemoryStream ms = new MemoryStream(xml);
        T t = Serializer.Deserialize<T>(ms);
		t.Parse(null);
		ms.Flush();
		ms.Dispose();
        Debuger.Log(" ok time " + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss fff"), LogColor.Green);
        return t;
    }
    /// <summary>
    /// 解析xml
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="xml"></param>
    static void ParseXml(string fileName, string xml)
    {
        // These two names are skipped before any XML parsing; the comparison is exact and
        // case-sensitive.
        if (fileName == "camera" || fileName == "randomName")
        {
            return;
        }
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        // If there is no root element named Config, rootNode is null and the shown Parse overrides
        // leave their lists null.
        XmlNode rootNode = doc.SelectSingleNode("Config");

        // Each case swaps in a fresh instance, discarding any earlier data for that name; names
        // with no case are parsed and dropped.
        switch (fileName)
        {
            case "RoleAttrConfig":
                roleAttrConfig = new RoleAttrConfig();
                roleAttrConfig.Parse(rootNode);
                break;
            case "RoleBigAttrConfig":
                roleBigAttrConfig = new RoleBigAttrConfig();
                roleBigAttrConfig.Parse(rootNode);
                break;
            case "RoleSmallAttrConfig":
                roleSmallAttrConfig = new RoleSmallAttrConfig();
                roleSmallAttrConfig.Parse(rootNode);
                break;
            case "PlayerLevelConfig":
                playerLevelConfig = new PlayerLevelConfig();
                playerLevelConfig.Parse(rootNode);
                break;
            case "AnimationConfig":
                animationConfig = new AnimationConfig();
                animationConfig.Parse(rootNode);
                break;
            case "NoticeConfig":
                noticeConfig = new NoticeConfig();
                noticeConfig.Parse(rootNode);
                break;
            case "RandomNameConfig":
                randomNameConfig = new RandomNameConfig();
                randomNameConfig.Parse(rootNode);
                break;
            case "NewGuideCoordConfig":
                newGuideCoordConfig = new NewGuideCoordConfig();
                newGuideCoordConfig.Parse(rootNode);
                break;
            case "NewGuideStepConfig":
                newGuideStepConfig = new NewGuideStepConfig();
                newGuideStepConfig.Parse(rootNode);
                break;
            case "SkillConfig":
                skillConfig = new SkillConfig();
                skillConfig.Parse(rootNode);
                break;
            case "SkillBtnConfig":
                skillBtnConfig = new SkillBtnConfig();
                skillBtnConfig.Parse(rootNode);
                break;
        }
        doc = null;
    }
    #endregion
}
