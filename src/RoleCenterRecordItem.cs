/// <summary>
/// Shows one record row. SetItemInfo writes ten preformatted strings into the labels of a
/// RoleCenterRecordItemUINode and stores idx in index. The node can be supplied through SetUINode;
/// if none was set, the first SetItemInfo builds one over this transform and keeps it.
/// </summary>
public class RoleCenterRecordItem : BaseUIItem
{
	public int index { get; private set; }

	public void SetUINode(RoleCenterRecordItemUINode uiNode)
	{
		this.ui = uiNode;
	}

	public void SetItemInfo(int idx, string title, string matchCount, string result, string winRate, string score, string mvpCount, string goalCount, string assistCount, string interceptCount, string stealCount)
	{
		if (this.ui == null)
		{
			this.ui = new RoleCenterRecordItemUINode();
			this.ui.InitListen(base.transform);
		}
		this.index = idx;
		this.ui.Label_Title.text = title;
		this.ui.Label_Num.text = matchCount;
		this.ui.Label_Result.text = result;
		this.ui.Label_WinRat.text = winRate;
		this.ui.Label_PerScore.text = score;
		this.ui.Label_MvpTimes.text = mvpCount;
		this.ui.Label_GoalTimes.text = goalCount;
		this.ui.Label_Assistant.text = assistCount;
		this.ui.Label_Block.text = interceptCount;
		this.ui.Label_Break.text = stealCount;
	}

	private RoleCenterRecordItemUINode ui;
}
