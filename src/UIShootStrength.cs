/*
 * Runs the shot-power slider. A StrengthStart event takes a baseline of
 * NGUIButtonHandler.Strength, shows the bar and places the two threshold markers. Update, which
 * must be called from outside each frame, moves the slider to the strength gained since that
 * baseline. When the input goes negative (released) or the gain reaches 1 (full),
 * CompleteShowSlider sorts the value into a zone, sends it to GameModule and hides the bar after
 * 1.5 seconds. The ld handle stores the pending hide so that a new charge can cancel it.
 */
using UnityEngine;


//射门力量SlideBar控制
public class UIShootStrength
{
    #region  Strength
    /// <summary>
    /// Zone codes sent with the charge result: 2 below the first threshold, 3 between the two
    /// thresholds, 1 above the second.
    /// </summary>
    const int ColorArea_Less = 2;//低于值
    const int ColorArea_Greater = 1;//大于值
    const int ColorArea_Perfect = 3; //在积分区域

    #endregion


    private static UIShootStrength instance;
    public static UIShootStrength Instance
    {
        get
        {
            if (instance == null)
            {
                // Lazily creates an instance with no UI. Init replaces it with the instance that
                // was set up.
                instance = new UIShootStrength();
            }
            return instance;
        }

        private set
        {

        }
    }

    private ShootStrenghUINode ui;
    private int originWidth;//力量条原始宽度
    private Vector3 blockOriginTrans;
    /// <summary>
    /// The pending delayed hide from CompleteShowSlider. It is cancelled when a new charge starts
    /// or another hide is scheduled.
    /// </summary>
    private LTDescr ld;

    private bool isOnShow;
    private float targetValue;

    /// <summary>
    /// Strength reading at the moment the charge began. The slider shows progress relative to this
    /// value.
    /// </summary>
    private float startStrength;

    private float speed=8;

    #region Strength

    public void Init(ShootStrenghUINode uinode)
    {
        this.ui = uinode;
        // Marker positions are computed against this fixed width in pixels, not against the
        // widget's measured width.
        this.originWidth = 388;
        this.blockOriginTrans = Vector3.zero;
        instance = this;
        isOnShow = false;
        Game.MatchEventDispatcher.Instance.AttachEvent(Game.MatchEventKey.StrengthStart, OnStrengthStart);


    }

    private void OnStrengthStart(Game.MatchEventData data)
    {

        ShowStrengthSlider();
        if (ui == null) return;
        ui.Slider_Strength.transform.parent.gameObject.SetActive(true);
    }

    //显示力量UI
    private void ShowStrengthSlider()
    {
        if (ui == null || ui.RootTrans == null)
        {
            Debuger.Log("---->>ShowStrengthSlider  ui==null ");
            return;
        }


        // Cancelling a pending hide stops a late callback from hiding the bar for this new charge.
        if (ld != null)
            ld.cancel();


        Debuger.Log("---->>ShowStrengthSlider   ui.Slider_Strength.value " + ui.Slider_Strength.value, LogColor.white);

        this.ui.Slider_Strength.value = 0;
        ui.Sprite_StrengthColor.spriteName = "coc01";
        startStrength = NGUIButtonHandler.Strength;
        SetStenghPerfactBolck(); 
        
        ui.RootTrans.gameObject.SetActive(true);
        isOnShow = true;
    }

    public void Update()
    {

        if (ui == null || ui.RootTrans == null) return;

        if (!ui.RootTrans.gameObject.activeSelf)
            return;

        UpdateStrength();
    }

