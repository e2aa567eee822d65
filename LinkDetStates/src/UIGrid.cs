/*
 * Lays out this object's child transforms on a grid of cellWidth by cellHeight cells and animates
 * a vertical column when an item is removed. Reposition rebuilds the shared list from the
 * children, optionally sorted, and places each child it positions; AddItem, AddItemAtFront and
 * InsertItem stack one new child directly below or above the current ends. RemoveItem slides the
 * removed item's first child to the left with a TweenPosition, whose finish callback destroys the
 * item and restarts this tweener. OnUpdate then eases each following item into its predecessor's
 * old slot, clears the state and calls onExtruded.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("NGUI/Interaction/Grid")]
[ExecuteInEditMode]
public class UIGrid : UITweener
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public enum SortType
	{
		SortByNameString = 0,
		SortByNameIndex = 1,
	}
	
	public delegate void CallbackExtruded();
	
	public Arrangement arrangement;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine = 0;
	public bool repositionNow = false;
	public bool sorted = false;
	public bool sortAscending = true;
	public SortType sortType;
    public string orderChangeFuncName;
	public bool hideInactive = true;

	/// <summary>
	/// Set by Start; before that, Reposition only raises repositionNow and returns.
	/// </summary>
	bool mStarted = false;
	/// <summary>
	/// m_Extruding is true while OnUpdate moves items; m_IsRemoving is true from a removal call
	/// until that move ends. Together they reject overlapping removals.
	/// </summary>
	bool m_Extruding = false;
	bool m_IsRemoving = false;

	public CallbackExtruded onExtruded;

	List<Transform> list = new List<Transform>();

	/// <summary>
	/// Parallel lists: moveList[i] travels toward targetPos[i], so both must always be added to and
	/// removed from together.
	/// </summary>
	List<Transform> moveList = new List<Transform>();
	List<Vector3> targetPos = new List<Vector3>();
	
	void Start ()
	{
		mStarted = true;
		Reposition();
	}

	protected override void OnEnable ()
	{
		base.OnEnable();
		m_Extruding = false;
		m_IsRemoving = false;
	}
	
	protected override void OnUpdate (float factor, bool isFinished)
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}

		if (m_Extruding)
		{
			float delta = UpdateRealTimeDelta();
			
			for (int i = 0; i < moveList.Count; )
			{
				Vector3 tPos = targetPos[i];
				Vector3 currPos = moveList[i].localPosition;
				// Each frame covers the factor fraction of the remaining gap; at factor 0.25 an
				// item 100 units from its target ends 75 units away.
				Vector3 pos = currPos * (1f - factor) + tPos * factor;
				
				if (Vector3.Magnitude(pos - tPos) <= 0.1f)
				{
					moveList[i].localPosition = tPos;
					// i is not advanced because RemoveAt shifts the next entry into slot i.
					moveList.RemoveAt(i);
					targetPos.RemoveAt(i);
				}
				else 
				{
					moveList[i].localPosition = pos;
					++i;
				}
			}
			
			// Clearing both flags here lets later removals through again before the callback runs.
			if (moveList.Count == 0)
			{
				moveList.Clear();
				targetPos.Clear();
				m_Extruding = false;
				m_IsRemoving = false;
				
				if (onExtruded != null)
				{
					onExtruded();
				}
			}
		}
	}
	
	/// <summary>
	/// Places the item one cell below the last entry in list, or at y 0 if list is empty; a last
	/// item at y -400 with cellHeight 200 gives -600.
	/// </summary>
	public void AddItem(Transform t)
	{
		t.parent = transform;
		t.localScale = Vector3.one;

		Transform tLast = null;
		if (list.Count > 0)
		{
			tLast = list[list.Count-1];
		}
		
		float posY = 0f;
		if (tLast)
		{
			posY = tLast.localPosition.y - cellHeight;
		}
		
		t.localPosition = new Vector3(0f, posY, 0f);
		
		list.Add(t);
		
		// During a running move, the item also joins moveList, targeting one cell below the last
		// queued target so it follows the shifting column.
		if (moveList.Count > 0)
		{
			moveList.Add(t);
			targetPos.Add(new Vector3(0f, (targetPos[targetPos.Count - 1].y-cellHeight), 0f));
		}
	}
	
	public void AddItemAtFront(Transform t)
	{
		t.parent = transform;
		t.localScale = Vector3.one;
		
		Transform tLast = null;
		if (list.Count > 0)
		{
			tLast = list[0];
		}
		
		float posY = 0f;
		if (tLast)
		{
			posY = tLast.localPosition.y + cellHeight;
		}
		
		t.localPosition = new Vector3(0f, posY, 0f);
		
		list.Insert(0, t);
		
		if (moveList.Count > 0)
		{
			int k = moveList.IndexOf(tLast);
			moveList.Add(t);
			// Targets one cell above tLast's destination if tLast is moving, otherwise above its
			// current position.
			targetPos.Add(new Vector3(0f, (k >= 0 ? targetPos[k].y : tLast.localPosition.y) + cellHeight, 0f));
		}
	}
	
	/// <summary>
	/// Takes the neighbour from the first or last sibling rather than from list, also fixes sibling
	/// order, and never joins a running move.
	/// </summary>
	public void InsertItem(Transform t, bool front)
	{
		Transform tLast = null;

		if (transform.childCount > 0)
		{
			tLast = front ? transform.GetChild(0) : transform.GetChild(transform.childCount - 1);
		}

		float posPlus = front ? cellHeight : -cellHeight;
		float pos = 0f;

		t.parent = transform;
		t.localScale = Vector3.one;

		if (tLast)
		{
			pos = posPlus + tLast.localPosition.y;
		}
		else
		{
			pos = 0f;
		}
		
		t.localPosition = new Vector3(0f, pos, 0f);

		if (front)
		{
			t.SetAsFirstSibling();
			list.Insert (0, t);
		}
		else
		{
			t.SetAsLastSibling();
			list.Add (t);
		}
	}
	
	public void RemoveItem(Transform tran, CallbackExtruded extruded)
	{
		int index = list.IndexOf(tran);
		
		// Ignored when tran is not in list or any removal or move is still in progress.
		if (index >= list.Count || m_Extruding || m_IsRemoving || index == -1)
		{
			return;
		}
		
		onExtruded = extruded;
		m_IsRemoving = true;
		
		moveList.Clear();
		targetPos.Clear();
		
		// Each later item gets its predecessor's position as target; removing index 1 of items at
		// y 0, -200, -400 sends the one at -400 to -200.
		for (int i = index; i < list.Count-1; i++)
		{
			moveList.Add(list[i + 1]);
			targetPos.Add(list[i].localPosition);
		}
		
		TweenPosition tw = TweenPosition.Begin(list[index].GetChild(0).gameObject, 300 / 1000f, new Vector3(-900, 0f, 0f));
		
		tw.onFinished = Extruding;
		
		// The item leaves list at once, although the column starts moving only after the slide
		// tween finishes.
		list.RemoveAt(index);
	}

	public void RemoveItemIgnoreIsRemoving(Transform tran, CallbackExtruded extruded)
	{
		int index = list.IndexOf(tran);
		
		// Unlike RemoveItem, this proceeds while m_IsRemoving is set and is only blocked during
		// the move phase; its slide has zero duration.
		if (index >= list.Count || m_Extruding || index == -1)
		{
			return;
		}
		
		onExtruded = extruded;
		m_IsRemoving = true;
		
		moveList.Clear();
		targetPos.Clear();
		
		for (int i = index; i < list.Count-1; i++)
		{
			moveList.Add(list[i + 1]);
			targetPos.Add(list[i].localPosition);
		}
		
		TweenPosition tw = TweenPosition.Begin(list[index].GetChild(0).gameObject, 0, new Vector3(-900, 0f, 0f));
		
		tw.onFinished = Extruding;
		
		list.RemoveAt(index);
	}
	
	void Extruding (UITweener tw)
	{
		// The tweened object is the removed item's first child, so its parent is the removed item.
		Destroy(tw.transform.parent.gameObject);
		
		// Resetting and enabling this tweener restarts the factor passed to OnUpdate for the
		// column move.
		method = UITweener.Method.EaseOut;
		Reset();
		enabled = true;
		m_Extruding = true;
	}
	
	/// <summary>
	/// Static comparison function used for transform sorting
	/// </summary>
	static public int SortByName (Transform a, Transform b) { return string.Compare(a.name, b.name); }
	static public int SortByNameDescending (Transform a, Transform b) { return string.Compare(b.name, a.name); }
	/// <summary>
	/// Compares names as numbers; a name that does not parse counts as 0.
	/// </summary>
	static public int SortByIndex (Transform a, Transform b)
	{
		long aa = 0;
		long bb = 0;
		
		long.TryParse (a.name, out aa);
		long.TryParse (b.name, out bb);
		
		if (bb == aa)
			return 0;
		
		if (aa > bb)
			return 1;
		
		return -1;
	}

	static public int SortByIndexDescending (Transform a, Transform b)
	{
		long aa = 0;
		long bb = 0;
		
		long.TryParse (a.name, out aa);
		long.TryParse (b.name, out bb);
		
		if (bb == aa)
			return 0;
		
		if (bb > aa)
			return 1;
		
		return -1;
	}


	/// <summary>
	/// Immediately reposition all children
	/// </summary>

	public void Reposition ()
	{
		// Enabling keeps OnUpdate running, which also serves a deferred repositionNow.
		enabled = true;

		if (!mStarted)
		{
			repositionNow = true;
			return;
		}

		list.Clear();
		Transform t = transform;
		int x = 0;
		int y = 0;

		if (sorted)
		{
			for (int i = 0; i < t.childCount; ++i)
			{
				Transform child = t.GetChild(i);
				if (child)
				{
					if (hideInactive)
					{
						if(NGUITools.GetActive(child.gameObject))
						{
							list.Add(child);
						}
					}
					else
					{
						list.Add(child);
					}
				}
			}

			if (sortType == SortType.SortByNameString)
			{
				if (sortAscending)
				{
					list.Sort(SortByName);
				}
				else
				{
					list.Sort(SortByNameDescending);
				}
			}
			else 
			{
				if (sortAscending)
				{
					list.Sort(SortByIndex);
				}
				else
				{
					list.Sort(SortByIndexDescending);
				}
				
			}

			for (int i = 0, b = list.Count; i < b; ++i)
			{
				Transform child = list [i];
				
				if (!NGUITools.GetActive(child.gameObject) && hideInactive)
					continue;
				
				float depth = child.localPosition.z;
				
				child.localPosition = (arrangement == Arrangement.Horizontal) ?
					new Vector3(cellWidth * x, -cellHeight * y, depth) :
					new Vector3(cellWidth * y, -cellHeight * x, depth);
				
				// x counts cells along a line; with maxPerLine 3 the fourth child wraps to x 0, y
				// 1. A maxPerLine of 0 never wraps.
				if (++x >= maxPerLine && maxPerLine > 0)
				{
					x = 0;
					++y;
				}

				if (!string.IsNullOrEmpty(orderChangeFuncName))
				{
					// Passes the child's position in the sorted list to the named method, if the
					// child has one.
					child.gameObject.SendMessage(orderChangeFuncName, i, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		else
		{
			for (int i = 0; i < t.childCount; ++i)
			{
				Transform child = t.GetChild(i);
				
				// Unsorted, list keeps inactive children too, in sibling order, though they are
				// not positioned.
				list.Add(child);
				
				if( !NGUITools.GetActive(child.gameObject) && hideInactive)
				{
					continue;
				}

				float depth = child.localPosition.z;
				child.localPosition = (arrangement == Arrangement.Horizontal) ?
					new Vector3(cellWidth * x, -cellHeight * y, depth) :
					new Vector3(cellWidth * y, -cellHeight * x, depth);
				
				if (++x >= maxPerLine && maxPerLine > 0)
				{
					x = 0;
					++y;
				}
			}
		}

		// Lets an enclosing UIDraggablePanel recompute its scrollbars for the new layout.
		UIDraggablePanel dp = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		
		if (dp != null)
		{
			dp.UpdateScrollbars(true);
		}
	}
}
