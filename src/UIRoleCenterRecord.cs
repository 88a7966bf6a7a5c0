/*
 * A popup panel with three pages of match statistics (today, week and career) that a
 * DragPageComponent pages through. Three dots mark the current page. OnAwake builds the node,
 * attaches a RoleCenterRecordItem to each page object, puts the highlight on the first dot and
 * fills all three pages from GameModule's statistic record in one pass. The data is read only at
 * that point, not on each opening. The arrow buttons ask the pager to move, and the pager reports
 * the page index back through OnCenter, which moves the highlight. Closing turns the UIRoleCenter
 * model back on.
 */
using UnityEngine;
using System.Collections.Generic;
using message;

public class UIRoleCenterRecord : BaseUI
{
    private RoleCenterRecordUINode ui;

    private UIPlayTween playTween;

    /// <summary>
    /// A single highlight object that is reparented under whichever dark dot marks the current
    /// page.
    /// </summary>
    private GameObject lightDotObj; // 高亮的点

    /// <summary>
    /// The dark dots, one per page, in the same order as itemList.
    /// </summary>
    private List<GameObject> dotObjList; // 普通的点

    /// <summary>
    /// This is only set at awake. Page changes reported by the pager move the dot without updating
    /// this field.
    /// </summary>
    private int curTabIndex; // 当前页数

    private m_view_role_statistic_toc viewRoleStatistic; // 玩家记录数据

    /// <summary>
    /// The page order is fixed: index 0 is today, 1 is week and 2 is career, as RefreshUI fills
    /// them.
    /// </summary>
    private List<RoleCenterRecordItem> itemList; // 三条记录

    UIPanel panel;
    DragPageComponent pager;

