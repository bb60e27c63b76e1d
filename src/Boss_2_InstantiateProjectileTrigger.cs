/*
 * When an object tagged Boss first enters, raises the static OnInstantiateProjectile event, which
 * Boss_2_JawAnimation uses to open the jaw. It then shows the hidden _Mesh child, plays the
 * particles and scales the mesh by animationCurve. GameManager.OnResetCharacter hides the mesh,
 * clears the particles and re-arms the trigger.
 */
using UnityEngine;
using System.Collections;

public class Boss_2_InstantiateProjectileTrigger : MonoBehaviour {

	public static event System.Action OnInstantiateProjectile;

	public AnimationCurve animationCurve;

	private bool _hasTouched = false;
	
	private float _speed = 1.25f;

	private GameObject _mesh;

	private float _hitTime;

	private ParticleSystem _particle;

	private void Awake()
	{
		_mesh = transform.FindChild ("_Mesh").gameObject;
		_particle = GetComponentInChildren<ParticleSystem> ();
	}

	private void OnEnable() {
		GameManager.OnResetCharacter += Reset;
	}

	private void OnDisable() {
		GameManager.OnResetCharacter -= Reset;
	}

	private void Start () {
		_mesh.SetActive (false);
	}
	private void OnTriggerEnter(Collider col) {

		if (col.CompareTag ("Boss") && !_hasTouched) {

			_hasTouched = true;

			if(OnInstantiateProjectile != null)
			{
				OnInstantiateProjectile();
			}

			ActivateProjectile();
		}
	}

	private void ActivateProjectile()
	{
		_mesh.SetActive (true);
		_particle.Play ();
		
		StartCoroutine ("ProjectileAnimation");
	}

	private IEnumerator ProjectileAnimation()
	{
		_hitTime = Time.time;

		float _t = 0;

		// _t counts the loop to about 1/_speed = 0.8 s. The scale, though, is read from the curve
		// at the elapsed Time.time times _speed, so the curve is sampled over roughly 0 to 1 and
		// its last sampled value remains as the final scale.
		while(_t <= 1f)
		{
			_t += Time.deltaTime * _speed;
			_mesh.transform.localScale = Vector3.one * animationCurve.Evaluate((Time.time - _hitTime) * _speed);
			
			yield return null;
		}
	}

	private void Reset() {

		_mesh.SetActive (false);
		_particle.Stop ();
		_particle.Clear ();
		
		_hasTouched = false;
		_hitTime = 0f;
	}
}
