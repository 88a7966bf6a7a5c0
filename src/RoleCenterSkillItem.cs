using System;

public class RoleCenterSkillItem : BaseUIItem
{
	public void SetItemInfo(int skill_id)
	{
		if (this.ui == null)
		{
			this.ui = new RoleCenterSkillItemUINode();
			this.ui.InitListen(base.transform);
			this.ui.m_Button_OnClick.onClick = new Action<BaseUIButton>(this.OnClickItem);
		}
		SkillConfig skillConfigById = ConfigManager.GetSkillConfigById(skill_id);
		if (skillConfigById == null)
		{
			this.ui.Sprite_SkillIcon.spriteName = string.Empty;
			this.ui.m_Button_OnClick.Val = string.Empty;
			return;
		}
		this.ui.Sprite_SkillIcon.spriteName = skillConfigById.Icon;
		this.ui.m_Button_OnClick.Val = skillConfigById.Id.ToString();
	}

	public void SetOnDoomAcitve(bool isShow)
	{
		if (this.ui == null)
		{
			return;
		}
		this.ui.Sprite_OnDoom.gameObject.SetActive(isShow);
	}

	private void OnClickItem(BaseUIButton btn)
	{
		int idx = 0;
		int.TryParse(btn.Val, out idx);
		UIRoleCenter.Instance.OnClickItem(idx);
	}

	private RoleCenterSkillItemUINode ui;
}
