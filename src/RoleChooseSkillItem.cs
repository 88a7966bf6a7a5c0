using System;
using UnityEngine;

public class RoleChooseSkillItem : BaseUIItem
{
	public int index { get; private set; }

	public void SetItemInfo(int id)
	{
		if (this.ui == null)
		{
			this.ui = new RoleChooseSkillItemUINode();
			this.ui.InitListen(base.transform);
			this.ui.m_Button_Skill.onPress = new Action<BaseUIButton, bool>(this.OnItemPress);
		}
		this.index = id;
		SkillConfig skillConfigById = ConfigManager.GetSkillConfigById(id);
		this.skill_name = string.Empty;
		this.skill_descript = string.Empty;
		string text = string.Empty;
		if (skillConfigById != null)
		{
			this.skill_name = skillConfigById.Name;
			text = skillConfigById.Icon;
			this.skill_descript = skillConfigById.Descript;
		}
		this.ui.Label_SkillName.text = this.skill_name;
		this.ui.Sprite_SkillIcon.spriteName = text;
	}

	private void OnItemPress(BaseUIButton btn, bool isPress)
	{
		UIRoleChoose.Instance.OnPressSkillItem(this.index, isPress, this.skill_name, this.skill_descript, base.transform.position);
	}

	private RoleChooseSkillItemUINode ui;

	private string skill_name;

	private string skill_descript;
}
