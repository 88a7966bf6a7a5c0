/*
 * Modal message box over the current screen. ShowBox fills the title and text and shows either
 * a confirm/cancel pair (button texts may be given) or, when onlySure is set, a lone continue
 * button. Any button closes the box and then runs its callback: confirm and continue run onSure,
 * cancel runs onCancel. SetTransDepth moves the next box shown along z, e.g. in front of a 3D
 * view.
 */
using System;
using UnityEngine;

public class UIMessageBox : BaseUI
{
    public const string DefaultSure = "确定";
    public const string DefaultCancel = "取消";

    private static float nextDepth;

    private MessageBoxUINode ui;
    private Action sure;
    private Action cancel;

    public static void SetTransDepth(float depth)
    {
        nextDepth = depth;
    }

    public static void ShowBox(string content, string title, Action onSure, Action onCancel = null, bool onlySure = false)
    {
        Show(content, title, DefaultSure, DefaultCancel, onSure, onCancel, onlySure);
    }

    public static void ShowBox(string content, string title, string sureText, string cancelText, Action onSure, Action onCancel = null)
    {
        Show(content, title, sureText, cancelText, onSure, onCancel, false);
    }

    private static void Show(string content, string title, string sureText, string cancelText, Action onSure, Action onCancel, bool onlySure)
    {
        Singleton<UIManager>.Instance.OpenUI<UIMessageBox>();
        UIMessageBox box = Singleton<UIManager>.Instance.GetUI<UIMessageBox>();
        Vector3 pos = box.transform.localPosition;
        box.transform.localPosition = new Vector3(pos.x, pos.y, nextDepth);
        nextDepth = 0;
        box.Fill(content, title, sureText, cancelText, onSure, onCancel, onlySure);
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        ui = new MessageBoxUINode();
        ui.InitListen(transform);
        ui.m_Button_SureButton.onClick = OnSure;
        ui.m_Button_Continue.onClick = OnSure;
        ui.m_Button_Cancel.onClick = OnCancel;
    }

    private void Fill(string content, string title, string sureText, string cancelText, Action onSure, Action onCancel, bool onlySure)
    {
        sure = onSure;
        cancel = onCancel;
        ui.Label_Title.text = title;
        ui.Label_Content.text = content;
        ui.Label_Color_Sure.text = sureText;
        ui.Label_Color_Cancel.text = cancelText;
        ui.Label_Color_Continue.text = sureText;
        ui.m_Button_SureButton.gameObject.SetActive(!onlySure);
        ui.m_Button_Cancel.gameObject.SetActive(!onlySure);
        ui.m_Button_Continue.gameObject.SetActive(onlySure);
    }

    private void OnSure(BaseUIButton btn)
    {
        Finish(sure);
    }

    private void OnCancel(BaseUIButton btn)
    {
        Finish(cancel);
    }

    private void Finish(Action callback)
    {
        sure = null;
        cancel = null;
        Singleton<UIManager>.Instance.CloseUI<UIMessageBox>();
        if (callback != null)
        {
            callback();
        }
    }
}
