/*
 * Gets the settings panel's UIRefrence from the given root and registers five buttons with the
 * base RegButton: Close, GoalView, PersonView, AudioBg and AudioSound. Each button is registered
 * under a key equal to one of the public constants. The GiantUIButton each call returns is kept in
 * the matching public m_Button_ field.
 */
using UnityEngine;

public class GameSettingUINode : BaseNodeMap
{
	public void InitListen(Transform rootTrans)
	{
		if (rootTrans != null)
		{
			this.m_UIRefrence = rootTrans.GetComponent<UIRefrence>();
		}
		// This runs even when rootTrans is null, so every lookup goes through whatever
		// m_UIRefrence already holds. The root must carry a UIRefrence with the five button names.
		this.RegButtonEvent();
	}

	private void RegButtonEvent()
	{
		this.m_Button_Close = base.RegButton(this.m_UIRefrence.GetRefrence<GameObject>("Button_Close"), "GameSetting_Button_Close", string.Empty);
		this.m_Button_GoalView = base.RegButton(this.m_UIRefrence.GetRefrence<GameObject>("Button_GoalView"), "GameSetting_Button_GoalView", string.Empty);
		this.m_Button_PersonView = base.RegButton(this.m_UIRefrence.GetRefrence<GameObject>("Button_PersonView"), "GameSetting_Button_PersonView", string.Empty);
		this.m_Button_AudioBg = base.RegButton(this.m_UIRefrence.GetRefrence<GameObject>("Button_AudioBg"), "GameSetting_Button_AudioBg", string.Empty);
		this.m_Button_AudioSound = base.RegButton(this.m_UIRefrence.GetRefrence<GameObject>("Button_AudioSound"), "GameSetting_Button_AudioSound", string.Empty);
	}

	/// <summary>
	/// These keys are passed to RegButton. RegButtonEvent repeats each literal instead of using the
	/// constant, so a key changed here must also be changed there.
	/// </summary>
	public const string Button_Close = "GameSetting_Button_Close";

	public const string Button_GoalView = "GameSetting_Button_GoalView";

	public const string Button_PersonView = "GameSetting_Button_PersonView";

	public const string Button_AudioBg = "GameSetting_Button_AudioBg";

	public const string Button_AudioSound = "GameSetting_Button_AudioSound";

	private UIRefrence m_UIRefrence;

	public GiantUIButton m_Button_Close;

	public GiantUIButton m_Button_GoalView;

	public GiantUIButton m_Button_PersonView;

	public GiantUIButton m_Button_AudioBg;

	public GiantUIButton m_Button_AudioSound;
}
