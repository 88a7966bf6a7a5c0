/*
 * Shows the player's roles as 3D models one at a time, with level, experience, profile and skill
 * details. OnAwake requests the role list. When the ViewRoleList update arrives, RefreshUI creates
 * a hidden model for each role, and SetRoleModel shows the one at curTabIndex and fills its labels
 * and skill grid. The arrow buttons move curTabIndex, which SetDot wraps. The attribute and record
 * buttons open detail views and hide the shown model through the static roleObj. Skill items call
 * OnClickItem to highlight a skill, and lastSkillId tracks the previous highlight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TsiU;

public class UIRoleCenter : BaseUI
{
    RoleCenterUINode ui;
    /// <summary>
    /// Set to this in OnAwake; the getter creates one with new only if none exists yet.
    /// </summary>
    static UIRoleCenter instance;
    /// <summary>
    /// Static so SetModelActive can hide the shown model from other views without an instance.
    /// </summary>
    static GameObject roleObj;
    GameObject lightDotObj;
    List<GameObject> dotObjList;
    int curTabIndex;
    List<GameObject> roleObjList;
    List<message.m_view_role_list_toc.m_role_info_item> roleItemlist;
    private LTDescr lt;
    /// <summary>
    /// -1 means nothing is highlighted yet; SetOnDoomSkill ignores ids that are not in
    /// skillItemDic.
    /// </summary>
    int lastSkillId = -1;
    Dictionary<int, RoleCenterSkillItem> skillItemDic;

    public static UIRoleCenter Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIRoleCenter();
            }
            return instance;
        }
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        instance = this;
        ui = new RoleCenterUINode();
        ui.InitListen(base.transform);

        lightDotObj = ui.GameObj_HighLight;
        dotObjList = new List<GameObject>();
        dotObjList.Add(ui.GameObj_Dark_0);
        dotObjList.Add(ui.GameObj_Dark_1);
        dotObjList.Add(ui.GameObj_Dark_2);
        curTabIndex = 0;
        // Puts the highlight dot on the first tab before any role data arrives.
        SetDot(ref curTabIndex);

        ui.m_Button_Back.onClick = OnBackClick;
        ui.m_Button_LeftArrow.onClick = OnLeftArrowClick;
        ui.m_Button_RightArrow.onClick = OnRightArrowClick;
        ui.m_Button_RoleAttr.onClick = OnRoleAttrClick;
        ui.m_Button_Record.onClick = OnRecordClick;
        
        // The same facing angle is restored on each tab change.
        ui.Trans_Role.localEulerAngles = new Vector3(0, -172, 0);

        // The reply arrives as ViewRoleList in OnInfoUpdate.
        GameModule.Instance.RequestInitUserCenter();
    }

    protected override void OnOpen()
    {
        base.OnOpen();
    }

    protected override void OnInfoUpdate(message.MsgType method)
    {
        base.OnInfoUpdate(method);
        switch (method)
        {
            // When the role list arrives, the models are rebuilt. When the statistics requested by
            // OnRecordClick arrive, the record view opens with the model hidden.
            case message.MsgType.ViewRoleList:
                RefreshUI();
                break;
            case message.MsgType.ViewRoleStatistic:
                SetModelActive(false);
                UIManager.Instance.OpenUI<UIRoleCenterRecord>();
                break;
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
        IsDestroy = true;
    }

    void OnBackClick(BaseUIButton btn)
    {
        AudioManager.Instance.PlaySoundOnce("ui_closenotice");
        // Cancels RefreshUI's pending hide-loading call if back is pressed within its 0.2 s delay.
        if(lt != null)
        {
            lt.cancel();
        }
        UIManager.Instance.OpenMain<UILogin>();
    }

    void OnLeftArrowClick(BaseUIButton btn)
    {
        AudioManager.Instance.PlaySoundOnce("ui_closenotice");
        // SetDot wraps the index by ref before SetRoleModel uses it; for example, 0 minus 1
        // becomes 2.
        curTabIndex -= 1;
        SetDot(ref curTabIndex);
        SetRoleModel(curTabIndex);
        ui.Trans_Role.localEulerAngles = new Vector3(0, -172, 0);
    }

    void OnRightArrowClick(BaseUIButton btn)
    {
        AudioManager.Instance.PlaySoundOnce("ui_closenotice");
        curTabIndex += 1;
        SetDot(ref curTabIndex);
        SetRoleModel(curTabIndex);
        ui.Trans_Role.localEulerAngles = new Vector3(0, -172, 0);
    }

    void OnRoleAttrClick(BaseUIButton btn)
    {
        AudioManager.Instance.PlaySoundOnce("ui_closenotice");
        // Before the role list arrives, or past its end, the click only plays the sound.
        if (roleItemlist == null || roleItemlist.Count <= curTabIndex)
        {
            return;
        }
        message.m_view_role_list_toc.m_role_info_item item = roleItemlist[curTabIndex];
        // Position and level are handed to the attribute view statically before it opens.
        UIRoleCenterAttr.SetPosLv(item.pos, item.level);
        SetModelActive(false);
        UIManager.Instance.OpenUI<UIRoleCenterAttr>();
    }

    void OnRecordClick(BaseUIButton btn)
    {
        AudioManager.Instance.PlaySoundOnce("ui_closenotice");
        if (roleItemlist == null || roleItemlist.Count <= curTabIndex)
        {
            return;
        }
        message.m_view_role_list_toc.m_role_info_item item = roleItemlist[curTabIndex];
        GameModule.Instance.RequestViewRoleStatistic(item.role_id);
    }

    public static void SetModelActive(bool isShow)
    {
        if (roleObj != null)
        {
            roleObj.SetActive(isShow);
        }
    }

    public void OnClickItem(int skill_id)
    {
        SetOnDoomSkill(skill_id);
    }

    void RefreshUI()
    {
        message.m_view_role_list_toc msg = Singleton<GameModule>.Instance.m_viewRoleList;
        if (msg == null)
        {
            return;
        }
        if (msg.list.Count == 0)
        {
            return;
        }
        // Returns early on null or empty data, so any earlier list and models stay in place.
        this.roleItemlist = msg.list;
        roleObjList = new List<GameObject>();
        for (int i = 0; i < roleItemlist.Count; i++)
        {
            // Each model is built from the role's pos. A model that fails to load is left out and
            // a tip is shown.
            GameObject go = InitRoleModel(roleItemlist[i].pos);
            if (go != null)
            {
                roleObjList.Add(go);
            }
            else
            {
                UIManager.Instance.ShowTip("---->>> i " + i + " go ==null ");
            }
        }
        // Cleared so SetRoleModel assigns it again from the new list.
        roleObj = null;
        SetRoleModel(curTabIndex);

        // The loading indicator is hidden 0.2 s later; the handle is kept so OnBackClick can
        // cancel it.
        lt = LeanTween.delayedCall(0.2f, () =>
        {
            UIManager.Instance.MsgUI.HideLoading();
        });
    }

    /// <summary>
    /// 初始化模型，模型创建后对其子节点设置layer的时候发现有些建点没有layer属性
    /// </summary>
    GameObject InitRoleModel(int playerId)
    {
        GameObject model = GameObject.Instantiate(Singleton<ResMgr>.Instance.GetObj(MatchUtil.GetPlayerModel(playerId))) as GameObject;
        if (model == null)
        {
            return null;
        }
        UIUtil.AddChild(ui.Trans_Role, model);
        model.transform.localPosition = Vector3.zero;
        // Layer 10 is set on the root and its direct children only. Every renderer below gets
        // _LightAmount 1 and render queue 4001. The model starts inactive, and SetRoleModel
        // activates one model at a time.
        model.layer = 10;
        for (int i = 0; i < model.transform.childCount; i++)
        {
            model.transform.GetChild(i).gameObject.layer = 10;
        }
        Renderer[] renderers = model.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].material.SetFloat("_LightAmount", 1.0f);
            renderers[i].material.renderQueue = 4001;
        }
        Animator animator = model.GetComponent<Animator>();
        if (animator != null)
        {
            animator.runtimeAnimatorController = Singleton<ResMgr>.Instance.GetObj("Controller/RoleCenter") as RuntimeAnimatorController;
        }
        model.SetActive(false);
        return model;
    }

    void SetRoleModel(int index)
    {
        // An out-of-range index leaves the current model and labels unchanged.
        if (roleObjList == null || roleObjList.Count == 0 || roleObjList.Count <= index)
        {
            return;
        }
        for (int i = 0; i < roleObjList.Count; i++)
        {
            if (i == index)
            {
                roleObjList[i].SetActive(true);
                roleObj = roleObjList[i];
            }
            else
            {
                roleObjList[i].SetActive(false);
            }
        }

        if (roleItemlist == null || roleItemlist.Count <= index)
        {
            return;
        }
        message.m_view_role_list_toc.m_role_info_item item = roleItemlist[index];
        ui.Label_Lv.text = "Lv." + item.level;
        // For example, pos 3 gives sprite "p_03".
        ui.Sprite_Pos.spriteName = "p_0" + item.pos;

        RoleAttrConfig attr = ConfigManager.GetRoleAttrConfigById(item.pos);
        if (attr != null)
        {
            ui.Label_Name.text = attr.Name;
            ui.Label_Sex.text = attr.Sex;
            ui.Label_Height.text = attr.Height + "cm";
            ui.Label_StengthDegree.text = attr.Type;
            ui.Label_GoodAt.text = attr.GoodAt;
        }
        PlayerLevelConfig.LvExp levelExp = ConfigManager.GetPlayerLevelConfigByLev(item.level);
        if (levelExp != null)
        {
            // For example, exp 300 against a level EXP of 1000 shows "300/1000" and sets the
            // slider to 0.3. With no level row, the text is empty and the slider is 0.
            ui.Label_EXP.text = item.exp + "/" + levelExp.EXP;
            ui.Slider_Exp.value = item.exp / (float)levelExp.EXP;
        }
        else
        {
            ui.Label_EXP.text = string.Empty;
            ui.Slider_Exp.value = 0;
        }
        // Called even when attr is null, so the previous role's skill items are cleared.
        SetRoleSkillInfomation(attr);
    }

    void SetRoleSkillInfomation(RoleAttrConfig attrConfig)
    {
        UIUtil.CleanChild(ui.Grid_SkillItemRoot.transform);
        if (attrConfig == null)
        {
            return;
        }
        if (skillItemDic == null)
        {
            skillItemDic = new Dictionary<int, RoleCenterSkillItem>();
        }
        else
        {
            // Rebuilt for each role. A skill id listed twice in the config makes Add throw.
            skillItemDic.Clear();
        }
        List<int> skillIds = GameUtil.SpiltConfigNumber(attrConfig.Skill);
        for (int i = 0; i < skillIds.Count; i++)
        {
            GameObject itemObj = GameObject.Instantiate(ui.Obj_Item_RoleCenterSkillItem);
            UIUtil.AddChild(ui.Grid_SkillItemRoot.transform, itemObj, true);
            if (itemObj != null)
            {
                RoleCenterSkillItem skillItem = itemObj.AddComponent<RoleCenterSkillItem>();
                skillItem.SetItemInfo(skillIds[i]);
                skillItemDic.Add(skillIds[i], skillItem);
            }
        }

        // The grid lays itself out again, and the first skill is highlighted by default.
        ui.Grid_SkillItemRoot.repositionNow = true;
        if (skillIds.Count > 0)
        {
            SetOnDoomSkill(skillIds[0]);
        }
    }

    void SetOnDoomSkill(int skill_id)
    {
        if (ui == null)
        {
            return;
        }
        if (skillItemDic == null || !skillItemDic.ContainsKey(skill_id))
        {
            return;
        }
        // The previous highlight is cleared before the config lookup. If the config is missing,
        // the detail panel is emptied and lastSkillId keeps its old value.
        if (skillItemDic.ContainsKey(lastSkillId))
        {
            skillItemDic[lastSkillId].SetOnDoomAcitve(false);
        }
        SkillConfig skill = ConfigManager.GetSkillConfigById(skill_id);
        if (skill == null)
        {
            ui.Texture_SkillBrief.mainTexture = null;
            ui.Label_SkillName.text = string.Empty;
            ui.Label_SkillDescript.text = string.Empty;
            return;
        }
        RoleCenterSkillItem targetItem = skillItemDic[skill_id];
        targetItem.SetOnDoomAcitve(true);
        Texture tex = Singleton<ResMgr>.Instance.GetObj("ui/texture/skill/" + skill.SkillTex) as Texture;
        ui.Texture_SkillBrief.mainTexture = tex;
        ui.Label_SkillName.text = skill.Name;
        ui.Label_SkillDescript.text = skill.Descript;
        lastSkillId = skill_id;
    }

    void SetDot(ref int index)
    {
        // C# % keeps the sign, so with three dots -1 % 3 is -1, which maps to the last dot, and 3
        // % 3 is 0. The wrapped value is written back to the caller. The highlight dot is then
        // moved under the chosen dark dot and reset to its local origin.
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
    }
}
