/*
 * Runs the shape-wipe transition between a wipe camera and the main camera through ScreenWipe.
 * Awake spawns the wipe camera and its background under a container placed beneath the root of the
 * main camera's hierarchy, then finds both cameras by tag. Start plays a growing wipe, and any of
 * the four scene-change events plays a shrinking one. Only one wipe runs at a time.
 */
using UnityEngine;
using System.Collections;

public class WipeManager : MonoBehaviour 
{
	//============================
	//======= Managers  ============
	//
	[HideInInspector]		public AnimationCurve	curve;
	[HideInInspector]		public Mesh 			shapeMesh;
	[HideInInspector]	 	public Camera 			wipeCamera;
	[HideInInspector]		public GameObject		wipeBackGroundGO;

	
	
	//============================
	//======= Local Variables  ============
	//
	private Camera 		_camera1;
	private Camera 		_camera2;
	private bool		_inProgress;
	private bool 		_swap;
	private float 		_wipeTime 				= 1.0f;
	private float 		_rotateAmount 			= 360.0f;
	//

	
	
	//============================
	//======= Unity Methods ======
	void Awake()
	{

		GameObject wipeCameraParent = new GameObject("WipeCameraObjects");
		wipeCameraParent.transform.parent = GameObject.FindGameObjectWithTag("MainCamera").transform.root;
		//Spawn cameras
		if (!GameObject.Find(wipeCamera.name))
		{
			Camera cameraObj = (Camera)Instantiate(wipeCamera);
			cameraObj.transform.parent = wipeCameraParent.transform;
		}

		// Spawn background GameObjects
		if (!GameObject.Find(wipeBackGroundGO.name))
		{
			GameObject backgroundObj   = (GameObject)Instantiate(wipeBackGroundGO);
			backgroundObj.transform.parent = wipeCameraParent.transform;
		}

		// The wipe camera is looked up by tag, so the spawned prefab must carry the WipeCamera
		// tag.
		_camera1 = GameObject.FindGameObjectWithTag("WipeCamera").camera;
		
		_camera2 = GameObject.FindGameObjectWithTag("MainCamera").camera;
	}
	
	
	//New/Delete/Disable connections
	void OnEnable()
	{
		//Detect any requests to change scene 

		GameManager.OnLoadLevel 		+= LoadLevel;
		MainMenuManager.OnLoadLevel 	+= LoadLevel;
		IntroManager.OnLoadFirstLevel	+= LoadLevel;
		TheEndManager.OnLoadMainMenu	+= LoadLevel;
	}
	
	
	
	
	void OnDisable()
	{
		GameManager.OnLoadLevel			-= LoadLevel;
		MainMenuManager.OnLoadLevel 	-= LoadLevel;
		IntroManager.OnLoadFirstLevel	-= LoadLevel;
		TheEndManager.OnLoadMainMenu	-= LoadLevel;
	}
	
	
	
	//---------------------
	void Start()
	{
		// play the 1st shape wipe upon loading this scene
		DoWipe(ScreenWipe.ZoomType.Grow);
	}

	
	
	//=======================
	// Custom Methods
	void DoWipe(ScreenWipe.ZoomType zoom)
	{
		if ( _inProgress )
		{
			return;
		}
		_inProgress	= true;
		// Flipping _swap on each accepted wipe alternates the camera order. The first wipe passes
		// the wipe camera first; the next passes the main camera first.
		_swap		= !_swap;
		StartCoroutine(Wipe(zoom));
	}

	IEnumerator Wipe(ScreenWipe.ZoomType zoom)
	{
		yield return StartCoroutine(ScreenWipe.use.ShapeWipe(_swap ? _camera1 : _camera2 ,_swap ? _camera2 : _camera1, _wipeTime, zoom, shapeMesh, _rotateAmount, curve));
		// The flag clears only after ShapeWipe finishes, so a load request that arrives during a
		// 1-second wipe is dropped.
		_inProgress	= false;
	}
	
	
	
	//------------------------------
	void LoadLevel()
	{
		DoWipe(ScreenWipe.ZoomType.Shrink);
	}
}
