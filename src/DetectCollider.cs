/*
 * Answers physics questions about the player's surroundings for other player components: ground
 * below, jumping walls ahead or behind, ice, ground slope, and climbing triggers to either side.
 * Each query is a raycast or sphere check from the cached transform, from points lowered by half
 * the controller height, or from the two heel children, filtered by layer and often by tag. A
 * repeating sphere check keeps _enableCanWallJump current, and the near wall-jump and wall-hit
 * checks return false while it is off. CastRay also stores its last tag-matching hit, which
 * GroundAngle reads.
 */
using UnityEngine;
using System;

public class DetectCollider : MonoBehaviour
{
	private CharacterController _controller;
	private PlayerState _playerState;
	private PlayerMotor _playerMotor;
	/// <summary>
	/// Last hit whose collider matched CastRay's tag; a miss or a hit with another tag leaves the
	/// previous value in place.
	/// </summary>
	private RaycastHit _rayCastHit;
	/// <summary>
	/// Only y is set, to half the controller height, so subtracting it lowers ray origins by that
	/// amount; the height is read once in Awake.
	/// </summary>
	private Vector3 _characterHalfSize;
	private Transform _frontHeel;
	private Transform _backHeel;
	private float _heelYPos;
	private Transform _transform;
	/// <summary>
	/// Written only by CheckCanWallJump, so it stays false when no JumpingWall-tagged object
	/// existed at Start and the poll was never scheduled.
	/// </summary>
	private bool _enableCanWallJump;

	public static event Action<bool> OnEnableMovingPlatform;
	public static event Action<bool> OnEnableInvisibleCollider;

	private int _defaultLayer;
	private int _jumpingWallLayer;


	#region UNITY_FUNCTIONS
	// ====================
	private void Awake()
	{
		_controller = gameObject.GetComponent<CharacterController>();
		_playerState = gameObject.GetComponent<PlayerState>();
		_playerMotor = gameObject.GetComponent<PlayerMotor>();
		_transform = transform;
		_characterHalfSize = new Vector3(0, _controller.height/2, 0);
		// Both heel children must exist: the back heel is dereferenced two lines down and the
		// front heel in IsGroundedForJump.
		_frontHeel = gameObject.transform.FindChild("frontHeel");
		_backHeel = gameObject.transform.FindChild("backHeel");
		_heelYPos = _backHeel.localPosition.y;

		// Layer indices, turned into single-bit masks with 1 << layer in the cast helpers.
		_defaultLayer = LayerMask.NameToLayer("Default");
		_jumpingWallLayer = LayerMask.NameToLayer("JumpingWall");
	}

	private void Start()
	{
		if(GameObject.FindGameObjectsWithTag("JumpingWall").Length > 0)
		{
			float _callTime = 1;
			// Polls every second after a 0.1 s delay; the call is made by method name, so the
			// string must match CheckCanWallJump.
			InvokeRepeating("CheckCanWallJump", 0.1f, _callTime);
		}
	}
	#endregion


	#region CUSTOM_FUNCTIONS
	// ====================
	private bool CastRay(Vector3 rayCenter, Vector3 direction, float rayLength, string tag = "Untagged", int layer = 0)
	{
		bool result = false;
		// The mask holds only the given layer; with the defaults it is 1 << 0 and the tag is
		// Untagged. Only the nearest hit is examined, so a closer collider with another tag hides
		// a tagged one behind it, and the debug ray is drawn for any hit, matching or not.
		int mask = 1 << layer;
		RaycastHit hit;

		if(Physics.Raycast(rayCenter, direction, out hit, rayLength, mask))
		{
			if(hit.collider.CompareTag(tag))
			{
				result = true;
				_rayCastHit = hit;
			}

			Debug.DrawRay(rayCenter, direction * rayLength, Color.green);
		}
		
		return result;
	}

	/// <summary>
	/// Same single-layer cast as CastRay without the tag filter or stored hit: any collider in the
	/// layer counts.
	/// </summary>
	private bool CastRayBasic(Vector3 rayCenter, Vector3 direction, float rayLength, int layer = 0)
	{
		bool result = false;
		int mask = 1 << layer;
		
		if(Physics.Raycast(rayCenter, direction, rayLength, mask))
		{
			Debug.DrawRay(rayCenter, direction * rayLength);
			result = true;
		}
		
		return result;
	}

	private bool CheckSphereBasic(Vector3 rayCenter, float sphereRadius, int layer = 0)
	{	
		bool result = false;
		int mask = 1 << layer;
		
		if(Physics.CheckSphere(rayCenter, sphereRadius, mask))
		{
			result = true;
		}
		
		return result;
	}

	/// <summary>Raycast for check tag, if the wall is which kind of jumping wall.</summary>
	public bool CanJumpCheck()
	{
		// Two units straight ahead, without looking at _enableCanWallJump, unlike
		// WallJumpCheckNear.
		float _rayLength = 2;

		bool result = CastRay(_transform.position, _transform.forward, _rayLength, "JumpingWall", _jumpingWallLayer);
		
		return result;
	}

