using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Endless list on a clipped, draggable panel with a UIGrid (all on this object). Items are asked
/// for on demand: OnLoadEnd(last) gives the item after 'last', OnLoadFront(first) the one before
/// 'first', and OnLoadEnd(null) the seed item. New items are added while the list's ends are in
/// view; removed items go back to recycleBin (inactive) for reuse, or are destroyed without one.
/// </summary>
public class UIInfiniteScroll : MonoBehaviour
{
	public delegate Transform LoadDelegate(Transform edge);
	public delegate void ChildDelegate(Transform child);
	public delegate bool MatchDelegate(Transform child);
	public delegate bool MatchParamDelegate(Transform child, params object[] param);

	public LoadDelegate OnLoadFront;
	public LoadDelegate OnLoadEnd;
	public Transform recycleBin;

	/// <summary>At most this many items are added in one go, so a loader that never ends cannot hang a frame.</summary>
	public int maxLoadPerFill = 50;

	UIGrid mGrid;
	UIPanel mPanel;
	UIDraggablePanel mDrag;

	UIGrid grid { get { if (mGrid == null) mGrid = GetComponent<UIGrid>(); return mGrid; } }
	UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }
	UIDraggablePanel drag { get { if (mDrag == null) mDrag = GetComponent<UIDraggablePanel>(); return mDrag; } }

	/// <summary>Active items from top to bottom.</summary>
	List<Transform> Items()
	{
		List<Transform> items = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf) items.Add(child);
		}
		items.Sort(delegate(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); });
		return items;
	}

	bool IsVisible(Transform child)
	{
		return panel == null || panel.IsVisible(child.position);
	}

	List<Transform> VisibleItems()
	{
		List<Transform> visible = new List<Transform>();
		foreach (Transform child in Items())
		{
			if (IsVisible(child)) visible.Add(child);
		}
		return visible;
	}

	public Transform LastVisibleTransform
	{
		get
		{
			List<Transform> visible = VisibleItems();
			return visible.Count > 0 ? visible[visible.Count - 1] : null;
		}
	}

	public void RemoveAllItems()
	{
		Transform t = transform;
		for (int i = t.childCount - 1; i >= 0; --i)
		{
			GameObject go = t.GetChild(i).gameObject;
			if (recycleBin != null)
			{
				go.transform.parent = recycleBin;
				go.SetActive(false);
			}
			else
			{
				ssUtil.SafeDestroy(go);
			}
		}
	}

	/// <summary>Adds the seed item when the list is empty, then fills both ends while they are in view.</summary>
	public void RefreshPanel()
	{
		if (OnLoadEnd == null) return;

		if (Items().Count == 0)
		{
			Transform seed = OnLoadEnd(null);
			if (seed == null) return;
			Add(seed, false);
		}
		Fill();
	}

	void Add(Transform item, bool front)
	{
		if (grid != null)
		{
			grid.InsertItem(item, front);
		}
		else
		{
			item.parent = transform;
			item.localScale = Vector3.one;
		}
		item.gameObject.SetActive(true);
	}

	void Fill()
	{
		for (int n = 0; n < maxLoadPerFill; ++n)
		{
			List<Transform> items = Items();
			if (items.Count == 0) return;

			bool added = false;
			Transform last = items[items.Count - 1];
			if (OnLoadEnd != null && IsVisible(last))
			{
				Transform next = OnLoadEnd(last);
				if (next != null && next != last)
				{
					Add(next, false);
					added = true;
				}
			}
			Transform first = items[0];
			if (OnLoadFront != null && IsVisible(first))
			{
				Transform prev = OnLoadFront(first);
				if (prev != null && prev != first)
				{
					Add(prev, true);
					added = true;
				}
			}
			if (!added) return;
		}
	}

	void Update()
	{
		if (OnLoadEnd != null && transform.childCount > 0) Fill();
	}

	public void ForEach(ChildDelegate action)
	{
		if (action == null) return;
		foreach (Transform child in Items()) action(child);
	}

	public Transform FindInVisibleChildren(MatchDelegate match)
	{
		foreach (Transform child in VisibleItems())
		{
			if (match(child)) return child;
		}
		return null;
	}

	public Transform FindInVisibleChildren(MatchParamDelegate match, params object[] param)
	{
		foreach (Transform child in VisibleItems())
		{
			if (match(child, param)) return child;
		}
		return null;
	}

	/// <summary>Whether both the top and the bottom of the child's collider lie in the clip area.</summary>
	public bool IsChildColliderFullyVisible(Transform child)
	{
		Collider col = child.GetComponent<Collider>();
		if (col == null || panel == null) return IsVisible(child);
		Bounds b = col.bounds;
		return panel.IsVisible(new Vector3(b.center.x, b.max.y, b.center.z))
			&& panel.IsVisible(new Vector3(b.center.x, b.min.y, b.center.z));
	}

	/// <summary>Whether the top of the child's collider lies in the clip area.</summary>
	public bool IsChildUpperVisible(Transform child)
	{
		Collider col = child.GetComponent<Collider>();
		if (col == null || panel == null) return IsVisible(child);
		Bounds b = col.bounds;
		return panel.IsVisible(new Vector3(b.center.x, b.max.y, b.center.z));
	}
}
