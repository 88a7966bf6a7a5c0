/*
 * Loads the shipped game configuration and reads it back through the config readers: notices,
 * random nicknames, player skills and the match camera's scene size. The second test loads the
 * same files under a German culture, whose decimal separator is a comma, and expects the same
 * numbers. It then restores the culture and reloads, so later tests see the values read the usual
 * way.
 */
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using UnityEngine;
using Xunit;

public class ConfigTests
{
    [Fact]
    public void GameConfigLoadsTheShippedConfigsThroughTheirReaders()
    {
        GameCfg.GameConfig.Load();

        Assert.False(string.IsNullOrEmpty(ConfigManager.noticeConfig.GetByID(1).fontDesc));
        string name = ConfigManager.GetRandomNickName();
        Assert.Contains(name, ConfigManager.randomNameConfig.GetNickNameList().Select(n => n.Name));
        UnityEngine.Random.InitState(1);
        // With the seed fixed, 3000 draws must include the last nickname in the list, showing that
        // a draw can land on the final entry.
        Assert.Contains(ConfigManager.randomNameConfig.GetNickNameList().Last().Name, Enumerable.Range(0, 3000).Select(i => ConfigManager.GetRandomNickName()));
        SkillConfig[] skills = ConfigManager.GetPlayerSkill(1, 1);
        Assert.All(skills, s => Assert.NotNull(s));
        UnityEngine.Vector2 size = GameCfg.GameConfig.camera.GetSceneCfg(SceneMgr.MATCH1).GetSceneF2("size", "mode0");
        Assert.True(size.x > 0 && size.y > 0);

        XmlDocument doc = new XmlDocument();
        // A notice element parsed on its own shows that NoticeConfig.Parse reads its attributes
        // straight from the element it is given.
        doc.LoadXml("<Config><notice id=\"9\" buttonName=\"OK\" picDesc=\"banner\" fontDesc=\"text\"/></Config>");
        NoticeConfig notice = new NoticeConfig();
        notice.Parse(doc.DocumentElement);
        Assert.Equal("banner", notice.GetByID(9).picDesc);
    }

    [Fact]
    public void ConfigDecimalsReadTheSameUnderACommaDecimalLocale()
    {
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            GameCfg.GameConfig.Load();
            Assert.Equal(new Vector2(33.2f, 46.2f), GameCfg.GameConfig.camera.GetSceneCfg(SceneMgr.MATCH1).GetSceneF2("size", "mode0"));
            Assert.Contains(ConfigManager.roleBigAttrConfig.GetList(), r => r.attack == 79.2f);

            EngineHost.Reset();
            GameObject window = new GameObject("uinewguide");
            // Kept inactive so the UINewGuide added to it is not brought up; its private
            // ChangeVector3ByStr is reached through reflection and turns the coordinate string of
            // guide entry 2 into a vector.
            window.SetActive(false);
            MethodInfo coords = typeof(UINewGuide).GetMethod("ChangeVector3ByStr", BindingFlags.Instance | BindingFlags.NonPublic);
            string start = ConfigManager.newGuideCoordConfig.GetList().First(c => c.Id == 2).Coord_1;
            Assert.Equal(new Vector3(16.6f, 0f, 14f), (Vector3)coords.Invoke(window.AddComponent<UINewGuide>(), new object[] { start }));
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
            GameCfg.GameConfig.Load();
            EngineHost.Reset();
        }
    }
}
