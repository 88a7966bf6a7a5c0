/*
 * The role-selection screen: three role icons on a DragPageComponent with three dots, the skills
 * of the current role, and enter and close buttons. The selection lives in curTabIndex, which is
 * 0-based. It is mirrored to PlayerSetting.SelectRoleJob and GameModule as a 1-based job id.
 * Opening restores the saved job. The close and enter buttons store the current job and the shown
 * skill ids through SaveSetting. Every page change rebuilds the skill row from RoleAttrConfig.
 * When GameData asks for a game to be continued, opening shows an overlay and calls
 * GameModule.Login_2 after one second.
 */
using UnityEngine;
using System.Collections.Generic;
using message;

public class UIRoleChoose : BaseUI
{
    private RoleChooseUINode ui;
    /// <summary>
    /// Holds the last instance that ran OnAwake. Nothing here clears it on close.
    /// </summary>
    private static UIRoleChoose instance;

    private UIPlayTween playTween;

    private GameObject lightDotObj; // 高亮的点

    private List<GameObject> dotObjList; // 普通的点

    private int curTabIndex; // 当前页数

    private List<RoleChooseIconItem> item_IconList; // 角色图标

    /// <summary>
    /// Keyed by skill id so OnPressSkillItem can check membership. Its keys are what SaveSetting
    /// sends as the selected skills.
    /// </summary>
    private Dictionary<int, RoleChooseSkillItem> item_SkillDic; // 角色技能

    DragPageComponent dragPageComponent;

    /// <summary>
    /// The pending one-second continue-game call. It is kept so it can be cancelled before a new
    /// one is scheduled and when the screen closes.
    /// </summary>
    private LTDescr ld;

