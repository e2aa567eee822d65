using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A grid whose items may change size (notices that expand when opened): each item takes the
/// room its widgets need instead of a fixed cell, items are ordered by name and a line wraps after
/// maxPerLine items (0 keeps a single line).
/// </summary>
public class UIExpandableGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Vertical;
	public int maxPerLine = 0;
	public float padding = 0f;
	public bool hideInactive = true;

	void Start()
	{
		Reposition();
	}

	public void Reposition()
	{
		List<Transform> items = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (hideInactive && !NGUITools.GetActive(child.gameObject)) continue;
			items.Add(child);
		}
		items.Sort(delegate(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });

		// 'along' runs in the arrangement direction, 'across' moves on at each wrap by the largest
		// item of the line.
		float along = 0f, across = 0f, lineSize = 0f;
		int inLine = 0;
		for (int i = 0; i < items.Count; ++i)
		{
			Transform child = items[i];
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(child);
			Vector3 pos = child.localPosition;
			if (arrangement == Arrangement.Vertical)
			{
				pos.x = across - b.min.x;
				pos.y = -along - b.max.y;
				along += b.size.y + padding;
				lineSize = Mathf.Max(lineSize, b.size.x);
			}
			else
			{
				pos.x = along - b.min.x;
				pos.y = -across - b.max.y;
				along += b.size.x + padding;
				lineSize = Mathf.Max(lineSize, b.size.y);
			}
			child.localPosition = pos;

			if (++inLine >= maxPerLine && maxPerLine > 0)
			{
				inLine = 0;
				along = 0f;
				across += lineSize + padding;
				lineSize = 0f;
			}
		}

		UIDraggablePanel dp = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (dp != null) dp.UpdateScrollbars(true);
	}
}
