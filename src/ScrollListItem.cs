using UnityEngine;
using System;

/// <summary>
/// Base scroll list item. all scroll list intems derive from this.
/// </summary>
public class ScrollListItem : MonoBehaviour
{
    /// <summary>
    /// Happens after snap-to-index stuff. Like SnapFocus, but doesn't overwrite
    /// functionality in below the base classes.
    /// </summary>
    public Action OnSnapFocus;

    [SerializeField]
    private bool m_isRecursive = false;

    private ScrollList m_parentScrollList = null;
    private ScrollListItem[] m_childScrollListItems = null;

    protected bool m_dragged = false;

    public void SetParentScrollList(ScrollList scrollList) {
        m_parentScrollList = scrollList;

        if(m_isRecursive) {
            // GetComponentsInChildren includes this component itself, so self is skipped to avoid
            // endless recursion.
            m_childScrollListItems = GetComponentsInChildren<ScrollListItem>();
            foreach(ScrollListItem item in m_childScrollListItems) {
                if(item != this) {
                    item.SetParentScrollList(scrollList);
                }
            }
        }
    }

    /// <summary>
    /// UIDragListener calls this.
    /// </summary>
    private void OnDrag(Vector2 delta) {
        if(m_parentScrollList != null) {
            m_parentScrollList.ScrollItemDragged(delta);
        }
        // Marks a drag so subclasses can tell a drag from a tap; cleared on release.
        m_dragged = true;
    }

    /// <summary>
    /// Called when item is pressed. happens before drag.
    /// UIDragButton calls this
    /// </summary>
    private void OnPress(bool pressed) {
        if(m_parentScrollList != null) {
            m_parentScrollList.ScrollItemPressed(pressed);
        }
        
		//Need to disable again or else an click event will happen on the pane even though we are just trying to scroll the panel.
		Collider itemCollider = GetComponent<Collider>();
		if(itemCollider != null) {
			// The item collider is off while pressed, so releasing after a scroll does not also
			// fire a click on the item; it is back on after release.
			itemCollider.enabled = !pressed;
		}

        if (!pressed) {
            m_dragged = false;
        }
    }

    /// <summary>
    /// Called when the ScrollList snaps to this item.
    /// </summary>
    public virtual void SnapFocus() {
        if(m_isRecursive) {
            // Relies on SetParentScrollList having filled the children; otherwise the array is
            // null here.
            foreach(ScrollListItem item in m_childScrollListItems) {
                if(item != this) {
                    item.SnapFocus();
                }
            }
        }
    }
}