	/// <summary>Sphere check for jumping walls near the character, which is when player can wallJump.</summary>
	private void CheckCanWallJump()
	{
		// Used as the sphere radius: any collider in the JumpingWall layer within 20 units turns
		// wall jumping on.
		float _rayLength = 20;
	
		// Net effect: after each poll the flag equals the sphere result; the inner tests only skip
		// writes that would not change it.
		if(CheckSphereBasic(_transform.position, _rayLength, _jumpingWallLayer))
		{
			if(_enableCanWallJump == false)
			{
				_enableCanWallJump = true;
			}
		}
		else if(_enableCanWallJump == true)
		{
			_enableCanWallJump = false;
		}
	}

	/// <summary>Raycast for check wall when character is on the air after wallJump.</summary>
	public bool HitTheWall()
	{
		bool result = false;
		
		if(_enableCanWallJump == true)
		{
			// Reaches 0.2 units past the controller radius, e.g. radius 0.5 gives a 0.7-unit ray.
			float _rayLength = _playerMotor.controller.radius + 0.1f + 0.1f;
			result = CastRay(_transform.position, _transform.forward, _rayLength, "JumpingWall", _jumpingWallLayer);
		}

		return result;
	}

	/// <summary>Check ground when character is dropping down.</summary>
	public bool IsGrounded()
	{
		Vector3 _rayCenter = _transform.position - _characterHalfSize;

		// A 0.5-unit probe down from the lowered origin; the animation and camera variants below
		// differ only in length (2 and 0.25).
		bool result = CastRayBasic(_rayCenter, Vector3.down, 0.5f, _defaultLayer);
		return result;
	}

	/// <summary>Check ground for animation.</summary>
	public bool IsGroundedForAnimation()
	{
		Vector3 _rayCenter = _transform.position - _characterHalfSize;

		bool result = CastRayBasic(_rayCenter, Vector3.down, 2f, _defaultLayer);
		return result;
	}

	/// <summary>Check ground for cameraLastYPosition function to let camera's YPositionOffset to its player.</summary>
	public bool IsGroundedForCameraLastYPosition()
	{
		Vector3 _rayCenter = _transform.position - _characterHalfSize;

		bool result = CastRayBasic(_rayCenter, Vector3.down, 0.25f, _defaultLayer);
		return result;
	}

	/// <summary>Check ground when character is on the ground.</summary>
	public bool IsGroundedForJump()
	{
		bool result = false;
		Vector3 _rayCenter1 = _frontHeel.position;
		Vector3 _rayCenter2 = _backHeel.position;
		// Depends on the back heel's local y, e.g. a heel at −1 gives a 2-unit ray.
		float _rayLength = 3 + _heelYPos;
		
		// No layer is passed, so both heel rays use the mask 1 << 0.
		bool groundedCheck1 = CastRayBasic(_rayCenter1, Vector3.down, _rayLength);
		bool groundedCheck2 = CastRayBasic(_rayCenter2, Vector3.down, _rayLength);
		
		// True only when the front heel's ray finds nothing and the back heel's ray hits; both
		// hitting or both missing give false.
		if(groundedCheck1 == false && groundedCheck2 == true)
		{
			result = true;
		}
		else
		{
			result = false;
		}

		return result;
	}

	/// <summary>Raycast for check wall when character wants to wallJump near the wall.</summary>
	public bool WallJumpCheckNear()
	{
		bool result = false;
		if(_enableCanWallJump == true)
		{
			// Reach comes from PlayerMotor, so tuning the wall-jump distance happens there.
			float _rayLength = _playerMotor.doWallJumpThreshold;
			result = CastRay(_transform.position, _transform.forward, _rayLength, "JumpingWall", _jumpingWallLayer);
		}
		
		return result;
	}

	/// <summary>Raycast for check wall when character wants to wallJump far from the wall.</summary>
	public bool WallJumpCheckFar()
	{
		float _rayLength = 15;
		// Casts straight behind the character, up to 15 units.
		bool straight = CastRay(_transform.position, -_transform.forward, _rayLength, "JumpingWall", _jumpingWallLayer);
		
		// Normalized, −forward + up points behind and 45° upward.
		Vector3 newDirection = -_transform.forward + _transform.up;
		newDirection.Normalize();
		bool upperRight = CastRay(_transform.position, newDirection, _rayLength, "JumpingWall", _jumpingWallLayer);
		
		bool result = false;
		// Both branches need upperRight, so the result equals upperRight; the straight cast only
		// matters through the _rayCastHit it may store.
		if((upperRight == true && straight == false) || 
			(upperRight == true && straight == true)) 
		{
			result = true;
		}

		return result;
	}

