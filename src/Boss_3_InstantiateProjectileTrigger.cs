/*
 * When an object tagged Boss first enters, raises the static OnInstantiateProjectile event only if
 * riseEnterEvent is set. It then shows the hidden _Mesh child and lifts it with SmoothStep from Y
 * -7.79 to this trigger's own Y. Awake caps the particle count at one or two, and
 * GameManager.OnResetCharacter hides the mesh, clears the particles and re-arms the trigger.
 */
using UnityEngine;
using System.Collections;

public class Boss_3_InstantiateProjectileTrigger : MonoBehaviour {

	public static event System.Action OnInstantiateProjectile;
	public AnimationCurve animationCurve;

	public bool riseEnterEvent = false;

	private bool _hasTouched = false;
	
	private float _startYPosition;
	private float _tempYPos ;

	private float _speed = 1.75f;
	private float _meshStartYPosition = -7.79f;

	private GameObject _mesh;
	private ParticleSystem _particle;


	private void Awake()
	{
		_mesh = transform.FindChild ("_Mesh").gameObject;
		_particle = GetComponentInChildren<ParticleSystem> ();

		_particle.maxParticles = GetParticleCount (_particle);

		// This world Y is captured once in Awake and is the height the mesh rises to, so moving
		// the trigger afterwards does not change the target.
		_startYPosition = transform.position.y;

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

			if(riseEnterEvent)
			{
				if(OnInstantiateProjectile != null)
				{
					OnInstantiateProjectile();
				}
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
		
		float _t = 0;

		while(_t <= 1f)
		{
			// _t grows by 1.75 per second, so the rise takes about 0.57 s, with SmoothStep easing
			// both ends. At _t = 0.5 the mesh sits at (-7.79 + startY) / 2. On the last frame _t
			// can pass 1, and SmoothStep clamps it to the final height.
			_t += Time.deltaTime * _speed;
		
			_tempYPos = Mathf.SmoothStep(_meshStartYPosition, _startYPosition, _t);

			_mesh.transform.position = new Vector3(_mesh.transform.position.x, _tempYPos, _mesh.transform.position.z);

			yield return null;
		}
	}

	private void Reset() {
		
		_mesh.SetActive (false);
		_particle.Stop ();
		_particle.Clear ();
		
		_hasTouched = false;
	}

	private int GetParticleCount (ParticleSystem particle){

		int particleCount = 2;

		// A single-core device whose screen is under 800 pixels wide gets one particle instead of
		// two.
		if(SystemInfo.processorCount == 1 && Screen.width < 800)
		{
			particleCount = 1;
		}

		return particleCount;
	}
}
