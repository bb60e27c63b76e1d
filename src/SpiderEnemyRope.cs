/*
 * Draws a two-point LineRenderer rope from the _RopeStart point to the moving _Transform child.
 * Both ends are set on wake. While the CheckDistance reports the player near, a coroutine updates
 * only the end point each frame. The start is a world position read once in Awake, so later
 * movement of this object leaves that end where it was.
 */
using UnityEngine;
using System.Collections;

public class SpiderEnemyRope : MonoBehaviour 
{
	private LineRenderer _lineRenderer;
	private Vector3 _startPos;
	private Transform _endTransform;
	private CheckDistance _checkDistance;
	private bool _isPlayerNear;

	void Awake ()
	{
		_startPos						= transform.FindChild("_RopeStart").position;
		_endTransform					= transform.FindChild("_Transform");

		// Prefers a _CheckDistance under the parent and otherwise uses one under this object.
		if(transform.parent.FindChild("_CheckDistance"))
		{
			_checkDistance 				= transform.parent.FindChild("_CheckDistance").GetComponent<CheckDistance>();
		}
		else
		{
			_checkDistance 				= transform.FindChild("_CheckDistance").GetComponent<CheckDistance>();
		}

		_lineRenderer					= transform.FindChild("_RopeStart").gameObject.GetComponent<LineRenderer>();
		// Index 0 is the rope start and index 1 is the end that MoveRope keeps updating.
		_lineRenderer.SetVertexCount(2);
		_lineRenderer.SetPosition(0, _startPos);
		_lineRenderer.SetPosition(1, _endTransform.position);
	}

	void OnEnable()
	{
		_checkDistance.OnPlayerTrigger 	+= PlayerEnter;
	}

	void OnDisable()
	{
		_checkDistance.OnPlayerTrigger	-= PlayerEnter;
	}

	void PlayerEnter (bool isPlayerNear)
	{
		_isPlayerNear 					= isPlayerNear;
		
		if(_isPlayerNear)
		{
			StartCoroutine("MoveRope");
		}
		else
		{
			StopCoroutine("MoveRope");
		}
	}

	IEnumerator MoveRope ()
	{
		while(_isPlayerNear)
		{
			_lineRenderer.SetPosition(1, _endTransform.position);
			yield return null;
		}
	}
}
