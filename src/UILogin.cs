/*
 * Login screen. On first awake it wires its buttons, opens the notice popup (whose close path
 * leads to SDK login), and fills the version, nickname and account fields. Each time it opens it
 * consumes the GameData.ReLogin flag once, closes any new-guide popup and calls the P2P and
 * microphone init routines. Starting a game checks the nickname against the sensitive-word filter,
 * stores it, and then goes one of two ways: players who finished the new guide resume through
 * RetLastLoginGSInfo, while the rest go directly to Login_2 with a loading message.
 */
using UnityEngine;
using TsiU;
using DG.Tweening;

public class UILogin : BaseUI
{
    private loginUINode node;

    protected override void OnAwake()
    {
        Init();
        UpdateUI();
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        Debuger.Log("UILogin:  OnOpen " + Singleton<GameData>.Instance.ReLogin, LogColor.e_BrightGreenColor);
        if (Singleton<GameData>.Instance.ReLogin)
        {
            // The flag is cleared before calling SDK login, so a later OnOpen without a new
            // relogin request does not log in again.
            Singleton<GameData>.Instance.ReLogin = false;

            Singleton<GameModule>.Instance.SDKLogin();

        }
        Singleton<UIManager>.Instance.CloseUI<UINewGuide>();
        P2PWorkUpdate.instance.Init();
        MicPhoneCenter.instance.DegisterMic();
    }

    private void Init()
    {
        node = new loginUINode();
        node.InitListen(this.transform);
        node.m_Button_StartGame.onClick = OnStartGameClick;
        node.m_Button_MyCenter.onClick = OnCenterClick;
        node.m_Button_RandomName.onClick = OnRndClick;
        node.m_Button_SwitchUser.onClick = OnSwitchClick;

        // The notice is opened only from Init, so it appears once per created login screen, not on
        // every reopen.
        Singleton<UIManager>.Instance.OpenUI<UIGameNotice>();

        // Different cool times on the two buttons throttle repeated clicks. Start game gets the
        // longer one because it triggers login requests.
        node.m_Button_StartGame.CoolTime = 2f;
        node.m_Button_MyCenter.CoolTime = 1f;
    }

    private void UpdateUI()
    {
        // The two version strings are joined with no separator.
        node.Label_ClientVersionTxt.text = GlobalCfg.Version + GameCfg.GameConfig.Version;
        string nickName = Singleton<PlayerSetting>.Instance.NickName;
        // Only a null nickname is replaced with a random one, which is then saved. An empty string
        // is kept as is.
        if (nickName == null)
        {
            nickName = ConfigManager.GetRandomNickName();
            Singleton<PlayerSetting>.Instance.NickName = nickName;
        }
        node.Input_UserName.value = nickName;
        node.Label_UID.text = Singleton<PlayerSetting>.Instance.Account;
    }

    private void OnSwitchClick(BaseUIButton btn)
    {
        AudioManager.Instance.PlaySoundOnce("ui_closenotice");
        if (GlobalCfg.IsAgent)
            FNSdk.Instance().SwitchUser();
    }

    private void OnRndClick(BaseUIButton btn)
    {
        AudioManager.Instance.PlaySoundOnce("ui_randomname");
        // The random name is saved immediately, so it persists even if the player never presses
        // start.
        node.Input_UserName.value = ConfigManager.GetRandomNickName();
        Singleton<PlayerSetting>.Instance.NickName = node.Input_UserName.value;
    }

    private void OnCenterClick(BaseUIButton btn)
    {
        AudioManager.Instance.PlaySoundOnce("ui_closenotice");
        Singleton<UIManager>.Instance.MsgUI.ShowLoading(string.Empty);
        Singleton<UIManager>.Instance.OpenMain<UIRoleCenter>();
    }

    private void OnStartGameClick(BaseUIButton btn)
    {
        AudioManager.Instance.PlaySoundOnce("ui_closenotice");

        // A rejected name returns before anything is saved, so PlayerSetting keeps its earlier
        // nickname.
        bool isUnSafe = UnSafeTextCheck.IsUnSafe(node.Input_UserName.value);

        if (isUnSafe)
        {
            Singleton<UIManager>.Instance.ShowTip("呢称包含敏感词，请重新设置！");
            return;
        }


        Singleton<PlayerSetting>.Instance.NickName = node.Input_UserName.value;

        // Players who finished the guide resume via the last login server info. Others enter the
        // guide match at once, with background music stopped.
        if (TsiU.TSingleton<NewGuideMgr>.Instance.IsFinishNewGuide)
        {
            Singleton<GameModule>.Instance.RetLastLoginGSInfo();
        }
        else
        {
            Debuger.Log("---->><< *********  NewGuideMgr **************  ");
            Singleton<UIManager>.Instance.MsgUI.ShowLoading("进入比赛中...");
            Singleton<GameModule>.Instance.Login_2();
            AudioManager.Instance.StopSoundBack();
            AudioManager.Instance.PlaySoundOnce("ui_startgame");
        }

    }
}
