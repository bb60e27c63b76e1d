/*
 * Keeps a target hidden and without collision until its MoveAlongPath reports the end of the path.
 * It then shows the meshes, enables the collider, plays a sound at a random pitch from 0.85 to 1,
 * and starts a 0.5 s scale bounce and a spin about Y at 40 degrees per second. A GameManager reset
 * hides it, disables the collider, stops the spin and restores the start rotation.
 */
using UnityEngine;
using System.Collections;

public class TargetLock : MonoBehaviour 
{
	public AnimationCurve _animationCurve;
	private MoveAlongPath _moveAlongPath;
	private Transform _meshTransform;
	private MeshRenderer[] _meshRenderers;
	private TrailRenderer _trailRenderer;
	private WingFlapping _wingFlapping;
	private float _turnSpeed 				= 40f;
	public AudioClip sfx;
	private Vector3 _startRotation;
	private float _boingDuration			= 0.5f;
	private Vector3 _startScale;

	void Awake ()
	{
		gameObject.collider.enabled			= false;
		_moveAlongPath 						= GetComponent<MoveAlongPath>();
		_meshTransform						= transform.FindChild("_Transform");
		_meshRenderers						= GetComponentsInChildren<MeshRenderer>();
		_trailRenderer						= GetComponentInChildren<TrailRenderer>();
		// The spin is gated only by the WingLeft child's flap visibility.
		_wingFlapping						= _meshTransform.FindChild("WingLeft").GetComponent<WingFlapping>();
		MeshRendererActivator(false);
		// The trail stays enabled even while the meshes are hidden.
		_trailRenderer.enabled				= true;
		_startRotation						= _meshTransform.localEulerAngles;
		_startScale							= _meshTransform.localScale;
	}

	void OnEnable()
	{
		_moveAlongPath.OnEndOfThePath 		+= EndOfPath;
		GameManager.OnResetCharacter 		+= Reset;
	}

	void OnDisable()
	{
		_moveAlongPath.OnEndOfThePath 		-= EndOfPath;
		GameManager.OnResetCharacter		-= Reset;
	}

	void EndOfPath ()
	{
		gameObject.collider.enabled			= true;
		MeshRendererActivator(true);
		float _pitch 						= Random.Range(0.85f, 1f);
		AudioManager.Instance.PlaySFX(sfx, SoundType.SFX, 1f, _pitch, true);
		StartCoroutine("Turn");
		StartCoroutine("BoingEffect");
	}

	void Reset ()
	{
		gameObject.collider.enabled			= false;
		MeshRendererActivator(false);
		StopCoroutine("Turn");
		_meshTransform.localEulerAngles		= _startRotation;
	}

	void MeshRendererActivator (bool state)
	{
		for(int i = 0; i < _meshRenderers.Length ; i++)
		{
			_meshRenderers[i].enabled		= state;
		}
	}

	IEnumerator Turn ()
	{
		// Waits three frames before reading the wing's visibility; if it is still false then, the
		// spin never runs.
		for(int i = 0; i < 3 ; i++)
		{
			yield return null;
		}

		while(_wingFlapping.isVisible)
		{
			_meshTransform.Rotate(Vector3.up * Time.deltaTime * _turnSpeed);
			yield return null;
		}
	}

	IEnumerator BoingEffect ()
	{
		float _t 							= 0.0f;
		while(_t < 1f)
		{
			// t rises from 0 to 1 over _boingDuration; e.g. at 60 fps each frame adds about 0.033,
			// so the curve is sampled about 30 times.
			_t 								+= Time.deltaTime / _boingDuration;
			_meshTransform.localScale		= _startScale * _animationCurve.Evaluate(_t);
			yield return null;
		}
	}
}
