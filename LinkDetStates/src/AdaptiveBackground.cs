/*
 * Every frame, stretches this object's x and y scale to fit the label plus padding.
 */
using UnityEngine;

public class AdaptiveBackground : MonoBehaviour {
	public UILabel label;
	public Vector2 padding;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (label != null) {
			Vector3 new_size = label.relativeSize;
			Vector3 label_scale = label.transform.localScale;
			Vector3 self_scale = transform.localScale;
			new_size.x *= label_scale.x;
			new_size.y *= label_scale.y;
			// Relative size 2x1 at label scale 20, padding 10,4, gives 50x24; z stays.
			self_scale.x = new_size.x + padding.x;
			self_scale.y = new_size.y + padding.y;
			transform.localScale = self_scale;
		}
	}
}
