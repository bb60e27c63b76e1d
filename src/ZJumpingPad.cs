/*
 * Handles one trigger of a start/end pad pair whose parent also holds ZJumpingPad_EndTrigger,
 * _Mushroom and _Leafs children. Awake finds the end trigger and the animations among those
 * siblings, and Start spawns the particle effect that matches the state. On Player entry the
 * trigger publishes a forward vector and its state events, plays its animation and particles, then
 * disables its collider so it fires once. OnResetCharacter calls Reset, which rewinds the
 * animations and re-enables the collider.
 */
using UnityEngine;
using System.Collections;
using System;

public class ZJumpingPad : MonoBehaviour {

	public enum MovingDirection{
		Backward = -1,
		Forward = 1
	}
	public enum State {
		Start,
		End
	}	
	public State state;
	public MovingDirection movingDirection;
	public bool reverseDirection;
	public float jumpingPadVSpeed;
	public float jumpingPadHSpeed;
	public AudioClip sfx;
	public GameObject mushroomFx;
	public GameObject bigLeafFX;
	/// <summary>
	/// Both state events carry movingDirection as an int, -1 for Backward and 1 for Forward.
	/// </summary>
	public static event Action<int> OnZJumpStartState;
	public static event Action<int> OnZJumpEndState;
	public static event Action<float, float, bool> OnZPadJumpStart;
	public static event Action<Vector3> OnZPadJumpEnd;
	public static event Action<Vector3> CurrentForwardVector;

	private Animation _zJumpPadMushroomAnimation;
	private Animation[] _bigLeafAnimation;
	private Transform _zJumpEnd;
	private Vector3   _forwardVector;
	private ParticleSystem _mushroomParticleFX;
	private ParticleSystem _bigLeafParticleFX;

	void Awake()
	{
		_zJumpEnd = transform.parent.FindChild("ZJumpingPad_EndTrigger");
		_zJumpPadMushroomAnimation = transform.parent.FindChild("_Mushroom").gameObject.GetComponentInChildren<Animation>();
		_bigLeafAnimation = transform.parent.FindChild ("_Leafs").GetComponentsInChildren<Animation>();
		
		if(state == State.End)
		{
			// An end trigger reports world right as its forward vector; a start trigger computes
			// its vector on entry.
			_forwardVector = Vector3.right;
		}
	}

	void OnEnable()
	{
		GameManager.OnResetCharacter += Reset;
	}

	void OnDisable()
	{
		GameManager.OnResetCharacter -= Reset;
	}

	void Start()
	{
		if (state == State.Start)
		{
			GameObject newParticlesFX = Instantiate(mushroomFx) as GameObject;
			var fxParent = transform.parent.FindChild ("_Mushroom");
			// The particles are parented under _Mushroom and placed at the animated mushroom's
			// position and rotation.
			var mushroomTransform = fxParent.gameObject.GetComponentInChildren<Animation>().transform;
			newParticlesFX.transform.parent = fxParent;
			newParticlesFX.transform.rotation = mushroomTransform.rotation;
			newParticlesFX.transform.position = mushroomTransform.position;
			_mushroomParticleFX = newParticlesFX.GetComponentInChildren<ParticleSystem>();
		}
		else if(state == State.End)
		{
			GameObject newParticlesFX = Instantiate(bigLeafFX) as GameObject;
			var fxParent = transform.parent.FindChild("_Leafs");
			newParticlesFX.transform.parent = fxParent;
			newParticlesFX.transform.rotation = transform.parent.FindChild ("ZJumpingPad_EndTrigger").rotation;
			newParticlesFX.transform.position = transform.parent.FindChild ("ZJumpingPad_EndTrigger").position;
			_bigLeafParticleFX = newParticlesFX.GetComponentInChildren<ParticleSystem>();
		}
	}

	void OnTriggerEnter(Collider col) 
	{
		if(col.tag == "Player")
		{
			if(state == State.Start) {
				// Points from the player to the end trigger with height removed and without
				// normalizing: end at (10, 5, 3) and player at (2, 1, 3) give (8, 0, 0).
				_forwardVector = _zJumpEnd.position - col.transform.position;
				_forwardVector = new Vector3(_forwardVector.x, 0.0f, _forwardVector.z);
			}

			// Raised for both states, before the state-specific events.
			if(CurrentForwardVector != null)
			{
				CurrentForwardVector(_forwardVector);
			}
			
			if(state == State.Start) {
				if(OnZJumpStartState != null) {
					OnZJumpStartState((int)movingDirection);
				}

				if(OnZPadJumpStart != null) {
					// Passes this pad's speeds and reverse flag to subscribers instead of writing
					// them into a motor.
					OnZPadJumpStart(jumpingPadVSpeed, jumpingPadHSpeed, reverseDirection);
				}

				PlayStartAnimations();
				PlayMushroomFX();
			}
			else if(state == State.End) {
				if(OnZJumpEndState != null) {
					OnZJumpEndState((int)movingDirection);
				}

				if(OnZPadJumpEnd != null) {
					OnZPadJumpEnd(transform.position);
				}
				
				PlayEndAnimations();
				PlayBigLeafFX();
			}

			// Blocks repeat triggering until Reset re-enables the collider.
			GetComponent<Collider>().enabled = false;
		}
	}
	
	private void PlayStartAnimations()
	{
		_zJumpPadMushroomAnimation.Play("ZPadTopScale");

		AudioManager.Instance.PlaySFX(sfx);
	}

	private void PlayMushroomFX()
	{
		_mushroomParticleFX.Play();
	}

	private void PlayBigLeafFX(){
		_bigLeafParticleFX.Play();
	}

	private void PlayEndAnimations()
	{
		StartCoroutine("PlayLeafAnimation");
	}
	
	/// <summary>
	/// Starts each leaf 0.05 s after the previous one, so four leaves span 0.15 s.
	/// </summary>
	private IEnumerator PlayLeafAnimation()
	{
		for(int i = 0; i < _bigLeafAnimation.Length; i++)
		{
			_bigLeafAnimation[i].Play("BigLeaf");
			yield return new WaitForSeconds(0.05f);
		}
	}

	private void Reset()
	{
		// Enabling the state, setting its time to 0, sampling and disabling it again poses the
		// mushroom at its first frame without playing the clip.
		_zJumpPadMushroomAnimation["ZPadTopScale"].enabled = true;
		_zJumpPadMushroomAnimation["ZPadTopScale"].time = 0.0f;
		_zJumpPadMushroomAnimation.Sample();
		_zJumpPadMushroomAnimation["ZPadTopScale"].enabled = false;
		// Each leaf is rewound the same way.
		for(int i = 0; i < _bigLeafAnimation.Length; i++)
		{
			_bigLeafAnimation[i]["BigLeaf"].enabled = true;
			_bigLeafAnimation[i]["BigLeaf"].time = 0.0f;
			_bigLeafAnimation[i].Sample();
			_bigLeafAnimation[i]["BigLeaf"].enabled = false;
		}
		GetComponent<Collider>().enabled = true;
	}
}
