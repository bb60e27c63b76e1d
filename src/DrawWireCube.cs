/*
 * Outlines the collider's world bounds with a wireframe gizmo cube, using the GizmoColor tint at
 * onDrawOpacity normally and at onSelectedOpacity when selected.
 */
using UnityEngine;

public class DrawWireCube : GizmoColor 
{

    //---------------------------------------------------//
    void OnDrawGizmos()
    {
        if (Debug.isDebugBuild)
        {
            Gizmos.color = FindColor(color) * new Color(1, 1, 1, onDrawOpacity);
            // collider.bounds is an axis-aligned world box, so a rotated collider gets an
            // enclosing box rather than its own outline.
            Gizmos.DrawWireCube(collider.bounds.center, collider.bounds.size);
        }
    }

    void OnDrawGizmosSelected()
    {
        if (Debug.isDebugBuild)
        {
            Gizmos.color = FindColor(color) * new Color(1, 1, 1, onSelectedOpacity);
            Gizmos.DrawWireCube(collider.bounds.center, collider.bounds.size);
        }
    }
    //--------------------------------------------------//
}
