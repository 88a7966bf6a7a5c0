/*
 * The end-of-match screen: the score and the self team's result, both teams' shots, passes,
 * possession, interceptions and steals, one row per player (rows are copies of the prefab
 * ui/matchendplayeritem under the grid) and the self player's experience gain rolling into the
 * level bar. The OK button leaves the match for the login screen.
 */
using System.Collections.Generic;
using Game;
using message;
using UnityEngine;

/// <summary>
/// Reads everything from the MatchData singleton each time the screen opens. OnAwake maps the
/// window's parts once and wires the OK button. OnOpen then plays the end music and fills the
/// score, the team statistics, the player rows and the experience panel, in that order. The player
/// rows are kept in a list, so opening the screen again replaces them instead of stacking new ones.
/// The OK button is the only way out: it closes the screen and then quits the match.
/// </summary>
public class UIMatchEnd : BaseUI
{
    /// <summary>
    /// Loaded through ResMgr once per ShowPlayers and copied once for each player statistic.
    /// </summary>
    public const string ItemPrefab = "ui/matchendplayeritem";

    /// <summary>
    /// Built in OnAwake, and every Show method reads it, so the screen has to be awake before
    /// OnOpen fills it.
    /// </summary>
    private MatchEndUINode ui;
    private readonly List<GameObject> rows = new List<GameObject>();

    protected override void OnAwake()
    {
        base.OnAwake();
        ui = new MatchEndUINode();
        ui.InitListen(transform);
        ui.m_Button_EndOK.onClick = OnEndOK;
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        AudioManager.Instance.PlaySoundBack(AudioFiles.Music_end, 1f);
        MatchData md = Singleton<MatchData>.Instance;
        ShowScore(md);
        ShowTeamStatistic(md);
        ShowPlayers(md);
        ShowExp(md);
    }

    private void ShowScore(MatchData md)
    {
        // Home goals fill the first pair of digit sprites and away goals the second, while the
        // result text compares the self team with the opponent.
        SetNumber(ui.Sprite_Score11, ui.Sprite_Score12, md.HomeTeam.goal);
        SetNumber(ui.Sprite_Score21, ui.Sprite_Score22, md.AwayTeam.goal);
        int diff = md.SelfTeam.goal - md.OpponentTeam.goal;
        // The text is win, loss or draw from the self team's side. For example, self 3 and
        // opponent 1 give a diff of 2 and the win text, and only then is the win sprite shown.
        ui.Label_GameEnd.text = diff > 0 ? "胜利" : (diff < 0 ? "失败" : "平局");
        ui.Sprite_Win.gameObject.SetActive(diff > 0);
    }

    /// <summary>
    /// Two-digit score in the "Num" digit sprites, as the goal screen shows it.
    /// </summary>
    private static void SetNumber(UISprite tens, UISprite ones, int num)
    {
        // Keeps the score to two digits. 7 shows as Num0 Num7, 123 is cut to 99 and shows Num9
        // Num9, and a negative count shows Num0 Num0.
        num = Mathf.Clamp(num, 0, 99);
        tens.spriteName = "Num" + (num / 10);
        ones.spriteName = "Num" + (num % 10);
    }

    private void ShowTeamStatistic(MatchData md)
    {
        // A team with no statistic record is shown from a freshly made record rather than failing
        // on null.
        m_team_statistic home = md.HomeTeam.teamStatistic ?? new m_team_statistic();
        m_team_statistic away = md.AwayTeam.teamStatistic ?? new m_team_statistic();
        ui.Label_SheMen1.text = home.shoots.ToString();
        ui.Label_SheMen2.text = away.shoots.ToString();
        ui.Label_ChuanQiu1.text = home.pass_succ.ToString();
        ui.Label_ChuanQiu2.text = away.pass_succ.ToString();
        ui.Label_KongQiu1.text = home.control_ball + "%";
        ui.Label_KongQiu2.text = away.control_ball + "%";

        // Index 0 is home and 1 is away. These two counts are summed from the player records, and
        // any player that IsHomeTeam does not claim counts for away.
        int[] intercept = new int[2];
        int[] steals = new int[2];
        foreach (m_player_statistic p in md.playerStatistic)
        {
            int team = md.IsHomeTeam(p.player_id) ? 0 : 1;
            intercept[team] += p.intercept;
            steals[team] += p.steals;
        }
        ui.Label_LanJie1.text = intercept[0].ToString();
        ui.Label_LanJie2.text = intercept[1].ToString();
        ui.Label_QiangDuan1.text = steals[0].ToString();
        ui.Label_QiangDuan2.text = steals[1].ToString();
    }

    private void ShowPlayers(MatchData md)
    {
        foreach (GameObject row in rows)
        {
            // Destroy only takes effect at the end of the frame. Clearing the list straight after
            // stops these rows from being destroyed again on the next open.
            Destroy(row);
        }
        rows.Clear();
        GameObject prefab = Singleton<ResMgr>.Instance.GetObj(ItemPrefab, true) as GameObject;
        for (int i = 0; i < md.playerStatistic.Count; i++)
        {
            GameObject row = Instantiate(prefab) as GameObject;
            // Setting parent this way keeps the world scale, so the local scale is set back to one
            // to fit the grid.
            row.transform.parent = ui.Grid_Grid.transform;
            row.transform.localScale = Vector3.one;
            row.AddComponent<MatchEndPlayerItem>().ShowInfo(md.playerStatistic[i], i);
            rows.Add(row);
        }
    }

    private void ShowExp(MatchData md)
    {
        if (md.SelfPlayer == null)
        {
            // With no self player the experience panel stays hidden and nothing below runs.
            ui.GameObj_EXP.SetActive(false);
            return;
        }
        ui.GameObj_EXP.SetActive(true);
        int self = md.SelfPlayer.player_id;
        ui.Label_EXPName.text = md.GetPName(self);
        ui.Label_EXPPosition.text = UIUtil.GetPosName(self);
        ui.Sprite_EXPPositionbg.spriteName = UIUtil.GetPosSprite(self);
        ui.Label_EXPLevel.text = "Lv." + md.level;
        StartCoroutine(GameUtil.RollNumLableAnimation(ui.Label_EXPAdd, 0, md.matchEndrewardExp, "+"));

        PlayerLevelConfig.LvExp lv = ConfigManager.GetPlayerLevelConfigByLev(md.level);
        if (lv == null || lv.EXP <= 0)
        {
            // With no level entry or a non-positive EXP there is nothing to divide by, so the bar
            // is simply shown full.
            ui.Slider_EXP.value = 1f;
            return;
        }
        // After a level-up the bar refills from empty to the experience held in the new level.
        int from = md.isLevelUP ? 0 : Mathf.Max(0, md.curExp - md.matchEndrewardExp);
        // For example, with curExp 150, a reward of 40, EXP 200 and no level-up, from is 110, the
        // bar starts at 0.55 and the animation is given a gain of 40. The Max keeps from at 0 when
        // the reward exceeds curExp.
        ui.Slider_EXP.value = (float)from / lv.EXP;
        StartCoroutine(GameUtil.RollSliderAnimation(ui.Slider_EXP, md.curExp - from, from, lv.EXP));
    }

    private void OnEndOK(BaseUIButton btn)
    {
        AudioManager.Instance.PlaySoundOnce(AudioFiles.Button_Endok, 1f);
        // The screen is closed first, and only then is the match quit.
        Singleton<UIManager>.Instance.CloseUI<UIMatchEnd>();
        Singleton<MatchManager>.Instance.QuitMatch(true);
    }
}
