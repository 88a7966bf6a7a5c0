/// <summary>
/// Shared constants; Skill_BriefMap_Path ends with a slash so that a name can be appended to it.
/// </summary>
public class UserConst
{
	public const int MaxAttr = 150;

	public const int Ngui_Layer = 9;

	public const int UI_Baller = 10;

	public const string Skill_BriefMap_Path = "ui/texture/skill/";
}
