/*
 * Shows the projectile mesh and its particle emission only while the CheckDistance on the
 * _CheckDistance child reports true. Both are hidden at Start and on GameManager.OnResetCharacter.
 * If that child is a Boss_4_Projectile_CheckDistance, the window opens when the boss enters and
 * closes three seconds later.
 */
using UnityEngine;

public class Boss_4_ProjectileEnabler : MonoBehaviour {

	private GameObject _mesh;
	private ParticleSystem _fx;
	private CheckDistance _checkDistance;

	private void Awake () {
		_mesh = transform.FindChild ("_Transform").FindChild ("Mesh").gameObject;
		_fx = gameObject.GetComponentInChildren<ParticleSystem> ();
		_checkDistance = transform.FindChild ("_CheckDistance").gameObject.GetComponent<CheckDistance> ();
	}

	private void Start ()
	{
		Reset ();
	}
	
	private void OnEnable ()
	{
		_checkDistance.OnPlayerTrigger += PlayerTrigger;
		GameManager.OnResetCharacter += Reset;
	}
	
	private void OnDisable ()
	{
		_checkDistance.OnPlayerTrigger -= PlayerTrigger;
		GameManager.OnResetCharacter -= Reset;
	}

	private void PlayerTrigger(bool isPlayerNear)
	{
		_mesh.renderer.enabled = isPlayerNear;
		_fx.enableEmission = isPlayerNear;
		// Play is called for both true and false; with emission off, no new particles are emitted.
		_fx.Play ();
	}
	
	private void Reset ()
	{
		_mesh.renderer.enabled = false;
		_fx.enableEmission = false;
		_fx.Stop ();
	}
}