    public static UIRoleChoose Instance
    {
        get { return instance; }
        private set { }
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        instance = this;
        ui = new RoleChooseUINode();
        ui.InitListen(transform);

        ui.m_Button_Close.onClick = OnCloseBtnClick;
        ui.m_Button_LeftArrow.onClick = OnLeftArrowClick;
        ui.m_Button_RightArrow.onClick = OnRightArrowClick;
        ui.m_Button_EnterGame.onClick = OnEnterGameClick;

        ui.m_Button_ContioneGame.onClick = OnContinueGame;
        ui.m_Button_CloseContinueGame.onClick = OnCloseContinueGame;

        playTween = GetComponent<UIPlayTween>();

        lightDotObj = ui.GameObj_HighLight;
        dotObjList = new List<GameObject>();
        dotObjList.Add(ui.GameObj_Dark_0);
        dotObjList.Add(ui.GameObj_Dark_1);
        dotObjList.Add(ui.GameObj_Dark_2);

        item_IconList = new List<RoleChooseIconItem>();
        item_IconList.Add(ui.Obj_Item_0_RoleChooseIconItem.AddComponent<RoleChooseIconItem>());
        item_IconList[0].SetUINode(ui.Item_0_RoleChooseIconItem);
        item_IconList.Add(ui.Obj_Item_1_RoleChooseIconItem.AddComponent<RoleChooseIconItem>());
        item_IconList[1].SetUINode(ui.Item_1_RoleChooseIconItem);
        item_IconList.Add(ui.Obj_Item_2_RoleChooseIconItem.AddComponent<RoleChooseIconItem>());
        item_IconList[2].SetUINode(ui.Item_2_RoleChooseIconItem);

        curTabIndex = 0;
        // This runs before RefreshUI, so the first role's skills are built here and then rebuilt
        // once OnOpen restores the saved job.
        SetDot(ref curTabIndex);

        dragPageComponent = ui.Trans_IconItemRoot.GetComponent<DragPageComponent>();
        if (dragPageComponent != null)
            dragPageComponent.changeTransInfo = OnCenter;

        // The continue overlay starts hidden. OnOpen shows it only when a game needs continuing.
        ui.Trans_Contione.gameObject.SetActive(false);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        AudioManager.Instance.PlaySoundOnce("ui_dialogbox", 1f);
        if (playTween != null)
        {
            playTween.resetOnPlay = true;
            playTween.Play(true);
        }

        RefreshUI(); // 更新数据

        // Continuing skips the choice. The overlay appears, and one second later the login call
        // runs without any button press.
        if (Singleton<GameData>.Instance.NeedContinueGame)
        {
            ui.Trans_Contione.gameObject.SetActive(true);
            ui.Label_Loading.text = "继续进入比赛中...";

            Debuger.Log("---->>> 继续比赛-----------------------------  ");
            // Cancelling an earlier pending call stops a repeated open from starting two logins.
            if (ld != null)
                ld.cancel();
            ld = LeanTween.delayedCall(1, delegate()
             {
                 this.ui.Label_Loading.gameObject.SetActive(false);
                 Singleton<GameModule>.Instance.Login_2();
                 AudioManager.Instance.StopSoundBack();
             });
        }
        else
        {
            Debuger.Log("---->>> 新比赛-----------------------------  ");
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
        // Keeps the delayed login from running after the screen has closed.
        if (ld != null)
            ld.cancel();
        IsDestroy = true;
    }

    private void OnCloseContinueGame(BaseUIButton btn)
    {
        // Both close paths store the current choice before closing, as entering the game does.
        SaveSetting();
        AudioManager.Instance.PlaySoundOnce("ui_closenotice", 1f);
        IsDestroy = true;
        Singleton<UIManager>.Instance.CloseUI<UIRoleChoose>();
    }

    /// <summary>
    /// 继续比赛
    /// </summary>
    /// <param name="btn"></param>
    private void OnContinueGame(BaseUIButton btn)
    {
        // Unlike the enter button, this does not call SaveSetting, so it uses whatever job and
        // skill list GameModule already holds.
        Singleton<UIManager>.Instance.MsgUI.ShowLoading("继续进入比赛中...");
        AudioManager.Instance.PlaySoundOnce("ui_startgame", 1f);
        Singleton<GameModule>.Instance.Login_2();
        AudioManager.Instance.StopSoundBack();
    }

    private void OnCloseBtnClick(BaseUIButton btn)
    {
        SaveSetting();
        AudioManager.Instance.PlaySoundOnce("ui_closenotice", 1f);
        IsDestroy = true;
        Singleton<UIManager>.Instance.CloseUI<UIRoleChoose>();
    }

    private void OnLeftArrowClick(BaseUIButton btn)
    {
        AudioManager.Instance.PlaySoundOnce("ui_closenotice", 1f);
        if (dragPageComponent != null)
            dragPageComponent.SetMoveToLeft();
    }

    private void OnRightArrowClick(BaseUIButton btn)
    {
        AudioManager.Instance.PlaySoundOnce("ui_closenotice", 1f);
        if (dragPageComponent != null)
            dragPageComponent.SetMoveToRight();
    }

    private void OnEnterGameClick(BaseUIButton btn)
    {
        SaveSetting();
        AudioManager.Instance.PlaySoundOnce("ui_startgame", 1f);
        Singleton<UIManager>.Instance.MsgUI.ShowLoading("进入比赛中...");
        Singleton<GameModule>.Instance.Login_2();
        AudioManager.Instance.StopSoundBack();
    }

    /// <summary>
    /// 存储玩家选择的角色和天赋技能
    /// </summary>
    private void SaveSetting()
    {
        // Page index 0 to 2 maps to job id 1 to 3.
        int select_job = curTabIndex + 1;
        SelectRole role_job = GameUtil.GetSelectRoleById(select_job);
        Singleton<PlayerSetting>.Instance.SelectRoleJob = curTabIndex + 1;

        Singleton<GameModule>.Instance.SetSelectRoleJob(role_job);
        Debuger.Log("---->>> <<< ********   SaveSetting  job  " + select_job + "   e   " + role_job + "  " + (int)role_job, LogColor.blue);
        List<int> skillIds = new List<int>();
        if (item_SkillDic != null)
            skillIds.AddRange(item_SkillDic.Keys);
        Singleton<GameModule>.Instance.SetSelecSkillList(skillIds);
    }

    public void HideLoading()
    {
        if (ui != null)
            ui.Trans_Contione.gameObject.SetActive(false);
    }

    /// <summary>
    /// 更新界面信息
    /// </summary>
    private void RefreshUI()
    {
        // A value of 0 is treated as no choice yet and is replaced by job 1.
        if (Singleton<PlayerSetting>.Instance.SelectRoleJob == 0)
        {
            Singleton<PlayerSetting>.Instance.SelectRoleJob = 1;
        }
        curTabIndex = Singleton<PlayerSetting>.Instance.SelectRoleJob - 1;

        int select_job = curTabIndex + 1;
        // Pushes the restored role to GameModule at once, so it holds that role before any button
        // is pressed.
        SelectRole role_job = GameUtil.GetSelectRoleById(select_job);
        Singleton<PlayerSetting>.Instance.SelectRoleJob = curTabIndex + 1;

        Singleton<GameModule>.Instance.SetSelectRoleJob(role_job);
        Debuger.Log("---->>> <<< ********   RefreshUI  SelectRoleJob  " + Singleton<PlayerSetting>.Instance.SelectRoleJob + "   curTabIndex   " + curTabIndex, LogColor.blue);
        // Starts the pager on the restored page so the icons, dots and skills agree.
        dragPageComponent.SetInitPageIndex(curTabIndex);
        for (int i = 0; i < dotObjList.Count; i++)
        {
            if (curTabIndex == i)
            {
                lightDotObj.transform.parent = dotObjList[i].transform;
                lightDotObj.transform.localPosition = Vector3.zero;
                lightDotObj.transform.localScale = Vector3.one;
            }
        }

        SetSkillItem(Singleton<PlayerSetting>.Instance.SelectRoleJob);
    }

    /// <summary>
    /// 设置技能
    /// </summary>
    /// <param name="roleId"></param>
    private void SetSkillItem(int roleId)
    {
        // Old skill items are removed and the dictionary is emptied first, so rebuilding for
        // another role never mixes the skills of two roles.
        UIUtil.CleanChild(ui.Trans_SkillItem);

        if (item_SkillDic != null)
        {
            item_SkillDic.Clear();
        }
        else
        {
            item_SkillDic = new Dictionary<int, RoleChooseSkillItem>();
        }
        RoleAttrConfig config = ConfigManager.GetRoleAttrConfigById(roleId);
        // A missing config or an empty skill string leaves an empty row and an empty skill list.
        if (config == null || string.IsNullOrEmpty(config.Skill))
        {
            return;
        }
        // The Skill field is a comma-separated id list, for example "101,102,103" for three
        // skills.
        List<int> skillIds = GameUtil.SpiltConfigNumber(config.Skill, ",");
        for (int i = 0; i < skillIds.Count; i++)
        {
            GameObject item = GameObject.Instantiate(ui.Obj_Item_RoleChooseSkillItem) as GameObject;
            UIUtil.AddChild(ui.Trans_SkillItem, item, true);
            if (item != null)
            {
                RoleChooseSkillItem skillItem = item.AddComponent<RoleChooseSkillItem>();
                skillItem.SetItemInfo(skillIds[i]);
                // Dictionary.Add throws on a repeated key, so every configured skill id must be
                // distinct.
                item_SkillDic.Add(skillIds[i], skillItem);
            }
        }

        List<RoleChooseSkillItem> listSkill = new List<RoleChooseSkillItem>();
        listSkill.AddRange(item_SkillDic.Values);
        ReSetSkillItemPosition(listSkill);
    }

    /// <summary>
    /// 重置技能显示位置
    /// </summary>
    /// <param name="list"></param>
    private void ReSetSkillItemPosition(List<RoleChooseSkillItem> list)
    {
        if (list == null || list.Count == 0)
        {
            return;
        }
        // Items are spaced 120 units apart and centred on the root. Three items span 240, so
        // startPosX is -120 and they sit at -120, 0 and 120. A single item sits at 0.
        float interval = 120f;
        Vector3 pos = Vector3.zero;

        float totalLen = interval * (list.Count - 1);
        float startPosX = -(totalLen / 2.0f);

        for (int i = 0; i < list.Count; i++)
        {
            pos = new Vector3(startPosX + i * interval, 0, 0);
            list[i].transform.localPosition = pos;
            list[i].name = i.ToString();
        }
    }

    /// <summary>
    /// 设置点
    /// </summary>
    /// <param name="index"></param>
    private void SetDot(ref int index)
    {
        // Wraps the index, so 3 becomes 0. Because C# keeps the sign of the remainder, -1 stays -1
        // and is then mapped to the last page.
        index = index % dotObjList.Count;
        if (index == -1)
        {
            index = dotObjList.Count - 1;
        }

        for (int i = 0; i < dotObjList.Count; i++)
        {
            if (index == i)
            {
                lightDotObj.transform.parent = dotObjList[i].transform;
                lightDotObj.transform.localPosition = Vector3.zero;
                lightDotObj.transform.localScale = Vector3.one;
            }
        }

        // Builds the skills for the wrapped page, using job id index + 1.
        SetSkillItem(index + 1);
    }

    public void OnPressSkillItem(int id, bool isPress, string skill_name, string skill_descript, Vector3 world_trans)
    {
        // Only ids in the current skill row update the board.
        if (ui == null && item_SkillDic == null || !item_SkillDic.ContainsKey(id))
            return;

        ui.Label_BoardTex.text = skill_descript;
        ui.Label_BoardTitle.text = skill_name;
        Vector3 world_pos = ui.Trans_Board.position;
        // Only x follows the pressed item; the board keeps its own height and depth. It shows
        // while pressed and hides on release.
        world_pos.x = world_trans.x;
        ui.Trans_Board.position = world_pos;
        ui.Trans_Board.gameObject.SetActive(isPress);
    }

    private void OnCenter(GameObject go, int page_index)
    {
        if (go == null)
            return;

        for (int i = 0; i < dotObjList.Count; i++)
        {
            if (page_index == i)
            {
                lightDotObj.transform.parent = dotObjList[i].transform;
                lightDotObj.transform.localPosition = Vector3.zero;
                lightDotObj.transform.localScale = Vector3.one;
            }
        }
        // The current page is stored here, so SaveSetting saves the role the player dragged or
        // arrowed to.
        curTabIndex = page_index;
        SetSkillItem(page_index + 1);
    }
}
