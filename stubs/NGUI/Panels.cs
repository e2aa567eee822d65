// Stand-in for NGUI 2.x: panels, clipping, draggable panels and springs, anchors, stretch and the UI root. They keep and move transforms; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping { None, HardClip, AlphaClip, SoftClip }
}

public class UIPanel : MonoBehaviour
{
    [SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    [SerializeField] Vector4 mClipRange = Vector4.zero;

    public bool widgetsAreStatic = false;
    public bool disableUpdateWhenPause = false;

    public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }

    /// <summary>Clip area in the panel's local space: centre x, centre y, width, height.</summary>
    public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }

    /// <summary>Whether a world position lies inside the clip area (always, without clipping; a zero size does not limit that axis).</summary>
    public bool IsVisible(Vector3 worldPos)
    {
        if (mClipping == UIDrawCall.Clipping.None) return true;
        Vector3 p = transform.InverseTransformPoint(worldPos);
        float hx = mClipRange.z * 0.5f, hy = mClipRange.w * 0.5f;
        if (hx > 0f && (p.x < mClipRange.x - hx || p.x > mClipRange.x + hx)) return false;
        if (hy > 0f && (p.y < mClipRange.y - hy || p.y > mClipRange.y + hy)) return false;
        return true;
    }

    /// <summary>Lays the panel out again: a draggable panel on it returns to its start position.</summary>
    public void Reposition()
    {
        UIDraggablePanel drag = GetComponent<UIDraggablePanel>();
        if (drag != null) drag.ResetPosition();
    }
}

/// <summary>Moves a clipped panel's contents while keeping the clip area where it is.</summary>
public class UIDraggablePanel : MonoBehaviour
{
    /// <summary>How much of a drag applies on each axis (0 locks the axis).</summary>
    public Vector3 scale = Vector3.one;
    public Vector3 currentMomentum = Vector3.zero;

    UIPanel mPanel;
    bool mPressed;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    bool HasClip { get { return panel != null && panel.clipping != UIDrawCall.Clipping.None; } }

    /// <summary>Bounds of the contents in the panel's local space.</summary>
    Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        if (panel != null)
        {
            Vector4 cr = panel.clipRange;
            cr.x -= relative.x;
            cr.y -= relative.y;
            panel.clipRange = cr;
        }
    }

    /// <summary>Puts the top-left of the contents at the top-left of the clip area.</summary>
    public void ResetPosition()
    {
        if (!HasClip) return;
        DisableSpring();
        currentMomentum = Vector3.zero;
        Bounds b = bounds;
        Vector4 cr = panel.clipRange;
        Vector3 offset = new Vector3(
            scale.x != 0f ? (cr.x - cr.z * 0.5f) - b.min.x : 0f,
            scale.y != 0f ? (cr.y + cr.w * 0.5f) - b.max.y : 0f, 0f);
        MoveRelative(offset);
    }

    /// <summary>How far the contents must move to stay within the clip area (a short list sits at the top-left).</summary>
    Vector3 ConstrainOffset()
    {
        Bounds b = bounds;
        Vector4 cr = panel.clipRange;
        float left = cr.x - cr.z * 0.5f, right = cr.x + cr.z * 0.5f;
        float bottom = cr.y - cr.w * 0.5f, top = cr.y + cr.w * 0.5f;
        Vector3 offset = Vector3.zero;

        if (scale.x != 0f)
        {
            if (b.size.x <= cr.z || b.min.x > left) offset.x = left - b.min.x;
            else if (b.max.x < right) offset.x = right - b.max.x;
        }
        if (scale.y != 0f)
        {
            if (b.size.y <= cr.w || b.max.y < top) offset.y = top - b.max.y;
            else if (b.min.y > bottom) offset.y = bottom - b.min.y;
        }
        return offset;
    }

    /// <summary>Brings the contents back inside the clip area, at once or with a spring. True if they had to move.</summary>
    public bool RestrictWithinBounds(bool instant = false)
    {
        if (!HasClip) return false;
        Vector3 offset = ConstrainOffset();
        if (offset.magnitude <= 0.001f) return false;

        currentMomentum = Vector3.zero;
        if (instant)
        {
            DisableSpring();
            MoveRelative(offset);
        }
        else
        {
            SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
        }
        return true;
    }

    /// <summary>Shows the top of the contents.</summary>
    public void ScrollTop()
    {
        if (!HasClip) return;
        DisableSpring();
        currentMomentum = Vector3.zero;
        Vector4 cr = panel.clipRange;
        MoveRelative(new Vector3(0f, (cr.y + cr.w * 0.5f) - bounds.max.y, 0f));
    }

    /// <summary>Shows the bottom of the contents; contents shorter than the clip area stay at its top.</summary>
    public void ScrollBottom()
    {
        if (!HasClip) return;
        Bounds b = bounds;
        Vector4 cr = panel.clipRange;
        if (b.size.y <= cr.w)
        {
            ScrollTop();
            return;
        }
        DisableSpring();
        currentMomentum = Vector3.zero;
        MoveRelative(new Vector3(0f, (cr.y - cr.w * 0.5f) - b.min.y, 0f));
    }

    /// <summary>There are no scroll bars in the stand-in and the bounds are measured when needed, so nothing is kept up to date here.</summary>
    public void UpdateScrollbars(bool recalculateBounds) { }

    internal void Press(bool pressed)
    {
        mPressed = pressed;
        if (pressed)
        {
            DisableSpring();
            currentMomentum = Vector3.zero;
        }
        else
        {
            RestrictWithinBounds(false);
        }
    }

    /// <summary>A drag moves the contents by the screen delta times scale.</summary>
    internal void Drag(Vector2 delta)
    {
        if (!mPressed) return;
        Vector3 offset = new Vector3(delta.x * scale.x, delta.y * scale.y, 0f);
        currentMomentum = offset;
        MoveRelative(offset);
    }
}

