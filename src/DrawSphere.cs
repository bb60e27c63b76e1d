/*
 * Draws a solid gizmo sphere matching this object's SphereCollider, tinted by GizmoColor, with
 * separate opacities for normal and selected display.
 */
using UnityEngine;

public class DrawSphere : GizmoColor 
{
        
    void OnDrawGizmos()
    {
        if (Debug.isDebugBuild)
        {
            Gizmos.color = FindColor(color) * new Color(1, 1, 1, onDrawOpacity);
            // The radius is scaled by the x scale alone, so a collider of radius 0.5 on scale
            // (2,1,1) draws radius 1.
            Gizmos.DrawSphere(transform.position, gameObject.GetComponent<SphereCollider>().radius * transform.localScale.x);
        }
    }

    void OnDrawGizmosSelected()
    {
        if (Debug.isDebugBuild)
        {
            Gizmos.color = FindColor(color) * new Color(1, 1, 1, onSelectedOpacity);
            Gizmos.DrawSphere(transform.position, gameObject.GetComponent<SphereCollider>().radius * transform.localScale.x);
        }
    }
}
