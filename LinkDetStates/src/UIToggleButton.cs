/*
 * An on/off button that sends "OnToggle" with its state to the target object, or broadcasts it to
 * the target's children. A click raises OnToggleChange to choose the new state; if the state
 * changes, it notifies and then raises OnChanged.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Extended/Toggle Button")]
public class UIToggleButton : MonoBehaviour
{
	const string functionName = "OnToggle";
	const string functionNameSwtich = "OnSwitch";
	
	private bool isToggle = false;
	public bool IsToggle
	{
		get{ return isToggle; }
		// Notifies even when the value is unchanged, and raises neither event.
		set
		{
			isToggle = value;
			Notify();
		}
	}
	
	public bool startNotify = false;
	public bool startState = false;
	
	public GameObject target;
	public bool includeChildren = false;
	
	public event OnToggleChangeCallback OnToggleChange;
	public event OnToggleChangeCallback OnChanged;
	
	// Use this for initialization
	void Awake () {
		isToggle = startState;
	}
	
	void Start () {
		if (startNotify)
			Notify();
	}
	
	public void Notify()
	{
		if (string.IsNullOrEmpty(functionName)) 
			return;
		
		// With no target assigned, the button's own object becomes the target and stays so.
		if (target == null)
			target = this.gameObject;
		
		if (includeChildren)
			target.BroadcastMessage(functionName, isToggle, SendMessageOptions.DontRequireReceiver);
		else
			target.SendMessage(functionName, isToggle, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnClick()
	{
		if (enabled)
		{
			// The new state comes only from OnToggleChange's return value, so with no subscriber a
			// click leaves the state unchanged.
			bool toggle = isToggle; // allow event handle cancel change
			
			if (OnToggleChange != null)
			{
				toggle = OnToggleChange(this, isToggle);
			}
			
			if (toggle == isToggle) 
				return;
			
			isToggle = toggle;
			Notify();
			
			if (OnChanged != null)
			{
				OnChanged(this, isToggle);
			}
		}
	}
	
	
	public void DisableInput()
	{
		collider.enabled = false;
	}
	public void EnableInput()
	{
		collider.enabled = true;
	}
}
