/*
 * Base class for UI windows. Awake caches UIRefrence and calls OnAwake. Open, Close and InfoUpdate
 * forward to virtual hooks that subclasses override. Open's default hook activates the object, and
 * then an attached UIPlayTween is played forward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using message;

public class BaseUI : MonoBehaviour
{

    public enum EUIType
    {
        MessageUI,
        PromptUI,
        MessageNoBackUI,
    }

    protected UIRefrence mUIRefrence;
    public EUIType uiType;
    public bool IsDestroy = false;


    void Awake()
    {

        mUIRefrence = GetComponent<UIRefrence>();

        OnAwake();
    }

    protected IEnumerator Play()
    {
        UIPlayTween tween = GetComponent<UIPlayTween>();

        if (tween == null)
        {

            yield break;
        }

        // The tween starts only after waiting one fixed update.
        yield return new WaitForFixedUpdate();

        tween.Play(true);
    }

    public void Open()
    {
        OnOpen();

        // Unity cannot start a coroutine on an inactive object. So if an OnOpen override skips
        // Show, no tween plays.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(Play());
        }
    }

    public void Close()
    {
        OnClose();
    }

    public void InfoUpdate(message.MsgType method)
    {
        OnInfoUpdate(method);
    }

    public void Show()
    {
        if (gameObject != null)
        {
            gameObject.SetActive(true);
        }
    }

    public void Hide()
    {
        if (gameObject != null)
        {
            gameObject.SetActive(false);
        }
    }

    public bool IsOpen
    {
        get
        {
            // activeSelf ignores parents, so this can be true while an inactive parent hides the
            // window.
            return gameObject.activeSelf;
        }
    }

    protected virtual void OnAwake()
    {
    }

    protected virtual void OnOpen()
    {
        Show();
    }

    protected virtual void OnClose()
    {
    }

    protected virtual void OnInfoUpdate(MsgType method)
    {
    }

    /// <summary>
    /// Stops the Play coroutine if the window is destroyed while it waits.
    /// </summary>
    public virtual void OnDestroy()
    {
        StopAllCoroutines();
    }
}
