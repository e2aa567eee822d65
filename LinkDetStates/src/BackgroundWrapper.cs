/*
 * Sizes and shifts this background to wrap its active content children. UpdateSize merges their
 * widget bounds, measured relative to root, then applies offset as a position shift and as size
 * padding.
 */
using UnityEngine;

public class BackgroundWrapper : MonoBehaviour {

	public Transform[] content;
	public UISprite currentSprite;
	public Transform root;
	
	public UISprite sprite
	{
		get
		{
			if(currentSprite == null)
			{
				currentSprite = GetComponent<UISprite>();
			}
			return currentSprite;
		}
	}

	public Bounds offset;

	void Update () {
	}
	
	public void UpdateSize()
	{
		Bounds b = new Bounds();
		foreach(Transform t in content)
		{
			if(NGUITools.GetActive(t.gameObject))
			{
				b.Encapsulate(NGUIMath.CalculateRelativeWidgetBounds(root, t));
			}

		}

		Vector3 pos = transform.localPosition;
		pos.x += offset.center.x;
		pos.y += offset.center.y;
		pos.z += offset.center.z;
		transform.localPosition = pos;

		Vector3 scale = transform.localScale;
		// Example: content 200 by 80 with offset.size (20, 10) gives scale x 100 + 20 = 120 and y
		// 40 * 2 + 10 = 90.
		scale.x = b.extents.x + offset.size.x;
		scale.y = b.extents.y *2+ offset.size.y;
		scale.z = b.extents.z +offset.size.z;
		transform.localScale = scale;
	}
}
