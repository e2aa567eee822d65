/*
 * Makes a set of UIToggleButton components act as one choice: turning a button on turns the others
 * off, and a button that is on is not turned off by clicking it. State is the index of the first
 * button that is on, or -1. After each change, Send delivers functionName with that index to the
 * target. Awake takes the buttons from the children when none are assigned, subscribes to their
 * events and applies startState.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Extended/Radio Group")]
public class UIRadioGroup : MonoBehaviour
{
	public bool startNotify = false;
	public int startState = 0;
	
	public GameObject target;
	public string functionName = null;
	public bool includeChildren = false;
	
	public UIToggleButton[] buttons;
	
	public int State 
	{
		get
		{
			for (int i = 0, imax = buttons.Length; i < imax && i < 16; ++i)
			{
				if (buttons[i].IsToggle) return i;
			}
			return -1;
		}
		set
		{
			// Turns on only the button at value; any value outside the array, such as -1, turns
			// all off. Each assignment makes that button send its own OnToggle.
			for (int i = 0, imax = buttons.Length; i < imax && i < 32; ++i)
			{
				buttons[i].IsToggle = (i == value);
			}
		}
	}
	
	// Use this for initialization
	void Awake () 
	{
		if (buttons == null || buttons.Length <= 0)
		{
			buttons = gameObject.GetComponentsInChildren<UIToggleButton>();
		}
		
		for (int i = 0; i < buttons.Length; i++) 
		{
			buttons[i].OnToggleChange += OnToggleChange;
			buttons[i].OnChanged += OnChanged;
		}
		
		if (startState >= 0 && startState < buttons.Length)
			State = startState;
	}
	
	void Start () {
	}
	
	void OnEnable()
	{
		// Reassigning the same index makes every button re-send its current state.
		State = State; // force update toogle state
		
		if (startNotify) 
			Send();
	}
	
	void OnDisable()
	{
	}

	/// <summary>
	/// state is the sender's value before the click. Returning true turns an off button on, and
	/// keeps an on button on.
	/// </summary>
	bool OnToggleChange(UIToggleButton sender, bool state)
	{
		if (state) // cannot toggle off self
		{
			return true;
		}
		else // turn toogle on then off other buttons
		{
			foreach (UIToggleButton item in buttons)
			{
				if (item != sender) item.IsToggle = false;
			}
			return true;
		}
	}
	
	bool OnChanged(UIToggleButton sender, bool state)
	{
		Send();
		return false;
	}

	public void Send()
	{
		if (target == null)
		{
			target = this.gameObject;
		}
		
		if (includeChildren)
		{
			// GetComponentsInChildren includes the target's own transform, so the target receives
			// the message too.
			Transform[] list = target.GetComponentsInChildren<Transform>();
			for (int i=0; i<list.Length; ++i)
			{
				list[i].SendMessage(functionName, State, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			target.transform.SendMessage(functionName, State, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void DisableInput()
	{
		if (buttons == null)
			return;
		
		foreach (var button in buttons)
		{
			button.DisableInput();
		}
	}
	
	public void EnableInput()
	{
		if (buttons == null)
			return;
		
		foreach (var button in buttons)
		{
			button.EnableInput();
		}		
	}
}
