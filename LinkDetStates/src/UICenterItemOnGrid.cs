using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a grid inside a draggable panel and springs the panel so that the grid item at a given
/// index (in layout order) comes to the centre of the clip area.
/// </summary>
public class UICenterItemOnGrid : MonoBehaviour
{
	public float springStrength = 8f;

	public GameObject centeredObject { get; private set; }

	/// <summary>Active grid items in layout order: left to right, then top to bottom.</summary>
	List<Transform> LayoutOrder()
	{
		List<Transform> items = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (NGUITools.GetActive(child.gameObject)) items.Add(child);
		}
		items.Sort(delegate(Transform a, Transform b)
		{
			Vector3 pa = a.localPosition, pb = b.localPosition;
			if (!Mathf.Approximately(pa.y, pb.y)) return pb.y.CompareTo(pa.y);
			return pa.x.CompareTo(pb.x);
		});
		return items;
	}

	public void Recenter(int index)
	{
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag == null || drag.panel == null) return;

		List<Transform> items = LayoutOrder();
		if (items.Count == 0) return;
		index = Mathf.Clamp(index, 0, items.Count - 1);
		Transform target = items[index];
		centeredObject = target.gameObject;

		Transform panelTrans = drag.panel.transform;
		Vector4 clip = drag.panel.clipRange;
		Vector3 targetInPanel = panelTrans.InverseTransformPoint(target.position);
		Vector3 offset = new Vector3(clip.x - targetInPanel.x, clip.y - targetInPanel.y, 0f);
		if (drag.scale.x == 0f) offset.x = 0f;
		if (drag.scale.y == 0f) offset.y = 0f;

		drag.currentMomentum = Vector3.zero;
		SpringPanel.Begin(drag.gameObject, panelTrans.localPosition + offset, springStrength);
	}
}
