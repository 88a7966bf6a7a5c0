/*
 * Builds small NGUI screen parts by hand, steps them with EngineHost at 30 frames a second and
 * checks sprite names, positions, active flags, input axes and released textures. Run turns
 * seconds into a whole number of 1/30 s frames, and Child makes named children because the asserts
 * find objects by name. Each test resets the engine host before and after. The notice test also
 * clears the shared broadcast list first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The screens' own parts run in-process: numbers, tips, joysticks, camera views, action queues, skill items.
public class ScreenTests
{
    static void Run(float seconds)
    {
        // Math.Round makes 0.1 s three frames, 0.4 s twelve and 1.5 s forty-five.
        for (int i = 0; i < Math.Round(seconds * 30); i++)
        {
            EngineHost.Frame(1f / 30);
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    [Fact]
    public void NumberShowsEachDigitCentred()
    {
        EngineHost.Reset();
        GameObject root = new GameObject("GameObj_CountDown");
        for (int i = 0; i < 3; i++)
        {
            Child(root, "SpriteNum" + i).AddComponent<UISprite>();
        }
        UINumber number = root.AddComponent<UINumber>();
        // SpriteNum0 is the units digit, SpriteNum1 the tens and SpriteNum2 the hundreds.
        Func<int, UISprite> digit = i => root.transform.Find("SpriteNum" + i).GetComponent<UISprite>();

        number.Number = 105;
        Assert.Equal(new[] { "Num1", "Num0", "Num5" }, new[] { digit(2).spriteName, digit(1).spriteName, digit(0).spriteName });
        // Three digits spaced 99 apart and centred on zero give -99, 0 and 99 in reading order.
        Assert.Equal(new[] { -99f, 0f, 99f }, new[] { digit(2).transform.localPosition.x, digit(1).transform.localPosition.x, digit(0).transform.localPosition.x });

        number.Number = 12;
        // With two digits the hundreds sprite is hidden and the other two move to ±49.5, half the
        // 99 spacing either side of zero.
        Assert.False(digit(2).gameObject.activeSelf);
        Assert.Equal(new[] { "Num1", "Num2" }, new[] { digit(1).spriteName, digit(0).spriteName });
        Assert.Equal(new[] { -49.5f, 49.5f }, new[] { digit(1).transform.localPosition.x, digit(0).transform.localPosition.x });
        EngineHost.Reset();
    }

    [Fact]
    public void ActionTipStaysItsFullTimeWhenItFollowsAnEarlierOne()
    {
        EngineHost.Reset();
        BaseUI match = new GameObject("uimatch").AddComponent<BaseUI>();
        UISprite sprite = Child(match.gameObject, "Sprite_ActTip").AddComponent<UISprite>();
        sprite.gameObject.AddComponent<UIPlayTween>();
        UIActTip tip = new UIActTip(new MatchUINode { GameObj_ActTip = match.gameObject, Sprite_ActTip = sprite }, match);

        tip.ShowTip(1);
        Run(0.4f);
        tip.ShowTip(2);
        // The second tip started 0.4 s after the first; 0.3 s after it the tip must still show
        // text_2, and by 0.7 s after it the tip must be gone.
        Run(0.3f);
        Assert.True(sprite.gameObject.activeSelf);
        Assert.Equal("text_2", sprite.spriteName);
        Run(0.4f);
        Assert.False(sprite.gameObject.activeSelf);
        EngineHost.Reset();
    }

    [Fact]
    public void SingleAxisJoysticksFollowTheKeys()
    {
        EngineHost.Reset();
        List<string> errors = new List<string>();
        // Logged exceptions are collected so the test also fails when a stick throws while
        // running.
        Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Exception) errors.Add(text); };
        GameObject free = new GameObject("GameObj_JoyStick");
        // Both sticks are built inactive so their components first start up on SetActive(true),
        // with their children and UIWidget already in place.
        free.SetActive(false);
        Child(free, "Stick");
        Child(free, "JoyStickBg");
        free.AddComponent<UIWidget>();
        NGUIJoystick stick = free.AddComponent<NGUIJoystick>();
        stick.axesToUse = Joystick.AxisOption.OnlyHorizontal;
        stick.horizontalAxisName = "FreeHorizontal";
        GameObject fix = new GameObject("GameObj_JoyStickFix");
        fix.SetActive(false);
        Child(fix, "StickFix");
        Child(fix, "JoyStickFixBg");
        Child(fix, "JoyStickFixArrow");
        fix.AddComponent<UIWidget>();
        NGUIJoystickFix fixStick = fix.AddComponent<NGUIJoystickFix>();
        fixStick.axesToUse = Joystick.AxisOption.OnlyVertical;
        fixStick.verticalAxisName = "FixVertical";
        free.SetActive(true);
        fix.SetActive(true);

        // D drives the free stick's horizontal axis and W the second stick's vertical axis; each
        // stick uses only its one axis.
        Input.SetKey(KeyCode.D, true);
        Input.SetKey(KeyCode.W, true);
        Run(0.1f);
        Assert.Equal(1f, CrossPlatformInputManager.GetAxis("FreeHorizontal"));
        Assert.Equal(1f, CrossPlatformInputManager.GetAxis("FixVertical"));
        Assert.Empty(errors);
        EngineHost.Reset();
    }

    [Fact]
    public void CameraViewReleasesItsRenderTextureWhenSetAgainAndWhenDestroyed()
    {
        EngineHost.Reset();
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        CameraUITexture view = new GameObject("Texture_Preview").AddComponent<CameraUITexture>();
        view.mCamera = camera;
        Run(0.1f);
        RenderTexture first = camera.targetTexture;
        view.SetCamera(camera);
        RenderTexture second = camera.targetTexture;
        Run(0.1f);
        // Unity's == treats a destroyed texture as null, so first must compare as null after
        // SetCamera while second is still live.
        Assert.True(first == null && second != null);
        // Destroy is deferred, so the frames after it let the view's teardown run before second is
        // checked.
        UnityEngine.Object.Destroy(view.gameObject);
        Run(0.1f);
        Assert.True(second == null);
        EngineHost.Reset();
    }

    [Fact]
    public void StoppedActionQueueIsNoLongerPlaying()
    {
        EngineHost.Reset();
        UIActionManager actions = new UIActionManager(new GameObject("ui").AddComponent<BaseUI>());
        int ran = 0;
        actions.AddAction(() => ran++, 1f);
        actions.AddAction(() => ran++, 1f);
        actions.Play();
        actions.Stop();
        Assert.False(actions.Playing);
        // 1.5 s is longer than the 1 s each action was added with, and the count stays at 1, so
        // the queue did no more work after Stop.
        Run(1.5f);
        Assert.Equal(1, ran);
        EngineHost.Reset();
    }

    [Fact]
    public void SkillItemWithoutAConfigNoLongerOpensTheSkillItShowedBefore()
    {
        EngineHost.Reset();
        // The game config is loaded first so skill 101 can be looked up by SetItemInfo.
        GameCfg.GameConfig.Load();
        GameObject item = new GameObject("Item_RoleCenterSkillItem");
        item.AddComponent<UIRefrence>();
        GameObject button = Child(item, "Button_OnClick");
        Child(button, "Sprite_SkillIcon").AddComponent<UISprite>();
        Child(button, "Sprite_OnDoom").AddComponent<UISprite>();
        RoleCenterSkillItem skill = item.AddComponent<RoleCenterSkillItem>();

        skill.SetItemInfo(101);
        Assert.Equal("101", button.GetComponent<GiantUIButton>().Val);
        // 999 has no config here, so the button's value must be cleared rather than left at 101.
        skill.SetItemInfo(999);
        Assert.Equal("", button.GetComponent<GiantUIButton>().Val);
        EngineHost.Reset();
    }

    [Fact]
    public void SystemNoticeHiddenWhilePlayingShowsTheNextBroadcastWhenOpenedAgain()
    {
        EngineHost.Reset();
        List<string> broadcasts = Singleton<MatchData>.Instance.broadcastList;
        // The list lives on a shared singleton, so it is emptied to keep broadcasts from earlier
        // tests off the label.
        broadcasts.Clear();
        GameObject window = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("ui/uisystemnotice"));
        UISystemNotice notice = window.AddComponent<UISystemNotice>();
        UILabel label = window.transform.Find("GameObj_Notice/GameObj_NoticeTween/Label_Notice").GetComponent<UILabel>();
        broadcasts.Add("first");
        notice.Open();
        Run(1f);
        window.SetActive(false); // UIManager.HideAllPop when another main screen opens
        broadcasts.Add("second");
        window.SetActive(true);
        // Opened again after being hidden, the notice must switch to the newly queued broadcast
        // within a few frames.
        notice.Open();
        Run(0.1f);
        Assert.Equal("second", label.text);
        EngineHost.Reset();
    }
}
