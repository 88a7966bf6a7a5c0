public class RoleCenterRecordItem : BaseUIItem
{
	public int index { get; private set; }

	public void SetUINode(RoleCenterRecordItemUINode uiNode)
	{
		this.ui = uiNode;
	}

	public void SetItemInfo(int idx, string title, string s_1, string s_2, string s_3, string s_4, string s_5, string s_6, string s_7, string s_8, string s_9)
	{
		if (this.ui == null)
		{
			this.ui = new RoleCenterRecordItemUINode();
			this.ui.InitListen(base.transform);
		}
		this.index = idx;
		this.ui.Label_Title.text = title;
		this.ui.Label_Num.text = s_1;
		this.ui.Label_Result.text = s_2;
		this.ui.Label_WinRat.text = s_3;
		this.ui.Label_PerScore.text = s_4;
		this.ui.Label_MvpTimes.text = s_5;
		this.ui.Label_GoalTimes.text = s_6;
		this.ui.Label_Assistant.text = s_7;
		this.ui.Label_Block.text = s_8;
		this.ui.Label_Break.text = s_9;
	}

	private RoleCenterRecordItemUINode ui;
}
