/*
 * Topples a platform when its trigger fires and puts it back when the character is reset.
 * BeginFall animates the GroundColliderState object found beside this one, turning it about z and
 * shifting it in x and y along curves over duration seconds, while its _Mesh child wobbles about
 * x. Reset stops that coroutine and restores the pose recorded in Awake.
 */
using UnityEngine;
using System.Collections;

public class TopplePlatform : MonoBehaviour
{
	public float finalAngle;
	public float yPositionRange;
	public float xPositionRange;
	public float shakeAmount;
	public float shakeSpeed;
	public bool reverseRotation;
	public float duration;
	public AnimationCurve globalAnimationCurve;
	public bool useDefaultCurveFor_Y_Position = true;
	public AnimationCurve yAnimationCurve;
	public bool useDefaultCurveFor_Z_Position = true;
	public AnimationCurve zAnimationCurve;
	public AnimationCurve shakeAnimation;

	private TopplePlatformTrigger _topplePlatformTrigger;
	private Transform _platformTransform;
	private Transform _meshTransform;
	private Vector3 _startEulerAngles;
	private Vector3 _startLocalPosition;
	private int _rotDirection;


	#region  UNITY_FUNCTIONS
	// ====================
	void Awake()
	{
		// The platform must sit among the parent's descendants and must have a child named _Mesh.
		_platformTransform = transform.parent.GetComponentInChildren<GroundColliderState>().transform;
		_meshTransform = _platformTransform.FindChild("_Mesh");

		_topplePlatformTrigger = gameObject.GetComponentInChildren<TopplePlatformTrigger>();

		_startEulerAngles = _platformTransform.localEulerAngles;
		_startLocalPosition = _platformTransform.localPosition;

		// reverseRotation is read only here, so changing it after Awake has no effect.
		_rotDirection = (reverseRotation)? -1 : 1;
	}
	
	// Unity's onEnable function
	void OnEnable()
	{
		_topplePlatformTrigger.OnBeginTopple += BeginTopple;

		GameManager.OnResetCharacter += Reset;
	}

	// Unity's onDisable function
	void OnDisable()
	{
		_topplePlatformTrigger.OnBeginTopple -= BeginTopple;

		GameManager.OnResetCharacter -= Reset;
	}
	#endregion


	#region  CUSTOM_FUNCIONS
	// ====================
	private void BeginTopple()
	{
		// Started by name so Reset can stop it with StopCoroutine("BeginFall").
		StartCoroutine("BeginFall");
	}

	private IEnumerator BeginFall()
	{
		float _t = 0;
		float platformZRot = 0;
		float meshXRot = 0;

		Vector3 _platformLocalEuler = _platformTransform.localEulerAngles;
		Vector3 _platformLocalPosition = _platformTransform.localPosition;
		Vector3 _meshLocalEuler = _meshTransform.localEulerAngles;
		
		while(_t < 1)
		{
			// _t goes from 0 to 1 in duration seconds; e.g. duration 2 at 60 fps adds about 0.0083
			// per frame, about 120 frames.
			_t += Time.deltaTime * (1 / duration);

			// With finalAngle 90 and the curve at 1, the platform's z angle drops by 90°, or rises
			// by 90° when reversed.
			platformZRot = globalAnimationCurve.Evaluate(_t) * finalAngle * _rotDirection;

			float platformYPos;
			float platformXPos;
			if(useDefaultCurveFor_Y_Position)
			{
				platformYPos = globalAnimationCurve.Evaluate(_t) * yPositionRange;
			}
			else
			{
				platformYPos = yAnimationCurve.Evaluate(_t) * yPositionRange;
			}
			// The Z-named flag chooses the curve for the x offset.
			platformXPos = (useDefaultCurveFor_Z_Position ? globalAnimationCurve : zAnimationCurve).Evaluate(_t) * xPositionRange;


			// shakeSpeed scales curve time: a value of 3 reads the shake curve from 0 to 3 during
			// the topple.
			meshXRot = shakeAnimation.Evaluate(_t * shakeSpeed) * shakeAmount;

			// Offsets are applied to the pose captured when this fall began, not to the one
			// recorded in Awake.
			_platformTransform.localEulerAngles = new Vector3(_platformLocalEuler.x, _platformLocalEuler.y, _platformLocalEuler.z - platformZRot);
			_platformTransform.localPosition = new Vector3(_platformLocalPosition.x - platformXPos, _platformLocalPosition.y - platformYPos, _platformLocalPosition.z);
			_meshTransform.localEulerAngles = new Vector3(_meshLocalEuler.x - meshXRot , _meshLocalEuler.y , _meshLocalEuler.z); 
			
			yield return null;
		}
	}

	// <summary>
	// OnEvent To GameManager, which reset player position and environment status when player die.
	// </summary>
	private void Reset()
	{
		StopCoroutine("BeginFall");

		_platformTransform.localEulerAngles = _startEulerAngles;
		_platformTransform.localPosition = _startLocalPosition;
		
		// The mesh rotation is set to zero rather than to a recorded value.
		_meshTransform.localEulerAngles = Vector3.zero;
	}
	#endregion
}
