// Stand-in for NGUI 2.x: UI events and controls (event listener, button message and colour, camera state, input, slider, checkbox, popup list). Events reach them as Unity messages (OnClick, OnPress, ...) and they call the game's handlers.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Event state of the UI camera. No input device drives it in the stand-in; the values are what was set.</summary>
public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 delta;
        public GameObject current;
    }

    public static MouseOrTouch currentTouch = null;
    public static Vector2 currentInputDelta = Vector2.zero;
    public static GameObject genericEventHandler;

    /// <summary>While set, only this collider is meant to receive input (tutorial focus).</summary>
    public static Collider TargetCollider;

    public static void ClearTargetCollider() { TargetCollider = null; }

    /// <summary>True while an input field is selected.</summary>
    public static bool inputHasFocus { get { return UIInput.selection != null; } }
}

/// <summary>Calls the delegates the game assigns when the object receives UI events.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }
}

/// <summary>On click, sends functionName to target (this object when none) with this object as the argument.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (enabled) Send();
    }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        if (target == null) target = gameObject;
        target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>Tweens the colour of tweenTarget on hover and press, back to its default colour otherwise.</summary>
public class UIButtonColor : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
    public Color pressed = Color.grey;
    public float duration = 0.2f;

    Color mColor = Color.white;
    bool mInitDone;

    /// <summary>The colour the target shows at rest, read from its widget the first time.</summary>
    public Color defaultColor
    {
        get
        {
            Init();
            return mColor;
        }
        set
        {
            Init();
            mColor = value;
        }
    }

    void Awake() { Init(); }

    void Init()
    {
        if (mInitDone) return;
        mInitDone = true;
        if (tweenTarget == null) tweenTarget = gameObject;
        UIWidget widget = tweenTarget.GetComponent<UIWidget>();
        mColor = widget != null ? widget.color : Color.white;
    }

    /// <summary>A re-enabled button shows its default colour at once.</summary>
    protected virtual void OnEnable()
    {
        Init();
        if (tweenTarget == null) return;
        TweenColor tc = tweenTarget.GetComponent<TweenColor>();
        if (tc != null)
        {
            tc.color = mColor;
            tc.enabled = false;
        }
    }

    protected virtual void OnHover(bool isOver)
    {
        if (!enabled) return;
        Init();
        if (tweenTarget != null) TweenColor.Begin(tweenTarget, duration, isOver ? hover : mColor);
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (!enabled) return;
        Init();
        if (tweenTarget != null) TweenColor.Begin(tweenTarget, duration, isPressed ? pressed : mColor);
    }
}

/// <summary>A text field: its text shows in label, cut to maxChars (0 = no limit). Selection comes with OnSelect.</summary>
public class UIInput : MonoBehaviour
{
    internal static UIInput selection;

    public UILabel label;
    public int maxChars = 0;

    string mText = "";

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            if (maxChars > 0 && mText.Length > maxChars) mText = mText.Substring(0, maxChars);
            if (label != null) label.text = mText;
        }
    }

    void OnSelect(bool isSelected)
    {
        if (isSelected) selection = this;
        else if (selection == this) selection = null;
    }

    void OnDisable()
    {
        if (selection == this) selection = null;
    }
}

/// <summary>A 0..1 slider; the value shows as the fill of a filled foreground sprite or as its width out of fullSize.</summary>
public class UISlider : MonoBehaviour
{
    public Transform foreground;
    public Vector2 fullSize = Vector2.zero;

    [SerializeField] float rawValue = 1f;

    public float sliderValue
    {
        get { return rawValue; }
        set
        {
            rawValue = Mathf.Clamp01(value);
            UpdateForeground();
        }
    }

    void UpdateForeground()
    {
        if (foreground == null) return;
        UIFilledSprite filled = foreground.GetComponent<UIFilledSprite>();
        if (filled != null)
        {
            filled.fillAmount = rawValue;
            return;
        }
        if (fullSize.x > 0f)
        {
            Vector3 ls = foreground.localScale;
            ls.x = fullSize.x * rawValue;
            foreground.localScale = ls;
        }
    }
}

/// <summary>
/// A checkbox; a click flips it. With radioButtonRoot set, checking it unchecks the other
/// checkboxes under that root, and a checked one is not unchecked by a click. Changes send
/// functionName (with the new state) to eventReceiver, except through SetNoNotify.
/// </summary>
public class UICheckbox : MonoBehaviour
{
    public Transform radioButtonRoot;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";

    [SerializeField] bool mChecked;

    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            if (radioButtonRoot == null || value) Set(value, true);
        }
    }

    public void SetNoNotify(bool state) { Set(state, false); }

    void OnClick()
    {
        if (enabled) isChecked = !isChecked;
    }

    void Set(bool state, bool notify)
    {
        if (mChecked == state) return;

        if (radioButtonRoot != null && state)
        {
            UICheckbox[] boxes = radioButtonRoot.GetComponentsInChildren<UICheckbox>(true);
            for (int i = 0; i < boxes.Length; ++i)
            {
                UICheckbox cb = boxes[i];
                if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false, notify);
            }
        }

        mChecked = state;

        if (notify && eventReceiver != null && !string.IsNullOrEmpty(functionName))
            eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>A list of options; setting selection sends functionName (with the new selection) to eventReceiver.</summary>
public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public GameObject eventReceiver;
    public string functionName = "OnSelectionChange";

    [SerializeField] string mSelectedItem;

    public string selection
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, mSelectedItem, SendMessageOptions.DontRequireReceiver);
        }
    }
}
