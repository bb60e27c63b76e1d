/*
 * Lays out the end-of-level objective panel. Each objective has a root object, and solid star
 * prefabs are placed under the roots of met objectives. Start adds stars at once for objectives
 * ObjectiveManager already reports as met. When GameManager raises OnCallStarPanel, CallPanel
 * schedules delayed stars for newly met objectives and raises OnAnimateStartPanel for each so a
 * listener can animate it. After each pass the roots are reordered by weight, so objectives with
 * stars move toward the left slot.
 */
using System;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class Objectives_GUI_Instantiate : MonoBehaviour
{
	//================================
	//======= Manager Variizable =====
	public GameObject	objective_1_TextObj;
	public GameObject	objective_2_TextObj;
	public GameObject	objective_3_TextObj;

	public GameObject	timeSphere;
	public GameObject	blueStoneSphere;
	public GameObject	medallionSphere;

	public GameObject	starEmpty;
	public GameObject	starSolid;
	public GameObject	starBackground;
	 

	public	GameObject	objectiveMainPanel;

	/// <summary>
	/// These are the three slot positions, left to right by x. The highest-weighted root takes the
	/// left slot and the lowest takes the right.
	/// </summary>
	private Vector3 	_objective_1_Point	= new Vector3(-5.3f, -1.88f, 0);
	private Vector3 	_objective_2_Point	= new Vector3(0, -0.95f, 0f);
	private Vector3 	_objective_3_Point	= new Vector3(5.3f, -1.88f, 0);

	private GameObject 	_objective_1_Root;
	private GameObject 	_objective_2_Root;
	private GameObject 	_objective_3_Root;

	/// <summary>
	/// The base weights 3, 2 and 1 give a fixed order when no star is earned. Stars add 6 or 3,
	/// both multiples of 3, so the weights always keep remainders 0, 2 and 1 modulo 3 and can never
	/// tie.
	/// </summary>
	private int			_objective_1_Weight	= 3;
	private int			_objective_2_Weight	= 2;
	private int			_objective_3_Weight	= 1;

	//====== Events ========
	public static event System.Action<GameObject, float> OnAnimateStartPanel;
	

	//local variables
	private bool 		_objective_1_starHasInstantiated;
	private bool 		_objective_2_starHasInstantiated;
	private bool 		_objective_3_starHasInstantiated;




	//===============================
	//======= Unity Methods =========
	void Awake()
	{
		Transform guiTransform = GameObject.Find("GUI").transform;
	}



	void OnEnable()
	{
		GameManager.OnCallStarPanel += CallPanel;
	}
	
	
	
	
	void OnDisable()
	{
		GameManager.OnCallStarPanel -= CallPanel;
	}
	
	
	
	//---------------
	void Start()
	{
		if (ObjectiveManager.Instance.objective_1_Success)
		{
			// Marking the star as placed keeps CallPanel from adding a second, animated star for
			// the same objective.
			_objective_1_starHasInstantiated = true;

			// Stars already earned add 6, more than the 3 given to stars earned in this run. Since
			// an old star's weight is at least 7 and a new one's at most 6, earlier stars always
			// sort further left.
			_objective_1_Weight += 6;

			GameObject starObj = (GameObject)Instantiate(starSolid);
			starObj.transform.parent				 = _objective_1_Root.transform;
			starObj.transform.localPosition 		 = Vector3.zero;
		}
		
		if (ObjectiveManager.Instance.objective_2_Success)
		{
			_objective_2_starHasInstantiated = true;

			_objective_2_Weight += 6;

			GameObject starObj = (GameObject)Instantiate(starSolid);
			starObj.transform.parent				 = _objective_2_Root.transform;
			starObj.transform.localPosition 		 = Vector3.zero;
		}
		
		if (ObjectiveManager.Instance.objective_3_Success)
		{
			_objective_3_starHasInstantiated = true;
		
			_objective_3_Weight += 6;

			GameObject starObj = (GameObject)Instantiate(starSolid);
			starObj.transform.parent				 = _objective_3_Root.transform;
			starObj.transform.localPosition 		 = Vector3.zero;
		}

		SortObjectiveGameObjectsRoots ();
	}
	
	

	
	
	//=================================
	//======= Local Methods
	void CallPanel(float waitForPanel, float waitForStar)
	{

		// Each newly met objective delays its star by a further waitForStar. With waitForPanel 1
		// and waitForStar 0.5, two new stars appear at 1.5 and 2.0 seconds; the first plays at
		// pitch 1 and the second at 1.25.
		float tempWaitTime	= waitForPanel;
		float pitch = 1;
		float increasePitch = 0.25f;
		bool isFirstStar = true;
		
		if (ObjectiveManager.Instance.objective_1_Success && !_objective_1_starHasInstantiated)
		{
			tempWaitTime += waitForStar;
			_objective_1_Weight += 3;
			if(isFirstStar == true)
			{
				isFirstStar = false;
				pitch = 1;
			}
			else
			{
				pitch += increasePitch;
			}
			StartCoroutine(GetTheStarObject(tempWaitTime, _objective_1_Root.transform, pitch));
		}
		
		if (ObjectiveManager.Instance.objective_2_Success && !_objective_2_starHasInstantiated)
		{
			tempWaitTime += waitForStar;
			_objective_2_Weight += 3;
			if(isFirstStar == true)
			{
				isFirstStar = false;
				pitch = 1;
			}
			else
			{
				pitch += increasePitch;
			}
			StartCoroutine(GetTheStarObject(tempWaitTime, _objective_2_Root.transform, pitch));
		}
		
		if (ObjectiveManager.Instance.objective_3_Success && !_objective_3_starHasInstantiated)
		{
			tempWaitTime += waitForStar;
			_objective_3_Weight += 3;
			if(isFirstStar == true)
			{
				isFirstStar = false;
				pitch = 1;
			}
			else
			{
				pitch += increasePitch;
			}
			StartCoroutine(GetTheStarObject(tempWaitTime, _objective_3_Root.transform, pitch));
		}

		// Only the star part of the delay is stored. In that example it is 1.0 second, and it is 0
		// when no new star is earned.
		GameManager.Instance.starAnimationsDuration = tempWaitTime - waitForPanel;

		SortObjectiveGameObjectsRoots();
	}




	IEnumerator GetTheStarObject(float waitTime, Transform rootObject, float pitch)
	{
		yield return new WaitForSeconds(waitTime);
		
		
		// The star is parented first and then zeroed locally so it sits exactly on its objective
		// root.
		GameObject _tmpStarObj 				= (GameObject)Instantiate(starSolid);
		_tmpStarObj.transform.parent        = rootObject;
		_tmpStarObj.transform.localPosition = Vector3.zero;
		if (OnAnimateStartPanel != null)
		{
			OnAnimateStartPanel(_tmpStarObj, pitch);
		}
		
	}


	void SortObjectiveGameObjectsRoots()
	{
		// Create New Dictionary from all the gameObjects and corresponding values to be sortted
		Dictionary<GameObject, int> objectiveRootDictionary = new Dictionary<GameObject, int>(3);
		// 3 means, maximum amount known
		
		//Load container with pairs of value
		objectiveRootDictionary.Add(_objective_1_Root, _objective_1_Weight);
		objectiveRootDictionary.Add(_objective_2_Root, _objective_2_Weight);
		objectiveRootDictionary.Add(_objective_3_Root, _objective_3_Weight);
		
		// Create new list that has contain pairs of game objects and integers
		// population are from objectiveRootDictionary
		List<KeyValuePair<GameObject, int>> objectiveRootList  = objectiveRootDictionary.ToList();


		// Sort objective objects. Greater weight will lead game object to appear on left most of screen
		// Sort in Descending order
		objectiveRootList.Sort((firstPair,nextPair) => nextPair.Value.CompareTo(firstPair.Value));


		
		// Accessing the population of the game objects 
		// Also the pairs game objects and integers
		// ElementAt<Int> returns the game object
		objectiveRootList.ElementAt(0).Key.transform.localPosition = _objective_1_Point;
		
		
		objectiveRootList.ElementAt(1).Key.transform.localPosition = _objective_2_Point;
		
		
		objectiveRootList.ElementAt(2).Key.transform.localPosition = _objective_3_Point;
	}
	
}
