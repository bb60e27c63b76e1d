/*
 * Fills the collider's world bounds with a solid gizmo cube in the GizmoColor tint, drawn at
 * onDrawOpacity normally and onSelectedOpacity while selected.
 */
using UnityEngine;

public class DrawCube : GizmoColor
{
	

         
    //-------------------------------------//
    void OnDrawGizmos () 
    {
        if (Debug.isDebugBuild)
        {
            // Multiplying by (1,1,1,opacity) keeps RGB and scales alpha, and every FindColor
            // result has alpha 1, so alpha becomes the opacity.
            Gizmos.color = FindColor(color) * new Color(1, 1, 1, onDrawOpacity);
            Gizmos.DrawCube(collider.bounds.center ,collider.bounds.size);  
        }      
    }

    void OnDrawGizmosSelected()
    {
        if (Debug.isDebugBuild)
        {
            Gizmos.color = FindColor(color) * new Color(1, 1, 1, onSelectedOpacity);
            Gizmos.DrawCube(collider.bounds.center, collider.bounds.size);
        }        
    }
    //-------------------------------------//    
}