    private void UpdateStrength()
    {

        if (ui == null)
        {
            Debuger.Log("---->>ShowStrengthSlider  ui==null ");
            return;
        }

        if (!isOnShow) return;

        // Example: a start reading of 0.2 and a current reading of 0.9 put the slider at 0.7.
        float curStrength = NGUIButtonHandler.Strength - startStrength;

        // A negative reading means the button was released. In that case the slider keeps last
        // frame's value, which is the one that gets sent.
        bool isReleased = NGUIButtonHandler.Strength < 0f;

        bool isFull = curStrength >= 1;


        if (isReleased || isFull)
        {
             
                Debuger.Log("  ---->> ****  CompleteShowSlider  onStrength   curStrength  " + curStrength + "  NGUIButtonHandler.Strength   " + NGUIButtonHandler.Strength, LogColor.red);
            
            // Clearing isOnShow first stops this frame and later frames from sending the result
            // twice.
            isOnShow = false;

            CompleteShowSlider(true);
            return;

        }

        if (isOnShow)
        {
            this.ui.Slider_Strength.value = curStrength;
            SetStenghSilderColor(this.ui.Slider_Strength.value);
        }


    }

    //设置进度条颜色
    private void SetStenghSilderColor(float v)
    {
        // The sprite follows the same zone thresholds as GetColorAread.
        if (v >= 0 && v < NGUIButtonHandler.STRENGTH_VALUE_1)
        {
            this.ui.Sprite_StrengthColor.spriteName = "coc01";
        }
        else if (v > NGUIButtonHandler.STRENGTH_VALUE_1 && v <= NGUIButtonHandler.STRENGTH_VALUE_2)
        {
            this.ui.Sprite_StrengthColor.spriteName = "coc02";
        }

        else if (v > NGUIButtonHandler.STRENGTH_VALUE_2)
        {
            this.ui.Sprite_StrengthColor.spriteName = "coc03";
        }
    }


    //力量条颜色区域
    private int GetColorAread(float v)
    {
        // Less is the default. A value equal to STRENGTH_VALUE_1 matches no branch and keeps it.
        int rst = ColorArea_Less;
        if (v >= 0 && v < NGUIButtonHandler.STRENGTH_VALUE_1)
        {
            rst = ColorArea_Less;
        }
        else if (v > NGUIButtonHandler.STRENGTH_VALUE_1 && v <= NGUIButtonHandler.STRENGTH_VALUE_2)
        {
            rst = ColorArea_Perfect;
        }
        else if (v > NGUIButtonHandler.STRENGTH_VALUE_2)
        {
            rst = ColorArea_Greater;
        }
        return rst;
    }

    //设置力量条块
    private void SetStenghPerfactBolck()
    {
        if (ui == null)
        {
            Debuger.Log("---->>SetStenghPerfactBolck  ui==null ");
            return;
        }

        Vector3 block1Pos = Vector3.zero;
        // Each threshold fraction is clamped to 0..1 and scaled to the 388-pixel bar. For example,
        // a threshold of 0.5 puts its marker at x = 194.
        block1Pos.x = Mathf.Clamp01(NGUIButtonHandler.STRENGTH_VALUE_1) * originWidth;
        ui.Trans_Block_1.localPosition = block1Pos;
        Vector3 block2Pos = Vector3.zero;
        block2Pos.x = Mathf.Clamp01(NGUIButtonHandler.STRENGTH_VALUE_2) * originWidth;
        ui.Trans_Block_2.localPosition = block2Pos;

    }

    public void CompleteShowSlider(bool isMsg=false)
    {
        //整个射门结束 
        if (isMsg)
        {
            // Only the internal completion path sends the result. Callers with no argument just
            // schedule the hide.
            int rst = GetColorAread(this.ui.Slider_Strength.value);
            Singleton<GameModule>.Instance.RequestUserInputChargingFinish(ui.Slider_Strength.value, rst);
        }



        if (ui == null || ui.RootTrans == null)
        {
            Debuger.Log("---->>CompleteShowSlider  ui==null ", LogColor.green);
            return;
        }

        if (ld != null)
            ld.cancel();
        // The bar stays visible for 1.5 seconds so that the final value can be seen.
        ld = LeanTween.delayedCall(1.5f, () =>
        {
            ui.RootTrans.gameObject.SetActive(false);
        });


    }

    #endregion


}
