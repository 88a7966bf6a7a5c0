/*
 * Checks that config packs and asset bundles load to the same results as the project's resources.
 * The config test needs Load to call its callback before returning, since finished is read right
 * after. The bundle test sets the global useBundle flag and restores it in finally so other tests
 * keep loading from Resources.
 */
using UnityEngine;
using Xunit;

public class PackTests
{
    [Fact]
    public void ConfigPacksListedByTheLocalVersionAreUnpackedAndParsed()
    {
        // currCount is static, so it is zeroed before Load counts it up towards allCount.
        ConfigManager.currCount = 0;
        bool finished = false;
        ConfigManager.Load(() => finished = ConfigManager.currCount == ConfigManager.allCount);
        Assert.True(finished);
        Assert.True(ConfigManager.allCount > 0);
        Assert.Equal(ConfigManager.allCount, ConfigManager.currCount);
        Assert.NotNull(ConfigManager.noticeConfig.GetByID(1));
    }

    [Fact]
    public void BundlePathLoadsTheSameAssetsAsResources()
    {
        GlobalCfg.useBundle = true;
        try
        {
            ResMgr res = new ResMgr();
            res.Init();
            Assert.Equal(((TextAsset)Resources.Load("config/camera")).text, ((TextAsset)res.GetObj("config/camera")).text);
            Assert.IsType<GameObject>(res.GetObj("ui/uilogin"));
            // A path with no asset gives null rather than throwing.
            Assert.Null(res.GetObj("ui/nosuch"));
        }
        finally
        {
            GlobalCfg.useBundle = false;
        }
    }
}