    protected override void OnAwake()
    {
        base.OnAwake();

        ui = new RoleCenterRecordUINode();
        ui.InitListen(transform);

        IsDestroy = true;
        ui.m_Button_Close.onClick = OnCloseBtnClick;

        ui.m_Button_LeftArrow.onClick = this.OnLeftArrowClick;
        ui.m_Button_RightArrow.onClick = OnRightArrowClick;

        playTween = GetComponent<UIPlayTween>();

        // 点
        lightDotObj = ui.GameObj_HighLight;
        dotObjList = new List<GameObject>();
        dotObjList.Add(ui.GameObj_Dark_0);
        dotObjList.Add(ui.GameObj_Dark_1);
        dotObjList.Add(ui.GameObj_Dark_2);

        itemList = new List<RoleCenterRecordItem>();
        // AddComponent creates the item script at runtime. SetUINode must follow it so the item
        // has its widget node before RefreshUI writes to it.
        itemList.Add(ui.Obj_Item_0_RoleCenterRecordItem.AddComponent<RoleCenterRecordItem>());
        itemList[0].SetUINode(ui.Item_0_RoleCenterRecordItem);
        itemList.Add(ui.Obj_Item_1_RoleCenterRecordItem.AddComponent<RoleCenterRecordItem>());
        itemList[1].SetUINode(ui.Item_1_RoleCenterRecordItem);
        itemList.Add(ui.Obj_Item_2_RoleCenterRecordItem.AddComponent<RoleCenterRecordItem>());
        itemList[2].SetUINode(ui.Item_2_RoleCenterRecordItem);

        curTabIndex = 0;
        // The index is passed by ref because SetDot wraps it into range and writes it back. A
        // value of 0 puts the highlight on the first dot.
        SetDot(ref curTabIndex);

        pager = ui.Trans_ItemRoot.GetComponent<DragPageComponent>();
        // The pager reports page indexes through OnCenter, so the dots follow drags as well as
        // arrow presses. Without a pager, the arrows do nothing.
        if (pager != null)
            pager.changeTransInfo = OnCenter;

        // The pages are filled once here, so a later change to the statistic record is not shown
        // until a new instance awakes.
        RefreshUI(); // 刷新数据
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        AudioManager.Instance.PlaySoundOnce("ui_dialogbox", 1);
        transform.localPosition = new Vector3(0, 0, -314f);

        if (playTween != null)
        {
            playTween.resetOnPlay = true;
            playTween.Play(true);
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// 关闭[RoleCenterRecord]界面
    /// </summary>
    /// <param name="btn"></param>
    private void OnCloseBtnClick(BaseUIButton btn)
    {
        AudioManager.Instance.PlaySoundOnce("ui_closenotice", 1);
        IsDestroy = true;
        Singleton<UIManager>.Instance.CloseUI<UIRoleCenterRecord>();
        UIRoleCenter.SetModelActive(true);
    }

    private void OnLeftArrowClick(BaseUIButton btn)
    {
        AudioManager.Instance.PlaySoundOnce("ui_closenotice", 1);
        // This only moves the pager. The dot follows when the pager calls OnCenter.
        if (pager != null)
            pager.SetMoveToLeft();
    }

    private void OnRightArrowClick(BaseUIButton btn)
    {
        AudioManager.Instance.PlaySoundOnce("ui_closenotice", 1);
        if (pager != null)
            pager.SetMoveToRight();
    }

    #region other Func
    /// <summary>
    /// 更新数据
    /// </summary>
    private void RefreshUI()
    {
        this.viewRoleStatistic = Singleton<GameModule>.Instance.m_viewRoleStatistic;
        // Without a record, the three pages keep their prefab contents.
        if (viewRoleStatistic == null)
        {
            return;
        }
        #region 今日
        string todayTitle = "今日数据";
        string todayMatchCount = this.viewRoleStatistic.today_record.match_count.ToString();
        // Wins, draws and losses as one slash-separated string, for example 5/2/1.
        string todayWDF = this.viewRoleStatistic.today_record.wins + "/" + this.viewRoleStatistic.today_record.draw + "/" + this.viewRoleStatistic.today_record.failure;
        // Win rate as a percentage, guarded against zero matches. For example, 3 wins in 8 matches
        // gives 37.5, which the #0.0 format shows as 37.5%.
        float todayWinRate = viewRoleStatistic.today_record.match_count == 0 ? 0.0f : (this.viewRoleStatistic.today_record.wins * 100.0f) / this.viewRoleStatistic.today_record.match_count;
        string todayWinRateStr = todayWinRate.ToString("#0.0") + "%";
        // Average score per match, with the stored score divided by 100. A score of 1530 over 3
        // matches gives 1530 / 300 = 5.1. Zero matches show 0.0.
        float todayScore = viewRoleStatistic.today_record.match_count == 0 ? 0.0f : (float)this.viewRoleStatistic.today_record.score / (this.viewRoleStatistic.today_record.match_count * 100);
        string todayScoreStr = todayScore.ToString("#0.0");
        string todayMVPCount = this.viewRoleStatistic.today_record.mvp_count.ToString();
        string todayGoalCount = this.viewRoleStatistic.today_record.goal_count.ToString();
        string todayAssistCount = this.viewRoleStatistic.today_record.assist_count.ToString();
        string todayInterceptCount = this.viewRoleStatistic.today_record.intercept_count.ToString();
        string todayStealCount = this.viewRoleStatistic.today_record.steal_count.ToString();

        // The page index is passed along with the texts.
        itemList[0].SetItemInfo(0, todayTitle, todayMatchCount, todayWDF, todayWinRateStr,
            todayScoreStr, todayMVPCount, todayGoalCount, todayAssistCount, todayInterceptCount, todayStealCount);
        #endregion

        #region 周记录

        string weekTitle = "周记录";
        string weekMatchCount = this.viewRoleStatistic.week_record.match_count.ToString();
        string weekWDF = this.viewRoleStatistic.week_record.wins + "/" + this.viewRoleStatistic.week_record.draw + "/" + this.viewRoleStatistic.week_record.failure;
        // The week page uses the same formulas as the today page, applied to the week record.
        float weekWinRate = viewRoleStatistic.week_record.match_count == 0 ? 0.0f : (this.viewRoleStatistic.week_record.wins * 100.0f) / this.viewRoleStatistic.week_record.match_count;
        string weekWinRateStr = weekWinRate.ToString("#0.0") + "%";
        float weekScore = viewRoleStatistic.week_record.match_count == 0 ? 0.0f : (float)this.viewRoleStatistic.week_record.score / (this.viewRoleStatistic.week_record.match_count * 100);
        string weekScoreStr = weekScore.ToString("#0.0");
        string weekMVPCount = this.viewRoleStatistic.week_record.mvp_count.ToString();
        string weekGoalCount = this.viewRoleStatistic.week_record.goal_count.ToString();
        string weekAssistCount = this.viewRoleStatistic.week_record.assist_count.ToString();
        string weekInterceptCount = this.viewRoleStatistic.week_record.intercept_count.ToString();
        string weekStealCount = this.viewRoleStatistic.week_record.steal_count.ToString();

        itemList[1].SetItemInfo(1, weekTitle, weekMatchCount, weekWDF, weekWinRateStr,
            weekScoreStr, weekMVPCount, weekGoalCount, weekAssistCount, weekInterceptCount, weekStealCount);
        #endregion

        #region 生涯
        string careerTitle = "生涯记录";
        string careerMatchCount = this.viewRoleStatistic.career_record.match_count.ToString();
        string careerWDF = this.viewRoleStatistic.career_record.wins + "/" + this.viewRoleStatistic.career_record.draw + "/" + this.viewRoleStatistic.career_record.failure;
        // The career page uses the same win-rate and score formulas, so a career with no matches
        // shows 0.0% and 0.0.
        float careerWinRate = viewRoleStatistic.career_record.match_count == 0 ? 0.0f : (this.viewRoleStatistic.career_record.wins * 100.0f) / this.viewRoleStatistic.career_record.match_count;
        string careerWinRateStr = careerWinRate.ToString("#0.0") + "%";
        float careerScore = viewRoleStatistic.career_record.match_count == 0 ? 0.0f : (float)this.viewRoleStatistic.career_record.score / (this.viewRoleStatistic.career_record.match_count * 100);
        string careerScoreStr = careerScore.ToString("#0.0");
        string careerMVPCount = this.viewRoleStatistic.career_record.mvp_count.ToString();
        string careerGoalCount = this.viewRoleStatistic.career_record.goal_count.ToString();
        string careerAssistCount = this.viewRoleStatistic.career_record.assist_count.ToString();
        string careerInterceptCount = this.viewRoleStatistic.career_record.intercept_count.ToString();
        string careerStealCount = this.viewRoleStatistic.career_record.steal_count.ToString();

        itemList[2].SetItemInfo(2, careerTitle, careerMatchCount, careerWDF, careerWinRateStr,
            careerScoreStr, careerMVPCount, careerGoalCount, careerAssistCount, careerInterceptCount, careerStealCount);
        #endregion

    }

    private void SetDot(ref int index)
    {
        // Wraps the index into range, so 4 becomes 1. C# remainder leaves -1 negative, so it is
        // mapped to the last dot, 2.
        index = index % dotObjList.Count;
        if (index == -1)
        {
            index = dotObjList.Count - 1;
        }
        for (int i = 0; i < dotObjList.Count; i++)
        {
            if (index == i)
            {
                // Reparenting, then zeroing the position and resetting the scale, centres the
                // highlight on the chosen dot at its own size.
                lightDotObj.transform.parent = dotObjList[i].transform;
                lightDotObj.transform.localPosition = Vector3.zero;
                lightDotObj.transform.localScale = Vector3.one;
            }
        }
    }

    private void OnCenter(GameObject go, int page_index)
    {
        // A null page object from the pager is ignored, and the dot stays where it is.
        if (go == null)
            return;

        for (int i = 0; i < dotObjList.Count; i++)
        {
            // An index outside 0 to 2 matches no dot, so the highlight is left unchanged.
            if (page_index == i)
            {
                lightDotObj.transform.parent = dotObjList[i].transform;
                lightDotObj.transform.localPosition = Vector3.zero;
                lightDotObj.transform.localScale = Vector3.one;
            }
        }
    }

    #endregion
}
