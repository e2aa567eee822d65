/*
 * Shows short text tips on screen through one lazily created MenuTip instance built from a prefab.
 * The static ShowTip overloads create that instance if needed, then either display a tip at once
 * or queue it. Update counts down the displayed tip's remaining time and starts a fade-out in its
 * last 0.21 seconds. Once the tip expires, Update shows the next queued tip or, with the queue
 * empty, clears the label and deactivates the object. ImmediatelyShowTip places a tip at a screen
 * edge or the centre of the UI camera, or at a local position under a given parent. Clear drops
 * everything pending, and ReleaseObject destroys the instance so the next ShowTip builds a new
 * one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuTip : MonoBehaviour
{
    /// <summary>
    /// Single shared instance, set only by CreateTip and reset to null by ReleaseObject. Until a
    /// ShowTip call creates it, IsShow is false and Clear and ReleaseObject do nothing.
    /// </summary>
    static MenuTip instance;

        
	/// <summary>
	/// Label that receives each tip's text, colour and effect settings; Update and InternalClear
	/// empty it when nothing is showing.
	/// </summary>
	public UILabel content;
    /// <summary>
    /// Background sprite whose pivot is set from the tip's screen side, and whose position and
    /// scaled size decide where CaculateLabelPos puts the label.
    /// </summary>
    public UISlicedSprite bg;

    /// <summary>
    /// 缓存gameObject的transform，以后可能会有移动
    /// </summary>
    Transform cachedTrans;

    /// <summary>
    /// 是否正在显示
    /// </summary>
    public static bool IsShow
    {
        get
        {
            // True only while a tip is actually on screen; tips still waiting in the queue do not
            // count.
            return instance != null && !(instance.curDisplayedTip == null);
        }
    }

    /// <summary>
    /// Tip currently on screen; Update treats null as free to show the next queued tip.
    /// </summary>
    Tip curDisplayedTip = null; 

    /// <summary>
    /// Tips waiting to be shown in first-in, first-out order, filled by AddTipMsg when ShowTip is
    /// called without immediate display.
    /// </summary>
    Queue<Tip> tipQueue = new Queue<Tip>();
        
      

    /// <summary>
    /// One tip request. Update decrements tipDuration in place, so it holds the remaining time
    /// rather than the original length. locaPos is a local position under parent when parent is
    /// set, and a pixel offset from the chosen screen point when parent is null.
    /// </summary>
    public class Tip
    {
        public string content;
        public float tipDuration;
        public Vector3 locaPos;
        public Transform parent;
        /// <summary>
        /// 相对ui camera的屏幕位置
        /// </summary>
        public UIAnchor.Side alignSide = UIAnchor.Side.Center;
        public Color color;
        public UILabel.Effect effectStyle;
        public Color effectColor;

        /// <summary>
        /// Hidden so every Tip is built through the full constructor.
        /// </summary>
        private Tip() { }
        public Tip(string _content, float _duration, Vector3 _pos, Transform _parent, Color _color
            ,UILabel.Effect _effectStyle,Color _effectColor, UIAnchor.Side side=UIAnchor.Side.Center
            )
        {
            this.content = _content;
            this.tipDuration = _duration;
            this.locaPos = _pos;
            this.parent = _parent;
            this.alignSide = side;
            this.color = _color;
            this.effectStyle = _effectStyle;
            this.effectColor = _effectColor;
        }
    }

    /// <summary>
    /// Moves the label relative to the background. With a Center pivot, the label is centred 20
    /// units below the background's local position. Otherwise the code takes the background's
    /// midpoint and flips each axis by the pivot: x is negated for right-side pivots and zeroed for
    /// Top/Bottom, and y is negated for top-side pivots and zeroed for Left/Right.
    /// </summary>
    void CaculateLabelPos()
    {
        var p = bg.pivot;
        if (p == UIWidget.Pivot.Center)
        {
            content.pivot = UIWidget.Pivot.Center;
            content.cachedTransform.localPosition = bg.cachedTransform.localPosition - new Vector3(0, 20, 0);
            return;
        }
        var region = new Rect();
        var trans = bg.cachedTransform;
        var sc = trans.localScale;
        var pos = trans.localPosition;
        var relativeScale = (Vector3)bg.relativeSize;
        region.x = pos.x;
        region.y = pos.y;
        region.width = relativeScale.x * sc.x;
        region.height = relativeScale.y * sc.y;
        float left = 1f;
        float bottom = 1f;
        if (p == UIWidget.Pivot.Right || p == UIWidget.Pivot.TopRight || p == UIWidget.Pivot.BottomRight)
        {
            left = -1f;
        }
        else if (p == UIWidget.Pivot.Top || p == UIWidget.Pivot.Bottom)
        {
            left = 0f;
        }
        if (p == UIWidget.Pivot.Top || p == UIWidget.Pivot.TopLeft || p == UIWidget.Pivot.TopRight)
        {
            bottom = -1f;
        }
        else if (p == UIWidget.Pivot.Left || p == UIWidget.Pivot.Right)
        {
            bottom = 0f;
        }
        // Because region.x is pos.x, this halves to pos.x plus half the scaled width. Example:
        // background at (10, 0) with relativeSize (1, 1), scale (200, 80) and pivot TopRight gives
        // midpoint (110, 40), which the flips turn into (-110, -40).
        float x = (region.xMin + region.xMax) * 0.5f;
        float y = (region.yMin + region.yMax) * 0.5f;

        Vector3 newSidePos = new Vector3(left * x, bottom * y, 0);

        newSidePos.x = Mathf.RoundToInt(newSidePos.x);
        newSidePos.y = Mathf.RoundToInt(newSidePos.y);
        // The rounded point is in the label parent's space, and TransformPoint turns it into the
        // world position assigned below. Without a parent, the local value is assigned as the
        // world position directly.
        var parent = content.cachedTransform.parent;
        if (parent != null)
        {
            newSidePos = parent.TransformPoint(newSidePos);
        }

        if (content.cachedTransform.position != newSidePos)
            content.cachedTransform.position = newSidePos;
    }

    /// <summary>
    /// 立即展示提示
    /// </summary>
    void ImmediatelyShowTip(Tip tip)
    {
        // Replaces any tip already on screen without touching the queue; the replaced tip is
        // simply dropped.
        curDisplayedTip = tip;
        content.text = curDisplayedTip.content;
        content.color = curDisplayedTip.color;
        content.effectStyle = curDisplayedTip.effectStyle;
        content.effectColor = curDisplayedTip.effectColor;
        if (curDisplayedTip.parent == null)
        {
            // With no parent, the tip goes under the UI camera. The start point is the centre of
            // the camera's pixel rect, moved to the left/right or bottom/top edge for sides that
            // name one.
            cachedTrans.parent =ssGame.UICamera.transform;
			// 屏幕相对位置
				var side =curDisplayedTip.alignSide;
			var camera = ssGame.UICamera;
			var region =camera.pixelRect;
			float x = (region.xMin + region.xMax) * 0.5f;
			float y = (region.yMin + region.yMax) * 0.5f;

			Vector3 newSidePos = new Vector3(x,y,0);

			// Example with a 1280x720 pixel rect at the origin: BottomLeft gives (0, 0), Top gives
			// (640, 720), and Center stays at (640, 360).
			if (side != UIAnchor.Side.Center)
			{
				if (side == UIAnchor.Side.Left || side == UIAnchor.Side.TopLeft || side == UIAnchor.Side.BottomLeft)
				{
					newSidePos.x = region.xMin;
				}
				else if (side == UIAnchor.Side.Right || side == UIAnchor.Side.TopRight || side == UIAnchor.Side.BottomRight)
				{
					newSidePos.x= region.xMax;
				}
				else
				{
					newSidePos.x = x;
				}

				if (side == UIAnchor.Side.Bottom || side == UIAnchor.Side.BottomLeft || side == UIAnchor.Side.BottomRight)
				{
					newSidePos.y = region.yMin;
				}
				else if (side == UIAnchor.Side.Top || side == UIAnchor.Side.TopLeft || side == UIAnchor.Side.TopRight)
				{
					newSidePos.y = region.yMax;
				}
				else
				{
					newSidePos.y = y;
				}
			}
			//根据方向确定信息框定位点的顶点位置
			var pivot = UIWidget.Pivot.Center;
			// The background's pivot is matched to the side, so the box is held at that screen
			// point by its own matching corner or edge. CaculateLabelPos must run after the pivot
			// is set because it reads it.
			switch (side)
			{
				case UIAnchor.Side.BottomLeft:
					pivot = UIWidget.Pivot.BottomLeft;
					break;
				case UIAnchor.Side.Bottom:
					pivot = UIWidget.Pivot.Bottom;
					break;
				case UIAnchor.Side.BottomRight:
					pivot = UIWidget.Pivot.BottomRight;
					break;
				case UIAnchor.Side.Left:
					pivot = UIWidget.Pivot.Left;
					break;
				case UIAnchor.Side.Center:
					pivot = UIWidget.Pivot.Center;
					break;
				case UIAnchor.Side.Right:
					pivot = UIWidget.Pivot.Right;
					break;
				case UIAnchor.Side.TopLeft:
					pivot = UIWidget.Pivot.TopLeft;
					break;
				case UIAnchor.Side.Top:
					pivot = UIWidget.Pivot.Top;
					break;
				case UIAnchor.Side.TopRight:
					pivot = UIWidget.Pivot.TopRight;
					break;
			}

			this.bg.pivot = pivot;
			CaculateLabelPos();

			// locaPos is added in screen pixels before conversion. So the position overload of
			// ShowTip with a null parent treats localPosition as a pixel offset from the screen
			// centre. ScreenToWorldPoint then gives the world position.
			newSidePos += curDisplayedTip.locaPos;
			newSidePos = camera.ScreenToWorldPoint(newSidePos);
			if (cachedTrans.position != newSidePos)
				cachedTrans.position = newSidePos;
		}
        else
        {
            // With a parent, the screen-side logic and the pivot change are skipped, and locaPos
            // is used as a plain local position.
            cachedTrans.parent = curDisplayedTip.parent;
            cachedTrans.localPosition = curDisplayedTip.locaPos;
        }
        // Scale is reset after reparenting in both branches.
        cachedTrans.localScale = ssUtil.OneVect;

        //Z 设定为-32，覆盖比较上层的内容
        var pos = this.transform.localPosition;
        pos.z =-32.0f;
        this.transform.localPosition = pos;

        // Fade-in from fully transparent to opaque over 0.2 s, started again for each tip shown.
        var ta=MultiTweenAlpha.Begin(gameObject, 0.2f, 1f);
        ta.from = 0;
    }

    void Update()
    {
        // Each frame does one of three things: it ticks the current tip, starts the next queued
        // tip, or clears the label and deactivates the object. Deactivation stops further Update
        // calls until AddTipMsg or ShowTip reactivates the object.
        if (curDisplayedTip != null)
        {
            curDisplayedTip.tipDuration -= Time.deltaTime;
            if (curDisplayedTip.tipDuration < 0.0f)
            {
                // Expiry only frees the slot; the next queued tip starts on the following frame.
                curDisplayedTip = null;
            }
            else if (curDisplayedTip.tipDuration < 0.21f)
            {
                // MultiTweenAlpha.Begin is called on every frame in the final 0.21 s window, with
                // a 0.2 s fade to alpha 0. Example: a 3 s tip stays fully visible for about 2.79 s
                // before this window begins.
                MultiTweenAlpha.Begin(gameObject, 0.2f, 0);
            }

        }
        else if (tipQueue.Count > 0)
        {
            ImmediatelyShowTip(tipQueue.Dequeue());
        }
        else
        {
            content.text = string.Empty;
            gameObject.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// Queues a tip and reactivates the object, because Update deactivated it when the queue last
    /// ran empty.
    /// </summary>
    void AddTipMsg(string tipContent, Vector3 localPos, Transform parent, float duration, UIAnchor.Side side, Color color, UILabel.Effect effectStyle,
        Color effectColor
    )
    {
        tipQueue.Enqueue(new Tip(tipContent, duration, localPos, parent, color, effectStyle, effectColor, side));
        if (!gameObject.active)
            gameObject.SetActiveRecursively(true);
    }


    /// <summary>
    /// Loads and instantiates the prefab once. The transform must be cached here, because
    /// ImmediatelyShowTip reparents and moves cachedTrans.
    /// </summary>
    static void CreateTip()
    {
        if (instance == null)
        {
            GameObject gameObject = GameObject.Instantiate(Resources.Load("UI/Normal/MenuTip")) as GameObject;
            instance = gameObject.GetComponent<MenuTip>();
            instance.cachedTrans = gameObject.transform;
            // Initial fade from 0 to 1 over 0.2 s, played once with ease-in-out.
            var ta = MultiTweenAlpha.Begin(gameObject, 0.2f, 1);
            ta.from = 0;
            ta.style = UITweener.Style.Once;
            ta.method = UITweener.Method.EaseInOut;
        }
    }
    public static MenuTip ShowTip(string tipContent, UIAnchor.Side screenside, Color color,  bool bShowImmediatelly = false, float duration = 3f)
    {
        // Forwards with no label effect and a black effect colour.
        return ShowTip(tipContent, screenside, color, UILabel.Effect.None, Color.black, bShowImmediatelly, duration);
    }

    public static MenuTip ShowTip(string tipContent, UIAnchor.Side screenside, Color color,
        UILabel.Effect effectStyle,
        Color effectColor,
        bool bShowImmediatelly = false, float duration = 3f)
    {
        CreateTip();

        // Immediate display bypasses the queue without clearing it, so queued tips resume after
        // this one expires.
        if (bShowImmediatelly)
        {
            if (!instance.gameObject.active)
                instance.gameObject.SetActiveRecursively(true);

            instance.ImmediatelyShowTip(new Tip(tipContent, duration, ssUtil.ZeroVect, null, color, effectStyle, effectColor, screenside));
        }
        else
        {
            instance.AddTipMsg(tipContent, ssUtil.ZeroVect, null, duration, screenside, color, effectStyle, effectColor);
        }
        
        return instance;
    }

    /// <summary>
    /// Position overload: its Tip gets the default Center side. With a null parent, localPosition
    /// is a pixel offset from the screen centre; with a parent, it is a local position under that
    /// transform.
    /// </summary>
    public static MenuTip ShowTip(string tipContent, Vector3 localPosition, Color color, UILabel.Effect effectStyle,
        Color effectColor, Transform parent=null,
        bool bShowImmediatelly = false, float duration = 3f)
    {
        CreateTip();

        if (bShowImmediatelly)
        {
            if (!instance.gameObject.active)
                instance.gameObject.SetActiveRecursively(true);

            instance.ImmediatelyShowTip(new Tip(tipContent, duration, localPosition, parent, color, effectStyle, effectColor));
        }
        else
        {
            instance.AddTipMsg(tipContent, localPosition, parent, duration, UIAnchor.Side.Center, color, effectStyle, effectColor);
        }

        return instance;
    }
    void InternalClear()
    { 
        // Empties the queue and the current tip together, so Update does not bring a tip back
        // after the object is next activated.
        tipQueue.Clear();
        curDisplayedTip = null;
        content.text = String.Empty;
        gameObject.SetActiveRecursively(false);
    }
    public static void Clear()
    {
        if (instance != null)
        {
            instance.InternalClear();
        }
    }

    public static void ReleaseObject()
    {
        if (instance != null)
        {
            Destroy(instance.gameObject);
            // Nulling instance lets CreateTip load a fresh copy on the next ShowTip.
            instance = null;
        }
    }

}
