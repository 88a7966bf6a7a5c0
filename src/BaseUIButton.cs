/*
 * Base button that turns NGUI's click, press, hover and drag messages into delegate calls passing
 * itself. Each call does nothing when no handler is set. Team and Val are free tags for handlers
 * to read.
 */
using System;
using UnityEngine;

public class BaseUIButton : MonoBehaviour
{
    public Action<BaseUIButton> onClick;
    public Action<BaseUIButton> onHover;
    public Action<BaseUIButton> onDragOver;
    public Action<BaseUIButton> onDragEnd;
    
    public string Team = string.Empty;
    public string Val = string.Empty;

    public Action<BaseUIButton, bool> onPress;

    protected virtual void Awake() { }

    protected virtual void Start() { }

    /// <summary>
    /// Only onClick and onHover are cleared here; onPress, onDragOver and onDragEnd keep their
    /// handlers.
    /// </summary>
    public virtual void OnDestroy() {
        onClick = null;
        onHover = null;
    }

    protected virtual void OnClick()
    {
        if (onClick == null)
        {
            return;
        }

        onClick(this);
    }

    protected virtual void OnPress(bool isPress)
    {
        if (onPress == null)
        {
            return;
        }

        onPress(this,isPress);
    }

    /// <summary>
    /// The hover flag isn't forwarded, so onHover fires both on enter and on leave.
    /// </summary>
    protected virtual void OnHover(bool isHover)
    {
        if (onHover == null)
        {
            return;
        }

        onHover(this);
    }

    protected virtual void OnDragOver()
    {
        if (onDragOver == null)
        {
            return;
        }

        onDragOver(this);
    }

    protected virtual void OnDragEnd()
    {
        if (onDragEnd == null)
        {
            return;
        }

        onDragEnd(this);
    }
}
