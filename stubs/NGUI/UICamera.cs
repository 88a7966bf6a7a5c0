// Stand-in for NGUI's UICamera: the UI event camera; delivers press, drag, release and click messages to the touched object.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification
    {
        None,
        Always,
        BasedOnDelta,
    }

    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 totalDelta;
        public GameObject pressed;
        public GameObject dragged;
        public ClickNotification clickNotification = ClickNotification.Always;
        public bool dragStarted;
    }

    public static List<UICamera> list = new List<UICamera>();
    public static UICamera current;
    public static Camera currentCamera;
    public static MouseOrTouch currentTouch;
    public static Vector3 lastWorldPosition = Vector3.zero;
    public static GameObject fallThrough;

    // Screen pixels a touch may move and still count as a click when clickNotification is BasedOnDelta.
    public float touchClickThreshold = 40f;

    private static readonly MouseOrTouch mTouch = new MouseOrTouch();
    private static GameObject mHover;
    private static GameObject mSelected;

    public Camera cachedCamera
    {
        get { return GetComponent<Camera>(); }
    }

    // The object under the touch. A touch landing on no widget falls through to fallThrough or,
    // when none is set, to the root object of the UI camera's hierarchy.
    public static GameObject hoveredObject
    {
        get
        {
            if (mHover != null)
            {
                return mHover;
            }
            if (fallThrough != null)
            {
                return fallThrough;
            }
            UICamera cam = eventCamera;
            return cam != null ? cam.transform.root.gameObject : null;
        }
        set
        {
            Hover(value);
        }
    }

    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value)
            {
                return;
            }
            GameObject old = mSelected;
            mSelected = value;
            Notify(old, "OnSelect", false);
            Notify(value, "OnSelect", true);
        }
    }

    private static UICamera eventCamera
    {
        get
        {
            foreach (UICamera cam in list)
            {
                if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy)
                {
                    return cam;
                }
            }
            return list.Count > 0 ? list[0] : null;
        }
    }

    protected virtual void Awake()
    {
        list.Add(this);
        if (currentCamera == null)
        {
            currentCamera = cachedCamera;
        }
    }

    protected virtual void Update()
    {
        currentCamera = cachedCamera;
    }

    protected virtual void OnDestroy()
    {
        list.Remove(this);
        if (current == this)
        {
            current = null;
        }
    }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    // Entry for the player program and the tests: moves the touch over go (or off every widget when go is null).
    public static void Hover(GameObject go)
    {
        if (mHover == go)
        {
            return;
        }
        GameObject old = mHover;
        mHover = go;
        Notify(old, "OnHover", false);
        Notify(go, "OnHover", true);
    }

    // Entry for the player program and the tests: a tap on go, as a press followed by a release on it.
    public static void Click(GameObject go)
    {
        Press(go, true);
        Press(go, false);
    }

    // Entry for the player program and the tests: a touch going down on (or lifting from) go at its position.
    public static void Press(GameObject go, bool pressed)
    {
        Press(go, pressed, go != null ? go.transform.position : lastWorldPosition);
    }

    // As Press(go, pressed), with the touch at the given world position.
    public static void Press(GameObject go, bool pressed, Vector3 worldPosition)
    {
        Begin();
        try
        {
            SetPosition(worldPosition);
            if (pressed)
            {
                mTouch.totalDelta = Vector2.zero;
                mTouch.pressed = go;
                mTouch.dragged = go;
                mTouch.dragStarted = false;
                mTouch.clickNotification = ClickNotification.BasedOnDelta;
                Hover(go);
                Notify(go, "OnPress", true);
                selectedObject = go;
            }
            else
            {
                GameObject was = mTouch.pressed != null ? mTouch.pressed : go;
                if (mTouch.dragStarted)
                {
                    Notify(mTouch.dragged, "OnDragEnd", null);
                }
                Notify(was, "OnPress", false);
                bool click = mTouch.clickNotification == ClickNotification.Always
                    || (mTouch.clickNotification == ClickNotification.BasedOnDelta
                        && mTouch.totalDelta.magnitude <= (current != null ? current.touchClickThreshold : 40f));
                if (click && was == go)
                {
                    Notify(go, "OnClick", null);
                }
                mTouch.pressed = null;
                mTouch.dragged = null;
                mTouch.dragStarted = false;
                Hover(null);
            }
        }
        finally
        {
            End();
        }
    }

    // Entry for the player program and the tests: the touch pressed on go moves by delta screen pixels.
    public static void Drag(GameObject go, Vector2 delta)
    {
        Begin();
        try
        {
            if (mTouch.pressed == null)
            {
                mTouch.pressed = go;
            }
            mTouch.dragged = go;
            mTouch.pos += delta;
            mTouch.totalDelta += delta;
            if (currentCamera != null)
            {
                Vector3 screen = currentCamera.WorldToScreenPoint(lastWorldPosition);
                lastWorldPosition = currentCamera.ScreenToWorldPoint(new Vector3(mTouch.pos.x, mTouch.pos.y, screen.z));
            }
            else
            {
                lastWorldPosition += new Vector3(delta.x, delta.y, 0f);
            }
            if (!mTouch.dragStarted)
            {
                mTouch.dragStarted = true;
                Notify(go, "OnDragStart", null);
            }
            Notify(go, "OnDrag", delta);
        }
        finally
        {
            End();
        }
    }

    private static void SetPosition(Vector3 worldPosition)
    {
        lastWorldPosition = worldPosition;
        if (currentCamera != null)
        {
            Vector3 screen = currentCamera.WorldToScreenPoint(worldPosition);
            mTouch.pos = new Vector2(screen.x, screen.y);
        }
        else
        {
            mTouch.pos = new Vector2(worldPosition.x, worldPosition.y);
        }
    }

    private static void Begin()
    {
        current = eventCamera;
        if (current != null)
        {
            currentCamera = current.cachedCamera;
        }
        currentTouch = mTouch;
    }

    private static void End()
    {
        current = null;
        currentTouch = null;
    }
}
