/*
 * Sets the widget's colour to colorOn or colorOff on each OnToggle message; messages that arrive
 * while widget is null are ignored.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Extended/Toggle Label Color")]
[RequireComponent(typeof(UIWidget))]
public class UIToggleWidgetColor : MonoBehaviour {
	public UIWidget widget;
	public Color colorOn;
	public Color colorOff;
	
	// Use this for initialization
	void Start () {
		widget = GetComponent<UIWidget>();
	}
	
	void OnToggle(bool state)
	{
		if (widget == null)
			return;
		
		if (state)
		{
			widget.color = colorOn;
		}
		else
		{
			widget.color = colorOff;
		}
	}
}
