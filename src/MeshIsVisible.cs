/*
 * Forwards this renderer's visibility callbacks as one event: true when seen by any camera, false
 * when seen by none.
 */
using UnityEngine;

public class MeshIsVisible : MonoBehaviour {
	
	public event System.Action<bool> OnVisibleByCamera;

	void OnBecameVisible()
	{
		if( OnVisibleByCamera != null )
		{
			OnVisibleByCamera(true);
        }
		
	}
	
	void OnBecameInvisible()
	{
		if( OnVisibleByCamera != null )
		{
			OnVisibleByCamera(false);
		}		
	}
}
