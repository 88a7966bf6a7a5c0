
/// <summary>
/// Shows one skill icon and forwards clicks. The first SetItemInfo builds the node and hooks the
/// button. Each call sets the icon and stores the skill id as text in the button's Val. A click
/// parses Val back and passes it to UIRoleCenter. An unknown id blanks both, so a click then sends
/// 0.
/// </summary>
public class RoleCenterSkillItem : BaseUIItem
{
	public void SetItemInfo(int skill_id)
	{
		if (this.ui == null)
		{
			this.ui = new RoleCenterSkillItemUINode();
			this.ui.InitListen(base.transform);
			this.ui.m_Button_OnClick.onClick = this.OnClickItem;
		}
		SkillConfig skill = ConfigManager.GetSkillConfigById(skill_id);
		if (skill == null)
		{
			this.ui.Sprite_SkillIcon.spriteName = string.Empty;
			this.ui.m_Button_OnClick.Val = string.Empty;
			return;
		}
		this.ui.Sprite_SkillIcon.spriteName = skill.Icon;
		this.ui.m_Button_OnClick.Val = skill.Id.ToString();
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