/// <summary>Hands presses and drags on a panel's item to the draggable panel.</summary>
public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;

    void Start()
    {
        if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
    }

    void OnPress(bool pressed)
    {
        if (enabled && draggablePanel != null) draggablePanel.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && draggablePanel != null) draggablePanel.Drag(delta);
    }
}

/// <summary>Springs a panel's position to a target, keeping its clip area in place; switches itself off on arrival.</summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    void Update()
    {
        Transform t = transform;
        Vector3 before = t.localPosition;
        Vector3 after = Vector3.Lerp(before, target, NGUIMath.SpringLerp(strength, Time.deltaTime));

        if ((target - after).magnitude < 0.01f)
        {
            after = target;
            enabled = false;
        }
        t.localPosition = after;

        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector3 moved = after - before;
            Vector4 cr = panel.clipRange;
            cr.x -= moved.x;
            cr.y -= moved.y;
            panel.clipRange = cr;
        }
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}

/// <summary>Keeps the object at a side of the screen (through uiCamera) or of a container widget.</summary>
public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public Camera uiCamera = null;
    public UIWidget widgetContainer = null;
    public Side side = Side.Center;
    public float depthOffset = 0f;
    public Vector2 relativeOffset = Vector2.zero;

    /// <summary>Position of the side within a rectangle, 0..1 on each axis.</summary>
    Vector2 SideFraction
    {
        get
        {
            switch (side)
            {
                case Side.BottomLeft: return new Vector2(0f, 0f);
                case Side.Left: return new Vector2(0f, 0.5f);
                case Side.TopLeft: return new Vector2(0f, 1f);
                case Side.Top: return new Vector2(0.5f, 1f);
                case Side.TopRight: return new Vector2(1f, 1f);
                case Side.Right: return new Vector2(1f, 0.5f);
                case Side.BottomRight: return new Vector2(1f, 0f);
                case Side.Bottom: return new Vector2(0.5f, 0f);
                default: return new Vector2(0.5f, 0.5f);
            }
        }
    }

    void Update()
    {
        Vector2 f = SideFraction + relativeOffset;
        Transform t = transform;

        if (widgetContainer != null)
        {
            Vector2 size = widgetContainer.relativeSize;
            Vector2 off = widgetContainer.pivotOffset;
            Transform wt = widgetContainer.cachedTransform;
            Vector3 min = wt.TransformPoint(new Vector3(off.x * size.x, off.y * size.y - size.y, 0f));
            Vector3 max = wt.TransformPoint(new Vector3(off.x * size.x + size.x, off.y * size.y, 0f));
            t.position = new Vector3(Mathf.Lerp(min.x, max.x, f.x), Mathf.Lerp(min.y, max.y, f.y), t.position.z);
        }
        else if (uiCamera != null)
        {
            Vector3 v = new Vector3(Screen.width * f.x, Screen.height * f.y, 0f);
            if (uiCamera.orthographic)
            {
                v.x = Mathf.Round(v.x);
                v.y = Mathf.Round(v.y);
            }
            v.z = uiCamera.WorldToScreenPoint(t.position).z + depthOffset;
            t.position = uiCamera.ScreenToWorldPoint(v);
        }
    }
}

public class UIStretch : MonoBehaviour
{
    public Camera uiCamera = null;
}

/// <summary>Scales the UI so that activeHeight pixels span the screen, and broadcasts to every root.</summary>
public class UIRoot : MonoBehaviour
{
    static readonly List<UIRoot> mRoots = new List<UIRoot>();

    public bool automatic = true;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;

    /// <summary>The screen height clamped to min/max when automatic, otherwise manualHeight.</summary>
    public int activeHeight
    {
        get
        {
            if (!automatic) return manualHeight;
            int h = Mathf.Max(2, Screen.height);
            if (h < minimumHeight) return minimumHeight;
            if (h > maximumHeight) return maximumHeight;
            return h;
        }
    }

    void Awake() { mRoots.Add(this); }

    void OnDestroy() { mRoots.Remove(this); }

    void Update()
    {
        int height = activeHeight;
        if (height > 0)
        {
            float s = 2f / height;
            Vector3 ls = transform.localScale;
            if (ls.x != s || ls.y != s || ls.z != s) transform.localScale = new Vector3(s, s, s);
        }
    }

    /// <summary>Sends funcName with param to every object under every root.</summary>
    public static void Broadcast(string funcName, object param)
    {
        for (int i = 0; i < mRoots.Count; ++i)
        {
            UIRoot root = mRoots[i];
            if (root != null) root.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
        }
    }
}
