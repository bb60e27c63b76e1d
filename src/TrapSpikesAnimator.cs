/*
 * Raises a set of spike meshes in a staggered order when the linked TrapStarter reports the
 * player, enabling this box trigger, and sinks them again on a character reset. Meshes start one
 * trigger-height below their recorded positions, and each rises along its own up axis following
 * animationCurve in its own coroutine.
 */
using UnityEngine;
using System.Collections;

public class TrapSpikesAnimator : MonoBehaviour
{
	public float timeOffset;
	public float waitTime;
	public float speed;
	public AnimationCurve animationCurve;
	public AudioClip trapSfx;

	private BoxCollider _trapSpikeTrigger;
	private Vector3 [] _meshStartPosition;
	private Transform [] _meshTransform;
	private float _moveThreshold;
	private TrapStarter _trapStarter;


	#region  UNITY_FUNCTIONS
	// ====================
	void Awake()
	{
		// The TrapStarter is looked up under this object's grandparent.
		_trapStarter = transform.parent.parent.gameObject.GetComponentInChildren<TrapStarter>();
		
		_trapSpikeTrigger = GetComponent<BoxCollider>();
		_trapSpikeTrigger.enabled = false;
		_meshTransform = transform.parent.GetChildsByComponent("MeshRenderer");
		_meshStartPosition = new Vector3 [_meshTransform.Length];

		for(int i = 0; i < _meshTransform.Length; i++)
			_meshStartPosition[i] = _meshTransform[i].localPosition;

		// The trigger box's height is how far each spike sinks and rises.
		_moveThreshold = _trapSpikeTrigger.size.y;
	}

	void Start()
	{
		for(int i = 0; i < _meshTransform.Length; i++)
		{
			// Sinks every mesh once at start so the spikes begin hidden.
			_meshTransform[i].localPosition -= _meshTransform[i].up * _moveThreshold;
		}
	}

	// Unity's onEnable function
	void OnEnable()
	{
		_trapStarter.OnPlayerEnter += PlayerEnter;

		GameManager.OnResetCharacter += Reset;
	}

	// Unity's onDisable function
	void OnDisable()
	{
		_trapStarter.OnPlayerEnter -= PlayerEnter;
				
		GameManager.OnResetCharacter -= Reset;
	}
	#endregion


	#region  CUSTOM_FUNCTIONS
	// ====================
	// <summary>
	// OnEvent To Trigger that get player's signal.
	// </summary>
	private void PlayerEnter()
	{
		for(int i = 0; i < _meshTransform.Length; i++)
		{
			StartCoroutine(MoveUp(_meshTransform[i], i));
		}

		_trapSpikeTrigger.enabled = true;
	}

	// <summary>
	// Coroutine function which trap spikes up and down.
	// </summary>
	private IEnumerator MoveUp(Transform meshTransform, int id)
	{
		float _pitch = Random.Range(1, 1.5f);
		Vector3 _currentPosition = meshTransform.localPosition;
		Vector3 _finalPosition = _currentPosition;
		float _t = 0;

		// Stagger, e.g. waitTime 0.1 and timeOffset 0.2 delay mesh 0 by 0.2 s and mesh 2 by 0.4 s.
		yield return new WaitForSeconds(id * waitTime + timeOffset);
		
		// Only the first mesh plays the sound, so it is heard once per activation.
		if(id == 0)
		{
			AudioManager.Instance.PlaySFX(trapSfx, SoundType.SFX, 1, _pitch, true);
		}

		// Runs for 1/speed seconds so the curve is read from 0 to 1; speed 2 takes 0.5 s.
		while(_t < 1/speed)
		{
			_t += Time.deltaTime;

			_finalPosition = _currentPosition + meshTransform.up * animationCurve.Evaluate(_t * speed) * _moveThreshold;
			meshTransform.localPosition = _finalPosition;

			yield return null;
		}
	}

	// <summary>
	// OnEvent To GameManager, which reset player position and environment status when player die.
	// </summary>
	private void Reset()
	{
		StopAllCoroutines();

		for(int i = 0; i < _meshTransform.Length; i++)
		{
			// Restores the recorded position and then sinks it, leaving each spike where Start put
			// it.
			_meshTransform[i].localPosition = _meshStartPosition[i];
			_meshTransform[i].localPosition -= _meshTransform[i].up * _moveThreshold;
		}

		_trapSpikeTrigger.enabled = false;
	}
	#endregion
}