	/// <summary>Raycast for check who has the property of IceGround,
	/// <remarks>The character's behaviors will changes according to the ground's type.</remarks></summary>
	public bool CheckForIceGround()
	{
		bool result = false;
		// Default layer mask 1 << 0 is used, so this is true only when the nearest hit within 2
		// units below carries the IceGround tag.
		result = CastRay(_transform.position, Vector3.down, 2, "IceGround");
		return result; 
	}

	public bool CanHitDown()
	{
		Vector3 _rayCenter = _transform.position - _characterHalfSize;
		bool result = CastRayBasic(_rayCenter, Vector3.down, 10, _defaultLayer);
		return result;
	}

	public float GroundAngle()
	{
		float returnValue = 0;
		
		// Uses the default Untagged tag and layer 0, so ground tagged with anything else gives 0.
		if(CastRay(transform.position, -Vector3.up, 4))
		{
			// Worked: flat ground has an up normal 90° from right, giving 90 − 90 = 0; a normal
			// tilted 30° toward +x is 60° from right, giving 30 × 0.25 = 7.5; tilt toward −x gives
			// negative values.
			float groundDegree = Vector3.Angle(_rayCastHit.normal, Vector3.right);
			groundDegree = 90 - groundDegree;
			returnValue = groundDegree * 0.25f;
		}
		
		return returnValue;
	}

	public bool DoPullingUp()
	{
		// Horizontal probe along world x, its sign taken from rotDirection, e.g. −1 casts toward
		// −x.
		bool result = CastRayBasic(_transform.position, Vector3.right * _playerMotor.rotDirection, 2, _defaultLayer);
		return result;
	}

	public bool CheckLeftHandle()
	{
		bool result = CheckTheTrigger(_playerState.isClimbingUp, Vector3.left);
		return result;
	}

	public bool CheckRightHandle()
	{
		bool result = CheckTheTrigger(_playerState.isClimbingUp, Vector3.right);
		return result;
	}

	public bool CheckfLeftGround()
	{
		bool result = CheckTheTrigger(_playerState.isClimbingUp, Vector3.left, true);
		return result;
	}

	public bool CheckRightGround()
	{
		bool result = CheckTheTrigger(_playerState.isClimbingUp, Vector3.right, true);
		return result;
	}

	/// <summary>General-purpose function for detecting VerticalTriggers near character.</summary>
	private bool CheckTheTrigger(bool isClimbingUp, Vector3 tempDirection, bool checkForGround = false)
	{
		bool result = false;
		float _rayLength = 12;
		// Vertical-mode triggers are looked for on layer index 9; the ground checks further down
		// use layer 0.
		int _layer = 9;
		string _tag;
		Vector3 _direction = Vector3.zero;
		Vector3 _direction2 = Vector3.zero;
		
		// Origins sit one unit to each side along the character's right axis.
		Vector3 rayCenterRight = _transform.position + _transform.right;
		Vector3 rayCenterLeft = _transform.position - _transform.right;
		// Diagonals rise or fall half a unit per unit sideways, about 26.6° from horizontal.
		Vector3 directionUpLeft = (-_transform.right + Vector3.up * 0.5f);
		Vector3 directionUpRight = (_transform.right + Vector3.up * 0.5f); 
		Vector3 directionDownLeft = (-_transform.right - Vector3.up * 0.5f);
		Vector3 directionDownRight = (_transform.right - Vector3.up * 0.5f);
		Vector3 directionNormalLeft = -_transform.right;
		Vector3 directionNormalRight = _transform.right;
		
		// isClimbingUp picks upward rays with the up-trigger tag, otherwise downward rays with the
		// down-trigger tag.
		if(isClimbingUp == true)
		{
			_direction = directionUpLeft;
			_direction2 = directionUpRight;
			_tag = "VerticalModeUpTrigger";
		}
		else
		{
			_direction = directionDownLeft;
			_direction2 = directionDownRight;
			_tag = "VerticalModeDownTrigger";
		}
		
		if(checkForGround == false)
		{
			// Compared exactly with Vector3.left; any other value takes the right-hand ray.
			if(tempDirection == Vector3.left)
			{
				result = CastRay(rayCenterLeft, _direction, _rayLength, _tag, _layer);
			}
			else
			{
				result = CastRay(rayCenterRight, _direction2, _rayLength, _tag, _layer);
			}
		}
		else
		{
			if(tempDirection == Vector3.left)
			{
				// Ground checks ignore climbing direction and cast straight sideways for
				// HorizontalModeTrigger.
				result = CastRay(rayCenterLeft, directionNormalLeft, _rayLength, "HorizontalModeTrigger", 0);
			}
			else
			{
				result = CastRay(rayCenterRight, directionNormalRight, _rayLength, "HorizontalModeTrigger", 0);
			}
		}
		
		return result;
	}
	#endregion
}
