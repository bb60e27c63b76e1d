/*
 * Draws a wireframe gizmo sphere of the inspector radius and color at the object's position; the
 * transform's scale is not applied.
 */
using UnityEngine;

public class DrawWireSphere : MonoBehaviour {

	//--------------------------------------------------//
	public float radius;

	public Color color = Color.white;
	//--------------------------------------------------//
	void OnDrawGizmos () 
	{
        if (Debug.isDebugBuild)
        {
		    Gizmos.color = color;
		    Gizmos.DrawWireSphere(transform.position, radius);
        }
	}	
}
