/*
 * Shows a daisy at the hero's right hand while the player state is Gliding, spins it, and hides
 * its child objects one at a time. In any other state it parks the daisy far off screen and
 * reactivates every object. _order, _startTime and _hasStarted carry the removal progress from
 * frame to frame, and every non-gliding frame clears them. Once MutePlayerControl raises
 * OnDisableControl, _disableControl stays true and the daisy stays parked, because nothing in this
 * class sets it back.
 */
using UnityEngine;

public class DaisyGildeEffect : MonoBehaviour {

	public GameObject[] _objects;

	private Transform _hand;
	private Transform _rotationTransform;
	private Transform _root;

	private PlayerState _playerState;
	
	private float _glideTime;
	private float _startTime;
	private bool _hasStarted;
	private int _order;
	private float _turnSpeed = 1f;
	private bool _disableControl = false;

	private Vector3 _defaultPosition = new Vector3 (-1000f, 1000f, 0f);

	private ParticleSystem _fx;

	private void Awake() {
		_rotationTransform = transform.FindChild ("_Transform");

		_root = transform;
		_root.position = _defaultPosition;

		_fx = GetComponentInChildren<ParticleSystem> ();
	}
	
	private void OnEnable() {
		MutePlayerControl.OnDisableControl += DisableControl;
	}

	private void OnDisable() {
		MutePlayerControl.OnDisableControl -= DisableControl;
	}

	private void Start () {

		_hand = GameObject.Find ("handRight").transform;

		_playerState = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerState> ();

		_glideTime = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerMotor> ().glideTime;
	}

	private void LateUpdate () {

		if(_playerState.state == PlayerState.CharacterState.Gliding && !_disableControl) {
			//Follow player's hand
			_root.position = _hand.position;
			
			RotateDaisy();
			
			//Remove objects from daisy one by one depending on the level and player's gliding time
			RemoveObjects();

		}else {
			//Move daisy out of view
			_root.position = _defaultPosition;
			
			//Reset its state
			ResetObjects();
		}
	}

	private void RotateDaisy()
	{
		// When _turnSpeed is 1 this is one full turn per second, so at 60 fps each frame adds 6
		// degrees.
		_rotationTransform.Rotate (Vector3.up * Time.deltaTime * 360f * _turnSpeed);
	}

	private void RemoveObjects() {
		
		if (!_hasStarted) {
			_hasStarted = true;
			_startTime = Time.time;
		}
		
		// The glide time is split into eight intervals: with glideTime 4, one object is hidden
		// every 0.5 seconds. _startTime restarts on each removal, so each interval is measured
		// from the previous removal.
		if(Time.time - _startTime > _glideTime / 8f) {
			_startTime = Time.time;
			
			_objects[_order].SetActive(false);
			_fx.Play();
			
			_order++;
		}
	}
	
	
	private void ResetObjects() {
		
		//Reactivate objects
		for (int i = 0; i < _objects.Length; i++) {
			_objects[i].SetActive(true);
		}
		
		// Clearing _hasStarted together with _order makes the next glide restart its timer on its
		// first frame and begin again from the first object.
		_order = 0;

		_startTime = 0;
		_hasStarted = false;
	}

	private void DisableControl()
	{
		_disableControl = true;
	}
}
