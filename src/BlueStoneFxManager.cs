using UnityEngine;

/*
 * Twin of MedallionFxManager for blue stones: one trail and one burst, parked out of sight, moved to
 * a collected stone; the trail flies to MedallionFxManager's fixed screen point, the left edge at
 * four fifths of the height (trailTarget).
 */
public class BlueStoneFxManager : UnitySingleton<BlueStoneFxManager>
{
	//====== Managers References ======
	public GameObject trailFXSource;
	public GameObject collectFXSource;

	//====== Local Variables ======
	private GameObject	_trailFX;
	private GameObject	_collectFX;
	private CameraFollow		_cameraFollow;
	private Camera				_mainCam;
	private Vector3 	_safePoint			= new Vector3(-100f, -100f, 0f);

	//======== Properties =========
	public Vector3 trailTarget
	{
		get{ return _mainCam.ScreenToWorldPoint(new Vector3(0, Screen.height * 0.8f, _cameraFollow.zDistance)); }
	}

	//======= Unity Methods =======
	void Awake()
	{
		_trailFX					= (GameObject)Instantiate(trailFXSource);
		_trailFX.transform.position	= _safePoint;
		_trailFX.transform.parent	= transform;

		_collectFX					= (GameObject)Instantiate(collectFXSource);
		_collectFX.transform.position	= _safePoint;
		_collectFX.transform.parent	= transform;

		_cameraFollow	= GameObject.FindGameObjectWithTag("MainCamera").transform.parent.GetComponent<CameraFollow>();
		_mainCam		= GameObject.FindGameObjectWithTag("MainCamera").camera;
	}

	void OnEnable()
	{
		GameManager.OnResetCharacter		+= Reset;
	}

	void OnDisable()
	{
		GameManager.OnResetCharacter		-= Reset;
	}

	// Custom Methods
	public void GetBluestoneFX(Vector3 spawnPosition)
	{
		_trailFX.transform.position	= spawnPosition;
		_trailFX.GetComponent<BlueStoneTrailFX>().MoveTrail();

		_collectFX.transform.position = spawnPosition;
		_collectFX.GetComponent<BlueStoneCollectFX>().PlayCollectFX();
	}

	void Reset()
	{
		_trailFX.transform.position = _safePoint;
		_collectFX.transform.position = _safePoint;
	}
}
