/*
 * The always-open message layer: a loading line with its spinner (ShowLoading/HideLoading) and
 * short tips. A tip is a copy of the loading label named Label_Tip that hides itself after
 * TipSeconds; a newer tip replaces the text and restarts the time.
 */
using UnityEngine;

public class UIMsg : BaseUI
{
    public const float TipSeconds = 2f;

    private MsgUINode node;
    private UILabel tipLabel;
    private DelayHideUtil tipHider;

    protected override void OnAwake()
    {
        base.OnAwake();
        node = new MsgUINode();
        node.InitListen(transform);
        node.Label_ClientVersionTxt.text = GlobalCfg.Version + GameCfg.GameConfig.Version;
        HideLoading();
    }

    public void ShowLoading(string text)
    {
        node.Label_Loading.text = text;
        node.Label_Loading.gameObject.SetActive(true);
        node.Sprite_LoadingAnim.gameObject.SetActive(true);
    }

    public void HideLoading()
    {
        node.Label_Loading.gameObject.SetActive(false);
        node.Sprite_LoadingAnim.gameObject.SetActive(false);
    }

    public void ShowTip(string msg)
    {
        if (tipLabel == null)
        {
            GameObject source = node.Label_Loading.gameObject;
            GameObject tip = Instantiate(source) as GameObject;
            tip.name = "Label_Tip";
            tip.transform.parent = source.transform.parent;
            tip.transform.localPosition = source.transform.localPosition + new Vector3(0, 80, 0);
            tip.transform.localScale = source.transform.localScale;
            tipLabel = tip.GetComponent<UILabel>();
            tipHider = tip.AddComponent<DelayHideUtil>();
        }
        tipLabel.text = msg;
        tipHider.Show(TipSeconds);
    }
}
