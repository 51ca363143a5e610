/*
 * Scrolls a row or column of child items by moving this object's local position in response to
 * drags and presses, its own or those forwarded by items. Add places each item one spacing further
 * along and extends the scroll limit and collider, so the limit is the negated offset of the last
 * item, which brings that item to the list's origin. On release, snap mode tweens to a whole item
 * index and focuses that item when the tween ends, while free mode throws the list at a speed
 * derived from the accumulated drag. Drag handling relies on OnPress first resetting the drag
 * totals and timers.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Half-scrollpane solution. The parent for the scrolling item. The parent
/// that isn't moving.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class ScrollList : MonoBehaviour
{
    /// <summary>
    /// Selects which local axis moves; snaps copy the current position, so the other axis keeps its
    /// value.
    /// </summary>
    private enum ScrollDirection
    {
        Horizontal = 0,
        Vertical = 1,
    }

    /// <summary>
    /// When true, release snaps to an item index; when false, release throws the list freely.
    /// </summary>
    [SerializeField]
    private bool m_snap = false;

    [SerializeField]
    private ScrollListItem[] m_manualScrollListItems = null;

    [SerializeField]
    private ScrollDirection m_scrollDirection = ScrollDirection.Horizontal;

    /// <summary>
    /// Optional anchor, read once in LateUpdate, that sets the starting position from the anchor's
    /// distance minus half a cell.
    /// </summary>
    [SerializeField]
    private UIAnchor m_topLeftAnchor = null;

    /// <summary>
    /// Cell size per item: the gap between item positions, the collider's starting size and its
    /// growth per added item.
    /// </summary>
    [SerializeField]
    private Vector2 m_spacing = new Vector2(25, 25);

    /// <summary>
    /// In snap mode, a quick drag steps exactly one item instead of snapping to the nearest one.
    /// </summary>
    [SerializeField]
    private bool m_swipeSnapScroll = true;

    private int m_numItems = 0;
    private BoxCollider m_boxCollider = null;

    // Max scroll grows as items are added.  Min
    // scroll remains Vector3.zero.
    private Vector3 m_minScroll = Vector3.zero;
    /// <summary>
    /// The horizontal limit is negative (the list moves left) and the vertical limit positive (the
    /// list moves up); spacing 25 with three items gives -50 or 50.
    /// </summary>
    private Vector3 m_maxScroll = Vector3.zero;

    /// <summary>
    /// A release counts as a swipe when the drag total exceeds this distance and the press lasted
    /// at most kSwipeTimeThreshold unscaled seconds.
    /// </summary>
    private const float kSwipeDistanceThreshold = 0.2f;
    private const float kSwipeTimeThreshold = 0.5f;

    private const float kItemZOffset = -10f;
    /// <summary>
    /// Index focused by OnSnapDone when a snap or ScrollTo tween finishes.
    /// </summary>
    private int m_snapToIndex;
    private List<ScrollListItem> m_scrollListItems = null;

    private float m_dragStartTime = 0.0f;
    /// <summary>
    /// Sum of all scaled drag deltas since the last press; it drives both swipe detection and
    /// free-throw velocity.
    /// </summary>
    private Vector2 m_dragDelta = Vector2.zero;
    /// <summary>
    /// Nearest item index at press time, used as the base for one-step swipes.
    /// </summary>
    private float m_dragStartIndex = 0.0f;

    /// <summary>
    /// Converts pixel drag deltas into the root's manual-height units; when null, deltas stay
    /// unscaled.
    /// </summary>
    private UIRoot m_uiRoot;

    //Variables for free movement
    private int m_deltaFrames = 0;
    private bool m_dragging = false;
    /// <summary>
    /// Unscaled time of the previous drag frame; it caps how far each OnDrag may move.
    /// </summary>
    private float m_timeSinceLastDragFrame = 0;

    /// <summary>
    /// Makes the anchor alignment run only on the first LateUpdate that has an anchor.
    /// </summary>
    private bool m_performedInitAdjust = false;

    /// <summary>
    /// Fraction of the range scrolled, 0 at the first item and 1 at the last. Horizontally a
    /// negative position is divided by a negative limit: position -25 with limit -50 gives 0.5.
    /// </summary>
    public float PercentageScrolled {
        get {
            if (m_scrollDirection == ScrollDirection.Horizontal) {
                return (transform.localPosition.x - m_minScroll.x) / (m_maxScroll.x - m_minScroll.x);
            } else {
                return (transform.localPosition.y - m_minScroll.y) / Mathf.Abs(m_minScroll.y - m_maxScroll.y);
            }
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        // Draws a half-cell box at the list origin, scaled by world scale, to mark it in the
        // editor.
        Gizmos.DrawWireCube(transform.position, new Vector3(m_spacing.x / 2, m_spacing.y / 2, 0.1f) * transform.lossyScale.magnitude);
    }

    /// <summary>
    /// Sizes the collider and adds the manually assigned items.
    /// </summary>
    private void Awake()
    {
        m_boxCollider = GetComponent<BoxCollider>();
        if (m_boxCollider != null) {
            // The collider starts as one cell; Add grows it by one cell width and moves its centre
            // half a cell for each item.
            m_boxCollider.size = new Vector3(m_spacing.x, m_spacing.y, 0.1f);
        } else {
            Debug.LogError("Missing collider on this ScrollList.");
        }

        // Add needs this list, so Add must not be called before Awake; manual items are laid out
        // in inspector order.
        m_scrollListItems = new List<ScrollListItem>();
        foreach (ScrollListItem item in m_manualScrollListItems) {
            Add(item);
        }
    }

    private void Start() {
        // Searched upward from this object; if none is found, drag deltas stay in pixels.
        m_uiRoot = NGUITools.FindInParents<UIRoot>(gameObject);
    }

    /// <summary>
    /// Aligns the scroll list with the top-left anchor once.
    /// </summary>
    private void LateUpdate()
    {
        if(m_topLeftAnchor != null && !m_performedInitAdjust)
        {
            if(m_scrollDirection == ScrollDirection.Horizontal) {
                // For example, an anchor at x -300 with spacing 25 gives an offset of 287.5, so
                // the list starts at x -287.5.
                float xOffset = Mathf.Abs(m_topLeftAnchor.transform.localPosition.x) - (m_spacing.x / 2);
                Vector3 pos = transform.localPosition;
                pos.x = -xOffset;
                transform.localPosition = pos;
            } else {
                // The vertical case keeps the sign positive: anchor y 200 with spacing 25 puts the
                // list at y 187.5.
                float yOffset = Mathf.Abs(m_topLeftAnchor.transform.localPosition.y) - (m_spacing.y / 2);
                Vector3 pos = transform.localPosition;
                pos.y = yOffset;
                transform.localPosition = pos;
            }
            m_performedInitAdjust = true;
        }
    }

    private void Update() {
        if(m_dragging) {
            // Counts frames while pressed; FreeReleased divides the drag total by the square of
            // this count.
            m_deltaFrames++;
        }
    }
	
    private void OnDrag(Vector2 delta)
    {
        // With zero or one item there is no range to scroll, so drags are ignored.
        if (m_numItems <= 1)
            return;

        Vector3 pos = transform.localPosition;

        // convert pixel-based delta to a virtual screen-independent one
        if (m_uiRoot != null && Screen.height != 0f) {
            // For example, a manual height of 640 on a 1280-pixel screen halves every delta.
            float scale = (float)m_uiRoot.manualHeight / Screen.height;
            delta *= scale;
        }

        if(m_scrollDirection == ScrollDirection.Horizontal) {
            // Horizontal limits run from 0 down to a negative max, hence Min against min and Max
            // against max: with max -50, a target of -60 clamps to -50.
            pos.x = Mathf.Min(m_minScroll.x, Mathf.Max(m_maxScroll.x, pos.x + delta.x));
        } else {
            pos.y = Mathf.Min(m_maxScroll.y, Mathf.Max(m_minScroll.y, pos.y + delta.y));
        }

        // Moves toward the clamped target by at most 1200 units per unscaled second since the
        // previous drag frame, which smooths large single-frame jumps.
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, pos, 1200 * (Time.realtimeSinceStartup - m_timeSinceLastDragFrame));
        m_timeSinceLastDragFrame = Time.realtimeSinceStartup;

        // Accumulates the delta even when clamping stopped the movement.
        m_dragDelta += delta;
    }

    private void OnPress(bool pressed) {
        if(pressed) {
            // A press resets all drag tracking so each gesture starts from zero; a release only
            // clears the flag and hands off to the handler for the current mode.
            m_dragging = true;
            m_deltaFrames = 0;
            m_dragStartTime = Time.realtimeSinceStartup;
            m_dragDelta = Vector2.zero;
            m_timeSinceLastDragFrame = Time.realtimeSinceStartup; 
            
            if(m_snap) {
                SnapPressed();
            } else {
                FreePressed();
            }
        } else {
            m_dragging = false;
            if(m_snap) {
                SnapReleased();
            } else {
                FreeReleased();
            }
        }
    }

    private void FreePressed() {
        // Stops any running throw tween so the drag takes over at once.
        iTween.Stop(gameObject);
    }

    private void FreeReleased() {
        //Calculate an average drag over the last few frames
        Vector2 vel = m_dragDelta / (m_deltaFrames * m_deltaFrames);
        float minVel = 0.0f;

        // Throw distance grows with the square of velocity: 3.75 gives an extra 140.6 units.
        Vector2 finalOffset = Vector2.Scale(vel, vel) * 10;

        string targetAxis;
        if(m_scrollDirection == ScrollDirection.Horizontal) {
            targetAxis = "x";
            // Speed also scales with velocity squared, times 15 horizontally and 20 vertically.
            float speed = Mathf.Abs(vel.x * vel.x) * 15;
            // Positive velocity heads toward the 0 limit and negative toward the far limit,
            // clamped so the throw stops at either end; zero velocity starts no tween.
            if (vel.x > minVel) { //Left
                GetThrown(targetAxis, Mathf.Min(transform.localPosition.x + finalOffset.x, m_minScroll.x), speed);
            } else if (vel.x < -minVel) { //Right
                GetThrown(targetAxis, Mathf.Max(transform.localPosition.x - finalOffset.x, m_maxScroll.x), speed);
            }
        } else {
            targetAxis = "y";
            float speed = Mathf.Abs(vel.y * vel.y) * 20;
            
            // Vertical is mirrored: upward velocity heads toward the positive far limit and
            // downward velocity back toward 0.
            if (vel.y > minVel) { //Up
                GetThrown(targetAxis, Mathf.Min(transform.localPosition.y + finalOffset.y, m_maxScroll.y), speed);
            } else if (vel.y < -minVel) { //Down
                GetThrown(targetAxis, Mathf.Max(transform.localPosition.y - finalOffset.y, m_minScroll.y), speed);
            }
        }
    }

    private void GetThrown(string targetAxis, float targetAxisPosition, float speed) {
        // Eases out along one local axis at the given speed, ignoring time scale, and has iTween
        // send OnSnapDone to this object when the move completes.
        iTween.MoveTo(gameObject, iTween.Hash(targetAxis, targetAxisPosition,
                                                  "speed", speed,
                                                  "islocal", true,
                                                  "oncomplete", "OnSnapDone",
                                                  "oncompletetarget", gameObject,
                                                  "EaseType", iTween.EaseType.easeOutQuint,
                                                  "ignoretimescale", true));
       
    }

    private void SnapPressed() {
        if(m_scrollDirection == ScrollDirection.Horizontal) {
            float range = m_maxScroll.x - m_minScroll.x;
            // Converts position to the nearest item index: 5 items, limit -100 and position -60
            // give round(4 × 0.6) = 2.
            m_dragStartIndex = Mathf.Round((m_numItems - 1) * ((transform.localPosition.x - m_minScroll.x) / range));
        } else {
            float range = m_maxScroll.y - m_minScroll.y;
            m_dragStartIndex = Mathf.Round((m_numItems - 1) * ((transform.localPosition.y - m_minScroll.y) / range));
        }
    }

    private void SnapReleased() {
        if (m_numItems <= 1)
            return;

        // Unscaled seconds since the press, compared against kSwipeTimeThreshold.
        float dt = Time.realtimeSinceStartup - m_dragStartTime;

        float fullRange = 0;
        float currentPercentComplete = 0;
        float indexToSnapTo = 0;

        Vector3 newPos = transform.localPosition;

        if(m_scrollDirection == ScrollDirection.Horizontal)
        {
            // find the size of the range between max and min scroll
            fullRange = m_maxScroll.x - m_minScroll.x;

            // find the distance between the item and the minimum scroll and convert that into 
            // a percent of the full range.
            currentPercentComplete = (transform.localPosition.x - m_minScroll.x) / fullRange;

            // A quick swipe steps one index from the press-time index, clamped to the item range;
            // otherwise the list snaps to the nearest index. A leftward (negative) delta advances.
            if (m_swipeSnapScroll && dt <= kSwipeTimeThreshold && Mathf.Abs(m_dragDelta.x) > kSwipeDistanceThreshold) {
                // this assumes ScrollListItems are evenly distributed across scroll range (they are)
                float newIndex = m_dragDelta.x < 0 ? m_dragStartIndex + 1 : m_dragStartIndex - 1;
                indexToSnapTo = Mathf.Max(0f, Mathf.Min(m_scrollListItems.Count - 1, newIndex));
            } else {
                indexToSnapTo = Mathf.Round((m_numItems - 1) * currentPercentComplete);
            }

            // Maps the index back to a position: index 2 of 5 items with range -100 gives -50.
            newPos.x = (indexToSnapTo / (m_numItems - 1)) * fullRange;
        }
        else
        {
            // The vertical case uses the absolute range and advances on an upward (positive)
            // delta, mirroring the horizontal signs.
            fullRange = Mathf.Abs(m_minScroll.y - m_maxScroll.y);
            currentPercentComplete = (transform.localPosition.y - m_minScroll.y) / fullRange;

            if (m_swipeSnapScroll && dt <= kSwipeTimeThreshold && Mathf.Abs(m_dragDelta.y) > kSwipeDistanceThreshold) {
                // this assumes ScrollListItems are evenly distributed across scroll range (they are)
                float newIndex = m_dragDelta.y > 0 ? m_dragStartIndex + 1 : m_dragStartIndex - 1;
                indexToSnapTo = Mathf.Max(0, Mathf.Min(m_scrollListItems.Count - 1, newIndex));
            } else {
                indexToSnapTo = Mathf.Round((m_numItems - 1) * currentPercentComplete);
            }

            newPos.y = (indexToSnapTo / (m_numItems - 1)) * fullRange;
        }

        // a pane is being dragged - snap 
        iTween.MoveTo(gameObject, iTween.Hash("position", newPos,
                                              "time", 0.3f,
                                              "islocal", true,
                                              "oncomplete", "OnSnapDone",
                                              "oncompletetarget", gameObject,
                                              "EaseType", iTween.EaseType.easeOutBack,
                                              "ignoretimescale", true));

        // Read by OnSnapDone when the 0.3-second tween finishes.
        m_snapToIndex = Mathf.RoundToInt(indexToSnapTo);
    }

    private void OnSnapDone() {
        // Focuses the item chosen by the last snap or ScrollTo.
        m_scrollListItems[m_snapToIndex].SnapFocus();
    }

    /// <summary>
    /// Called after the snapping is done. Calls SnapFocus on the
    /// focused ScrollListItem.
    /// </summary>
    /// <param name="tweener">the finished tweener</param>
    private void OnSnapDone(UITweener tweener) {
        // Unsubscribes so each tweener triggers the focus only once.
        tweener.onFinished -= OnSnapDone;

        m_scrollListItems[m_snapToIndex].SnapFocus();
    }

    /// <summary>
    /// Adds a ScrollListItem to the scroll list. Used to generate the
    /// scroll list dynamically.
    /// </summary>
    /// <param name="item">The item being added to the scroll list.</param>
    public void Add(ScrollListItem item) {
        // Reparents the item and lets it route its drags and presses back to this list.
        item.transform.parent = transform;
        item.SetParentScrollList(this);

        //add the item
        if(m_scrollDirection == ScrollDirection.Horizontal)
        {
            // Each new item sits one spacing past the previous one: spacing 25 puts the third item
            // at x 50 and sets the limit to -50.
            item.transform.localPosition = new Vector3(m_spacing.x * m_numItems, 0, kItemZOffset);

            // update the max scroll
            m_maxScroll.x = -(m_spacing.x * m_numItems);

            // update the bounding box
            if (m_boxCollider != null)
            {
                Vector3 center = m_boxCollider.center;
                center.x += m_spacing.x / 2;
                m_boxCollider.center = center;

                Vector3 size = m_boxCollider.size;
                size.x += m_spacing.x;
                m_boxCollider.size = size;
            }
        }
        else
        {
            // Vertical items stack downward (negative y) while the limit grows positive, so
            // scrolling moves the list up.
            item.transform.localPosition = new Vector3(0, -m_spacing.y * m_numItems, kItemZOffset);

            m_maxScroll.y = (m_spacing.y * m_numItems);

            // update the bounding box
            if (m_boxCollider != null)
            {
                Vector3 center = m_boxCollider.center;
                center.y -= m_spacing.y / 2;
                m_boxCollider.center = center;

                Vector3 size = m_boxCollider.size;
                size.y += m_spacing.y;
                m_boxCollider.size = size;
            }
        }

        // track
        m_scrollListItems.Add(item);

        // Incremented last so that the positions and limits above use the pre-add count as the new
        // item's index.
        m_numItems++;
    }

    /// <summary>
    /// Called by ScrollListItems (or rather, UIItems) when they are dragged.
    /// </summary>
    public void ScrollItemDragged(Vector2 delta)
    {
        // Items forward their drags here, so dragging an item behaves like dragging the list.
        OnDrag(delta);
    }

    /// <summary>
    /// Called by ScrollListItems (or rather, UIItems) when they are pressed
    /// </summary>
    public void ScrollItemPressed(bool pressed) {
        OnPress(pressed);
    }

    /// <summary>
    /// Programatically scroll to an index.
    /// </summary>
    /// <param name="index">the index to jump to immediately</param>
    public void ScrollToImmediate(int index) {
        // Out-of-range indices are clamped to the first or last item.
        if(index >= m_scrollListItems.Count) { 
            index = m_scrollListItems.Count - 1;
        }
        
        if(index < 0) {
            index = 0;
        }

        // A single item has no range to divide by, so it is focused without moving.
        if (m_numItems != 1)
        {
            float fullRange;
            Vector3 newPos = transform.localPosition;

            if(m_scrollDirection == ScrollDirection.Horizontal) {
                fullRange = m_maxScroll.x - m_minScroll.x;
                // Jumps without a tween: index 3 of 4 items with range -75 gives x -75.
                newPos.x = ((float)index / (m_numItems - 1)) * fullRange;
            } else {
                fullRange = m_maxScroll.y - m_minScroll.y;
                newPos.y = ((float)index / (m_numItems - 1)) * fullRange;
            }

            transform.localPosition = newPos;
            m_scrollListItems[index].SnapFocus();
        }
        else
        {
            m_scrollListItems[0].SnapFocus();
        }
    }

    /// <summary>
    /// Programatically scroll to an index.
    /// </summary>
    /// <param name="index">scrolls to the current index as if the player has dragged to that item</param>
    public void ScrollTo(int index) {
        // The index is used without clamping, so callers must pass one within the item range.
        if (m_numItems != 1)
        {
            float fullRange;
            Vector3 newPos = transform.localPosition;
            if (m_scrollDirection == ScrollDirection.Horizontal) {
                fullRange = m_maxScroll.x - m_minScroll.x;
                newPos.x = ((float)index / (m_numItems - 1)) * fullRange;
            } else {
                fullRange = m_maxScroll.y - m_minScroll.y;
                newPos.y = ((float)index / (m_numItems - 1)) * fullRange;
            }

            // Set before tweening so that OnSnapDone focuses this index when the 0.3-second move
            // finishes.
            m_snapToIndex = index;

            // a pane is being dragged - snap 
            iTween.MoveTo(gameObject, iTween.Hash("position", newPos,
                                                      "time", 0.3f,
                                                      "islocal", true,
                                                      "oncomplete", "OnSnapDone",
                                                      "oncompletetarget", gameObject,
                                                      "EaseType", iTween.EaseType.easeOutBack,
                                                      "ignoretimescale", true));
        }
        else
        {
            m_scrollListItems[0].SnapFocus();
        }
    }
}
