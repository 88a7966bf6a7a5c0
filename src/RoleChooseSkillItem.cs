/*
 * Shows one skill's name and icon from ConfigManager. On press and on release it reports to
 * UIRoleChoose with the cached name, the description and this item's world position.
 */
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
			// This is hooked only on the call that creates the node, so it never stacks.
			this.ui.m_Button_Skill.onPress = this.OnItemPress;
		}
		this.index = id;
		SkillConfig skill = ConfigManager.GetSkillConfigById(id);
		// The fields are reset before the lookup, so an unknown id shows blanks instead of the
		// previous skill's text.
		this.skill_name = string.Empty;
		this.skill_descript = string.Empty;
		string icon = string.Empty;
		if (skill != null)
		{
			this.skill_name = skill.Name;
			icon = skill.Icon;
			this.skill_descript = skill.Descript;
		}
		this.ui.Label_SkillName.text = this.skill_name;
		this.ui.Sprite_SkillIcon.spriteName = icon;
	}

	private void OnItemPress(BaseUIButton btn, bool isPress)
	{
		UIRoleChoose.Instance.OnPressSkillItem(this.index, isPress, this.skill_name, this.skill_descript, base.transform.position);
	}

	private RoleChooseSkillItemUINode ui;

	private string skill_name;

	private string skill_descript;
}
