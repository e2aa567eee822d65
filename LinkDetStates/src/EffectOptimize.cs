/*
 * When enabled at quality level 3 or higher on layer 11, deactivates the object and its children.
 */
using UnityEngine;

public class EffectOptimize : MonoBehaviour {

	void OnEnable () {
		if((int)ssGFXQuality.Instance.CurrentLevel >= 3 && this.gameObject.layer == 11)
		{
			this.gameObject.SetActiveRecursively(false);
		}
	}
	
}
