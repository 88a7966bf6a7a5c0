/*
 * A popup panel that shows a role's small-attribute values as numbers and as bars. The caller
 * stores the position and level through SetPosLv before the panel awakes, because OnAwake builds
 * the node, wires the close button and fills every row once from ConfigManager. Opening replays
 * the panel tween and plays a sound. Closing hands control back to UIRoleCenter by turning its
 * model on again.
 */
using UnityEngine;
using message;

public class UIRoleCenterAttr : BaseUI
{
    private RoleCenterAttrUINode ui;

    private UIPlayTween playTween;

    /// <summary>
    /// InitUI reads these two values. They are static so SetPosLv can set them before an instance
    /// exists, and they keep their last values between openings.
    /// </summary>
    private static int pos;

    private static int lv;

    protected override void OnAwake()
    {
        base.OnAwake();

        ui = new RoleCenterAttrUINode();
        ui.InitListen(transform);

        IsDestroy = true;
        ui.m_Button_Close.onClick = OnCloseBtnClick;

        playTween = GetComponent<UIPlayTween>();

        InitUI();
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        AudioManager.Instance.PlaySoundOnce("ui_dialogbox", 1);
        transform.localPosition = new Vector3(0, 0, -314f);

        if (playTween != null)
        {
            // With resetOnPlay set, the open tween restarts from its first frame on every opening
            // instead of continuing from where it stopped.
            playTween.resetOnPlay = true;
            playTween.Play(true);
        }
    }

    /// <summary>
    /// 关闭[RoleCenterAttr]界面
    /// </summary>
    /// <param name="btn"></param>
    private void OnCloseBtnClick(BaseUIButton btn)
    {
        AudioManager.Instance.PlaySoundOnce("ui_closenotice", 1);
        IsDestroy = true;
        Singleton<UIManager>.Instance.CloseUI<UIRoleCenterAttr>();
        // Turns the UIRoleCenter model back on as the panel closes.
        UIRoleCenter.SetModelActive(true);
    }

    public static void SetPosLv(int postion, int level)
    {
        pos = postion;
        lv = level;
    }
    #region Other Function

    /// <summary>
    /// 初始化界面信息
    /// </summary>
    private void InitUI()
    {
       RoleSmallAttrConfig sattri = ConfigManager.GetSmallAttr(pos, lv);
        // If no config exists for this position and level, every label and bar keeps what the
        // prefab holds.
        if (sattri == null)
        {
            return;
        }
        ui.Label_Speed.text = sattri.speed.ToString();
        // Each bar shows the value divided by 150, so 90 fills 0.6 of the bar. All fourteen rows
        // below use the same scale.
        ui.Slider_Speed.value = sattri.speed / 150.0f;

        ui.Label_Power.text = sattri.power.ToString();
        ui.Slider_Power.value = sattri.power / 150.0f;

        ui.Label_Adjust.text = sattri.agile.ToString();
        ui.Slider_Adjust.value = sattri.agile / 150.0f;

        ui.Label_Jump.text = sattri.boundce.ToString();
        ui.Slider_Jump.value = sattri.boundce / 150.0f;

        ui.Label_Endurance.text = sattri.endurance.ToString();
        ui.Slider_Endurance.value = sattri.endurance / 150.0f;

        ui.Label_PassBall.text = sattri.pass.ToString();
        ui.Slider_PassBall.value = sattri.pass / 150.0f;

        ui.Label_ShootBall.text = sattri.shootTec.ToString();
        ui.Slider_ShootBall.value = sattri.shootTec / 150.0f;

        ui.Label_DragBall.text = sattri.steals.ToString();
        ui.Slider_DragBall.value = sattri.steals / 150.0f;

        ui.Label_ShootPower.text = sattri.ShootPower.ToString();
        ui.Slider_ShootPower.value = sattri.ShootPower / 150.0f;

        ui.Label_SpadeBall.text = sattri.slidingTackle.ToString();
        ui.Slider_SpadeBall.value = sattri.slidingTackle / 150.0f;

        ui.Label_DriverBall.text = sattri.dribbleTec.ToString();
        ui.Slider_DriverBall.value = sattri.dribbleTec / 150.0f;

        ui.Label_BlockBall.text = sattri.intercept.ToString();
        ui.Slider_BlockBall.value = sattri.intercept / 150.0f;

        ui.Label_DriverBallSpeed.text = sattri.dribbleSpeed.ToString();
        ui.Slider_DriverBallSpeed.value = sattri.dribbleSpeed / 150.0f;

        ui.Label_Stare.text = sattri.marker.ToString();
        ui.Slider_Stare.value = sattri.marker / 150.0f;
    }

    #endregion
}
