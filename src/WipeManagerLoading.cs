/*
 * Start-up loading scene: it finds the wipe and main cameras, hides the wipe camera, and loads the
 * MainMenu scene straight away. It keeps the same alternating ShapeWipe helper as WipeManager.
 */
using UnityEngine;

public class WipeManagerLoading : MonoBehaviour 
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
		_camera1 = GameObject.FindGameObjectWithTag("WipeCamera").camera;
		_camera2 = GameObject.FindGameObjectWithTag("MainCamera").camera;


		// Deactivating the wipe camera's object stops it rendering while MainMenu loads.
		_camera1.gameObject.SetActive(false);
	}
	
	
	//---------------------
	void Start()
	{
		Application.LoadLevel("MainMenu");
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
		// _swap alternates which camera is passed first on each accepted wipe, starting with the
		// wipe camera.
		_swap		= !_swap;
		StartCoroutine(ScreenWipe.use.ShapeWipe(_swap ? _camera1 : _camera2 ,_swap ? _camera2 : _camera1, _wipeTime, zoom, shapeMesh, _rotateAmount, curve));
		_inProgress	= false;
	}
	
	
	
	//------------------------------
	void LoadLevel()
	{
		DoWipe(ScreenWipe.ZoomType.Shrink);
	}
}
