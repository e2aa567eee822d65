/*
 * Lays out a list of item transforms in a single row or column inside a clipped NGUI panel, and
 * only keeps items loaded near the visible range. Each LateUpdate, unless paused, finds the first
 * and last visible indices by testing item collider corners against the panel. It then asks
 * LoadFront or LoadEnd for at most one new item at each end, or hands an item beyond the buffer to
 * unusedObjects. Each new item is placed next to its neighbour using its BoxCollider size plus
 * padding. The first item added restores the panel's scroll axis to the stored initial clipping
 * and position.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UIPanel), typeof(UIDraggablePanel))]
  public class UIInfiniteScrollLite : MonoBehaviour
  {
    public enum Orientation {
      Horizontal,
      Vertical
    }
    
    /// <summary>
    /// Every item taken out of the list goes here through Put, whether by trimming, RemoveItem or
    /// Clear.
    /// </summary>
    public RecycleBin unusedObjects;
    /// <summary>
    /// Vertical stacks each later item below the previous one along y; Horizontal places each later
    /// item to the right along x.
    /// </summary>
    public Orientation orientation = Orientation.Vertical;
    /// <summary>
    /// Subtracted from the first item's position along the scroll axis when the list is empty.
    /// </summary>
    public Vector2 offset = new Vector2(0,0);
    /// <summary>
    /// Gap added between neighbouring items along the scroll axis; it is subtracted once for the
    /// first item.
    /// </summary>
    public Vector2 padding = new Vector2(0,0);
    public UIPanel panel; // if null, this.GetComponent<UIPanel>()
    /// <summary>
    /// Number of extra items allowed past the visible range at each end before LateUpdate loads or
    /// trims.
    /// </summary>
    public int bufferLength = 1;
    /// <summary>
    /// Expected number of visible items; LateUpdate keeps filling the end while fewer are visible
    /// and fewer than displayLength+2*bufferLength are loaded.
    /// </summary>
    public int displayLength = 5;
    
    /// <summary>
    /// Gets the current edge item, or null when the list is empty, plus an index, and returns the
    /// transform to add; a null return adds nothing.
    /// </summary>
    public delegate Transform LoadItemDelegate(Transform trans, int index);
    public LoadItemDelegate LoadFront;
    public LoadItemDelegate LoadEnd;
    /// <summary>
    /// Only the scroll-axis component is restored by ResetPanel.
    /// </summary>
    public Vector3 initLocalPosition;
    /// <summary>
    /// Read as an NGUI clip range: ResetPanel copies back y and w for vertical lists and x and z
    /// for horizontal ones.
    /// </summary>
    public Vector4 initPanelClipping;
    
    /// <summary>
    /// Index 0 is the front; each position is derived from its neighbour when added, so order
    /// matches layout.
    /// </summary>
    private BetterList<Transform> items = new BetterList<Transform>();
    
    /// <summary>
    /// Largest and smallest visible indices from the last updateVisibleStates; int.MaxValue and
    /// int.MinValue when no item is visible.
    /// </summary>
    private int visibleUpper = 0;
    private int visibleLower = 0;
    
    /// <summary>
    /// Returns null whenever the index is outside the list, which includes the no-visible-item
    /// sentinels.
    /// </summary>
    public Transform visibleUpperChild {
        get{
            if(visibleUpper >= 0 && visibleUpper < items.size) {
                return items[visibleUpper];
            }
            else
                return null;
        }
    }
    public Transform visibleLowerChild {
        get{
            if(visibleLower >= 0 && visibleLower < items.size) {
                return items[visibleLower];
            }
            else
                return null;
        }
    }
    /// <summary>
    /// Null when there is no visible upper child; otherwise whatever GetComponent&lt;T&gt; finds on
    /// it.
    /// </summary>
    public T GetVisibleUpperChild<T>() where T : MonoBehaviour {
        Transform tmp = visibleUpperChild;
        if(tmp != null) {
            return tmp.GetComponent<T>();
        }
        return null;
    }
    public T GetVisibleLowerChild<T>() where T : MonoBehaviour {
        Transform tmp = visibleLowerChild;
        if(tmp != null) {
            return tmp.GetComponent<T>();
        }
        return null;
    }

    private UIDraggablePanel drag;
    private bool pause = false;
    /// <summary>
    /// While true, LateUpdate returns at once, so no item is loaded, trimmed or re-measured.
    /// </summary>
    public bool Pause
    {
      get{ return pause; }
      set {
        pause = value;
      }
    }

    /// <summary>
    /// ResetPanel and Clear use drag, so they need Awake to have run first.
    /// </summary>
    private void Awake() {
      if (panel == null) {
        panel = this.GetComponent<UIPanel>();
      }

      drag = this.GetComponent<UIDraggablePanel>();
    }

    /// <summary>
    /// A null transform is ignored. Only the scroll-axis coordinate is set; the other coordinates
    /// keep the item's current local position.
    /// </summary>
    private void AddLast(Transform trans) {
      if(trans == null) {
        return;
      }
      
      Vector3 s = getColliderSize(trans);
      Vector3 lastPos = Vector3.zero;
      Vector3 pos = trans.localPosition;
      if (items.size > 0) {
        lastPos = items[items.size-1].localPosition;

        if (orientation == Orientation.Vertical) {
          // Steps down from the last item by the new item's height plus padding: last at y=-100,
          // size.y=40, padding.y=5 gives y=-145.
          pos.y = lastPos.y - (s.y + padding.y);
        } else {
          pos.x = lastPos.x + s.x + padding.x;
        }
      }
      else {
        Vector3 offset = getColliderCenter(trans);
        if (orientation == Orientation.Vertical) {
          // With lastPos zero this is half the height plus the collider centre, minus padding and
          // offset: size.y=40, centre 0, padding 5, offset 0 gives y=15.
          pos.y = lastPos.y + (s.y/2 + offset.y) - padding.y - this.offset.y;
        } else {
          pos.x = lastPos.x + (s.x/2 + offset.x) - padding.x - this.offset.x;
        }
      }

      trans.localPosition = pos;
      NGUITools.SetActive(trans.gameObject, true);
      items.Add(trans);
      
      // The first item resets the panel so the list starts from the initial scroll position.
      if(items.size == 1) {
           ResetPanel();
      }
    }

    /// <summary>
    /// Mirror of AddLast. Inserting at index 0 shifts every index, so visibleLower and visibleUpper
    /// are stale until updateVisibleStates runs again.
    /// </summary>
    private void AddFirst(Transform trans) {

      if(trans == null) {
        return;
      }
      
      Vector3 s = getColliderSize(trans);
      Vector3 lastPos = Vector3.zero;
      Vector3 pos = trans.localPosition;
      
      if (items.size > 0) {
        lastPos = items[0].localPosition;

        if (orientation == Orientation.Vertical) {
          // Steps up from the current first item by the new item's height plus padding; horizontal
          // lists step left instead.
          pos.y = lastPos.y + s.y + padding.y;
        } else {
          pos.x = lastPos.x - (s.x + padding.x);
        }
      }
      else {
        Vector3 offset = getColliderCenter(trans);
        if (orientation == Orientation.Vertical) {
          pos.y = lastPos.y + (s.y/2 + offset.y) - padding.y - this.offset.y;
        } else {
          pos.x = lastPos.x + (s.x/2 + offset.x) - padding.x - this.offset.x;
        }
      }
      
      trans.localPosition = pos;
      NGUITools.SetActive(trans.gameObject, true);
      items.Insert(0, trans);
      
      if(items.size == 1) {
           ResetPanel();
      }
    }

    /// <summary>
    /// Does nothing on an empty list; the removed object goes to unusedObjects.
    /// </summary>
    private void RemoveLast() {
      if (items.size > 0) {
        unusedObjects.Put(items[items.size-1].gameObject);
        items.RemoveAt(items.size-1);
      }
    }
    private void RemoveFirst() {
      if (items.size > 0) {
        unusedObjects.Put(items[0].gameObject);
        items.RemoveAt(0);
      }
    }
    /// <summary>
    /// The object is handed to unusedObjects only if it was found in the list. Remaining items are
    /// not moved to close the gap.
    /// </summary>
    public void RemoveItem(Transform t) {
      if(items.size > 0 && items.Remove(t)) {
        unusedObjects.Put(t.gameObject);
      }
    }
    
    private Bounds getBound(Transform trans) {
      return trans.collider.bounds;
    }
    
    /// <summary>
    /// Without a BoxCollider the size is zero, so such an item is spaced by padding alone.
    /// </summary>
    private Vector3 getColliderSize(Transform trans) {
      BoxCollider b = trans.collider as BoxCollider;
      if(b == null) {
        return Vector3.zero;
      }
      return b.size;
    }
    
    private Vector3 getColliderCenter(Transform trans) {
      BoxCollider b = trans.collider as BoxCollider;
      if(b == null) {
        return Vector3.zero;
      }
      return b.center;
    }
    
    /// <summary>
    /// Runs after the frame's updates, so visibility is measured on current positions. Each call
    /// adds or removes at most one item at the front and at most one at the end.
    /// </summary>
    private void LateUpdate() {

      if (pause) {
        return;
      }

      updateVisibleStates();
      
      // One less than the number of visible items, or -1 when nothing is visible.
      int displaySize = -1;
      if(visibleUpper != int.MaxValue && visibleLower != int.MinValue) {
        displaySize = visibleUpper - visibleLower;
      }
      
      // Front step, for example with bufferLength 1: visibleLower 0 loads one item before the
      // front, visibleLower 2 trims the front item, and visibleLower 1 changes nothing.
      if(visibleLower >= 0 && visibleLower < items.size && LoadFront != null) {
        if(visibleLower-bufferLength < 0) {
          if(items.size > 0) {
            AddFirst(LoadFront(items[ (int)(0) ], 0));
          }
          else {
            AddFirst(LoadFront(null, -1));
          }
        }
        else if(visibleLower-bufferLength > 0 && items.size > 0) { // more than one buffer away
          RemoveFirst();
        }
      }
      
      // Re-measures because AddFirst or RemoveFirst shifted every index.
      updateVisibleStates();
      
      if(visibleUpper != int.MaxValue && visibleLower != int.MinValue) {
        displaySize = visibleUpper - visibleLower;
      }

      if(visibleUpper >= 0 && visibleUpper < items.size) {
        int lastIndex = items.size-1;
        if(LoadEnd != null && lastIndex >= 0) { // add to the end of the list
          // More items are visible than displayLength. With bufferLength 1 and 8 items,
          // visibleUpper 7 loads one more, 6 keeps the list, and 5 trims the last item.
          if(displaySize+1 > displayLength) { // means visibleUpper is visible
            if(visibleUpper+bufferLength >= items.size) { // load up to 1 new item at the end
              if(items.size > 0) {
                AddLast(LoadEnd(items[ lastIndex ], lastIndex));
              }
              else { // or just load 1 item only if nothing's instantiated yet
                AddLast(LoadEnd(null, lastIndex+1));
              }
            }
            else if(visibleUpper+bufferLength < items.size-1 && items.size > 0) { // too many items loaded
              RemoveLast();
            }
          }
          else if(displaySize+1 <= displayLength && items.size < displayLength+2*bufferLength) {
            // means visibleUpper is outside the panel
            if(items.size > 0) {
              AddLast(LoadEnd(items[ lastIndex ], lastIndex));
            }
            else {
              AddLast(LoadEnd(null, lastIndex+1));
            }
          }
        }
      }
      
      // Both sentinels hold only when no item is visible, which includes an empty list. The panel
      // is then reset, and loading restarts from the front.
      if(visibleLower == int.MinValue && visibleUpper == int.MaxValue && items.size < displayLength+1) {
        ResetPanel();
        if(LoadFront != null) {
          if(items.size > 0) {
            AddFirst(LoadFront(items[ 0 ], 0));
          }
          else {
            AddFirst(LoadFront(null, -1));
          }
        }
      }
    }

    /// <summary>
    /// Calls drag.ResetPosition first, then overwrites only the scroll-axis parts of clipRange and
    /// local position with the stored initial values; the other axis keeps its current values.
    /// </summary>
    public void ResetPanel() {
      drag.ResetPosition();
      
      Vector4 c = panel.clipRange;
      Vector3 p = this.transform.localPosition;
      if (orientation == Orientation.Vertical) {
        c.y = initPanelClipping.y;
        c.w = initPanelClipping.w;
        p.y = initLocalPosition.y;
      } else {
        c.x = initPanelClipping.x;
        c.z = initPanelClipping.z;
        p.x = initLocalPosition.x;
      }

      panel.clipRange = c;
      this.transform.localPosition = p;
    }

    /// <summary>
    /// Zeroing momentum keeps the draggable panel from carrying on its scroll after the reset.
    /// </summary>
    public void Clear(bool stopMovement = true) {
      foreach(Transform item in items) {
        unusedObjects.Put(item.gameObject);
      }
      items.Clear();
      
      if(stopMovement) {
        drag.currentMomentum = Vector3.zero;
      }
      
      ResetPanel();
    }
    
    /// <summary>
    /// Searches from visibleLower to visibleUpper and returns the first item the filter accepts. It
    /// returns null when nothing was visible at the last measurement or the stored indices are out
    /// of range.
    /// </summary>
    public Transform FindInVisibleChildren(FilterDelegate filter) {
      int lowerI = visibleLower;
      int upperI = visibleUpper;
      
      if(lowerI < 0 || lowerI > upperI || lowerI >= items.size)
        return null;
      if(upperI < 0 || upperI < lowerI || upperI >= items.size)
        return null;
      
      for(int i=lowerI; i<=upperI; i++) {
        if(filter(items[i])) {
          return items[i];
        }
      }
      return null;
    }
    
    /// <summary>
    /// The filter gets each item's GetComponent&lt;T&gt; result, which can be null.
    /// </summary>
    public T FindInVisibleChildren<T>(TypedFilterDelegate<T> filter) where T : MonoBehaviour {
      int lowerI = visibleLower;
      int upperI = visibleUpper;
      
      if(lowerI < 0 || lowerI > upperI || lowerI >= items.size)
        return null;
      if(upperI < 0 || upperI < lowerI || upperI >= items.size)
        return null;
      
      for(int i=lowerI; i<=upperI; i++) {
        T check = items[i].GetComponent<T>();
        if(filter(check)) {
          return check;
        }
      }
      return null;
    }
    
    /// <summary>
    /// Bit flags: Lower means the collider's bottom edge is in view, Upper means its top edge is,
    /// and Full means both.
    /// </summary>
    public enum VisibleState {
      None  = 0x00,
      Lower = 0x01,
      Upper = 0x02,
      Full  = 0x03
    };
    public delegate void TypedIterateDelegate<T>(T item, VisibleState state) where T : MonoBehaviour;
    /// <summary>
    /// Visits every loaded item, not only the visible ones, in list order.
    /// </summary>
    public void IterateChildrenWithVisibleState<T>(TypedIterateDelegate<T> iter) where T : MonoBehaviour {
      if(iter == null) {
        return;
      }
      
      for(int i=0; i<items.size; i++) {
        iter( items[i].GetComponent<T>(), GetChildVisibleState( items[i] ) );
      }
    }

    // PURPOSE: get the VisibleState of a transform in the list
    public VisibleState GetChildVisibleState(Transform t) {
      // Bottom corner inside the panel and top corners outside gives 0x01, which is Lower.
      return (VisibleState)((isColliderLowerVisible(t) ? 0x01 : 0x00) | (isColliderUpperVisible(t)? 0x02 : 0x00));
    }
    // business logic-ish methods >>

    // PURPOSE: determine whether the object in question is still visible in the scrollview panel being used.
    private bool isColliderVisible(Transform t) {
      // Tests the four corners of the world-space collider bounds at z 0; any one inside counts.
      // An item taller and wider than the panel, with every corner outside, counts as not visible.
      Bounds b = t.collider.bounds;
      bool lowerCornersVisible = panel.IsVisible(new Vector3(b.center.x-b.extents.x, b.center.y-b.extents.y, 0))
                              || panel.IsVisible(new Vector3(b.center.x+b.extents.x, b.center.y-b.extents.y, 0));
      
      bool upperCornersVisible = panel.IsVisible(new Vector3(b.center.x+b.extents.x, b.center.y+b.extents.y, 0))
                              || panel.IsVisible(new Vector3(b.center.x-b.extents.x, b.center.y+b.extents.y, 0));
      
      return lowerCornersVisible || upperCornersVisible;
    }
    private bool isColliderLowerVisible(Transform t) {
      Bounds b = t.collider.bounds;
      return panel.IsVisible(new Vector3(b.center.x-b.extents.x, b.center.y-b.extents.y, 0))
          || panel.IsVisible(new Vector3(b.center.x+b.extents.x, b.center.y-b.extents.y, 0));
    }
    private bool isColliderUpperVisible(Transform t) {
      Bounds b = t.collider.bounds;
      return panel.IsVisible(new Vector3(b.center.x-b.extents.x, b.center.y+b.extents.y, 0))
          || panel.IsVisible(new Vector3(b.center.x+b.extents.x, b.center.y+b.extents.y, 0));
    }
    
    // PURPOSE: update the visibility states of transforms in the scrollview.
    private void updateVisibleStates() {
      // Sentinels stay when nothing is visible. Otherwise lowerIdx is the first visible index and
      // upperIdx the last; for example, visible items 2, 3 and 4 give 2 and 4.
      int lowerIdx = int.MinValue;
      int upperIdx = int.MaxValue;
      
      for (int i=0; i<items.size; i++) {
        if (isColliderVisible(items[i])) {
          if(lowerIdx < 0) {
            lowerIdx = i;
          }
          upperIdx = i;
        }
      }
      
      visibleLower = lowerIdx;
      visibleUpper = upperIdx;
    }
    
}
