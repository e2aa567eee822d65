using UnityEngine;

/// <summary>
/// Activate or deactivate an object when this button is clicked. Useful for panels such as tooltips.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	/// <summary>
	/// Sets the target to state on every click. Repeat clicks do not toggle it.
	/// </summary>
	void OnClick ()
	{
		if (target != null) NGUITools.SetActive(target, state);
	}
}
