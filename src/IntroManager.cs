/*
 * Drives the intro screen. It polls for joysticks once per second and broadcasts the connection
 * state. It starts the move to Level_1 when the joystick Y button, Escape or a direct
 * LoadFirstLevel call asks for it. LoadFirstLevel raises OnLoadFirstLevel so listeners can react,
 * then a coroutine makes the UGUIManager mask call and loads the scene.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IntroManager : MonoBehaviour
{
	//============================
	//======= Local Variables ======
	private bool _joystickConnected;
	private bool _yButtonPressed;
	private bool _backButtonPressed;
	private bool _levelLoading;
	//
	public static IntroManager instances;
	private float _searchPeriod			= 1f;

	//============================
	//======= Events ======
	public static event System.Action<bool> OnConnectedJoystick;
	public static event System.Action		OnLoadFirstLevel;
	
	
	//============================
	//======= Unity Methods ======
	void Awake()
	{
		// Disbale Play GameButton
		UGUIManager.Instance.OpenMask(UGUIManager.DialogType.MaskCanvas, true);

	}



	void Start()
	{
		// Find Joystick
		instances = this;
		StartCoroutine(CheckForControllers());
	}


	
	//---------------------
	void OnEnable()
	{
	}
	
	
	//-----------------------
	void OnDisable()
	{
	}
	
	
	//---------------------
	void Update()
	{
		//# check if Joystick button attached
		if(JoyButtonDown("Y") && !_yButtonPressed)
		{
			_yButtonPressed = true;
			LoadFirstLevel();
		}
		
		if(Input.GetKeyDown(KeyCode.Escape) && !_backButtonPressed)
		{
			_backButtonPressed = true;
			LoadFirstLevel();
		}
	}
	
	
	//===================================
	//======= Custom Methods ============
	public void LoadFirstLevel()
	{	
		// Repeated requests from Y, Escape or other callers start the load only once.
		if (_levelLoading)
		{
			return;
		}
		_levelLoading = true;

		if (OnLoadFirstLevel != null)
		{
			OnLoadFirstLevel();
		}

		StartCoroutine("LoadLevel");
	}
	
	//-----------------------
	IEnumerator LoadLevel()
	{
		// The total delay before the scene loads is 1.3 seconds: 0.3 seconds before the mask call
		// with false, and 1 second after it.
		yield return new WaitForSeconds(0.3f);
		UGUIManager.Instance.OpenMask(UGUIManager.DialogType.MaskCanvas, false);
		yield return new WaitForSeconds(1f);

		Application.LoadLevel("Level_1");

		
	}



	//-----------------------
	IEnumerator CheckForControllers()
	{
		while(true)
		{
			string[] controllers = Input.GetJoystickNames();
			
	     	if(!_joystickConnected && controllers.Length > 0)
			{
				_joystickConnected = true;
				if (OnConnectedJoystick != null)
				{
					OnConnectedJoystick(true);
				} 
			}
			else if(_joystickConnected && controllers.Length == 0 || !_joystickConnected && controllers.Length == 0)
			{
				_joystickConnected = false;
				if (OnConnectedJoystick != null)
				{
					OnConnectedJoystick(false);
				} 
			}
			
		    yield return new WaitForSeconds(_searchPeriod);
		}
	}
	
	
	
	//-------------------------
	bool JoyButtonDown(string buttonName)
	{
		bool buttonPressed = false;
		string button = "Joy " + buttonName;
		if (Input.GetButtonDown(button))
		{
			buttonPressed = true;
		}
		return buttonPressed;
	}
}
