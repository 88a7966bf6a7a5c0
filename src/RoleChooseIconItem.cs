/// <summary>
/// Tracks one role-choice icon entry. SetItemInfo stores idx in index, first building a
/// RoleChooseIconItemUINode over this transform unless SetUINode already supplied one.
/// </summary>
public class RoleChooseIconItem : BaseUIItem
{
	public int index { get; private set; }

	public void SetUINode(RoleChooseIconItemUINode uiNode)
	{
		this.ui = uiNode;
	}

	public void SetItemInfo(int idx, string title, string s_1, string s_2, string s_3, string s_4, string s_5, string s_6, string s_7, string s_8, string s_9)
	{
		if (this.ui == null)
		{
			this.ui = new RoleChooseIconItemUINode();
			this.ui.InitListen(base.transform);
		}
		this.index = idx;
	}

	private RoleChooseIconItemUINode ui;
}
