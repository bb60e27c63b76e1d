/*
 * Raises a _TransformSecondary node by offset units on wake. While a CheckDistance reports the
 * player near, it copies its parent _Transform's world rotation onto that node every frame. The
 * CheckDistance is looked for first under the parent and then under this object. If the
 * FreeRotation range is positive, the _Mesh child is turned 180 degrees about Y. In the editor, a
 * wire sphere of radius offset can be drawn.
 */
using UnityEngine;
using System.Collections;

public class SecondaryTransformOffset : MonoBehaviour 
{
	public float offset;
	public bool showGizmo;
	private Transform _transformMain;
	private Transform _transformSecondary;
	private CheckDistance _checkDistance;
	private bool _isPlayerNear;
	private FreeRotation _freeRotation;
	private Transform _mesh;

	void Awake ()
	{
		_transformMain 			= transform.FindChild("_Transform");
		_transformSecondary 	= _transformMain.FindChild("_TransformSecondary");

		// A missing child gives null, which is false here, so the code falls back to this object's
		// own _CheckDistance.
		if(transform.parent.FindChild("_CheckDistance"))
		{
			_checkDistance 		= transform.parent.FindChild("_CheckDistance").GetComponent<CheckDistance>();
		}
		else
		{
			_checkDistance 		= transform.FindChild("_CheckDistance").GetComponent<CheckDistance>();
		}

		_freeRotation			= GetComponent<FreeRotation>();
		_mesh					= _transformSecondary.FindChild("_Mesh");
		// E.g. a node at y 2 with offset 3 ends at y 5.
		_transformSecondary.position = MoveSecondaryTransform(offset);

		// Flying bird looks into wrong direction and needs to
		// be rotated 180 degrees
		if(_freeRotation.range > 0f)
		{
			_mesh.localEulerAngles 	= new Vector3(0f, 180f, 0f);
		}
	}

	void OnEnable()
	{
		_checkDistance.OnPlayerTrigger += PlayerEnter;
	}

	void OnDisable()
	{
		_checkDistance.OnPlayerTrigger -= PlayerEnter;
	}

	void OnDrawGizmos ()
	{
		if(showGizmo){Gizmos.DrawWireSphere(transform.position, offset);}
	}

	void PlayerEnter (bool isPlayerNear)
	{
		_isPlayerNear = isPlayerNear;
		
		if(_isPlayerNear)
        {
			StartCoroutine("RotateTo");
		}
        else
        {
			StopCoroutine("RotateTo");
		}
	}

	IEnumerator RotateTo ()
	{
		while(_isPlayerNear)
		{
			// Only rotation is copied, so the raised node turns with the main one but keeps its
			// own position.
			_transformSecondary.rotation 	= _transformMain.rotation;
			yield return null;
		}
	}

	Vector3 MoveSecondaryTransform (float offsetVal)
	{
		Vector3 targetPosition 				= _transformSecondary.position;
		targetPosition.y 					= targetPosition.y + offsetVal;
		_transformSecondary.position		= targetPosition;
		return targetPosition;
	}
}
