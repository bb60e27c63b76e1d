/*
 * Draws a yellow cross of three axis-aligned lines through the object's position as a gizmo, but
 * only when Debug.isDebugBuild is true.
 */
using UnityEngine;

public class DrawCrossLine : MonoBehaviour 
{

	//---------------------------------------------------------//
	public float globalSize = 1f;

	/// <summary>
	/// These are half-length offsets scaled by globalSize, so globalSize 2 makes each line run from
	/// 1 unit before the position to 1 unit past it.
	/// </summary>
	Vector3 _xOffset = new Vector3( .5f, 0, 0);
	Vector3 _yOffset = new Vector3(0,.5f , 0);
	Vector3 _zOffset = new Vector3(0,0, .5f);
	//---------------------------------------------------------//

	void OnDrawGizmos () 
	{
        if(Debug.isDebugBuild)
        {
		    Gizmos.color = Color.yellow;
		    Gizmos.DrawLine(transform.position - _xOffset * globalSize, transform.position + _xOffset * globalSize);
		    Gizmos.DrawLine(transform.position - _yOffset * globalSize, transform.position + _yOffset * globalSize);
		    Gizmos.DrawLine(transform.position - _zOffset * globalSize, transform.position + _zOffset * globalSize);
        }
	}
          
}
