/*
 * Builds part of the scene's runtime hierarchy from prefabs assigned in the Inspector. On Awake it
 * clones the GUI camera prefab under the scene object named CAMERAS and the objective GUI prefab
 * under the object named MANAGERS, so both names must exist in the scene before this runs.
 * InstantiateGuiObjects is a helper that clones a prefab at a world position and places it under
 * the object named GUI or under a transform the caller passes in.
 */
using UnityEngine;
using DG.Tweening;

public class GuiObjectsInstantiater : MonoBehaviour
{
	// ====================================
	// ====== Manager Variizable ==========
	// ====================================
	//
	//
	// In-Inspector variables
	// **Top Level Managers**
	public GameObject objective_GUI_Instantiater;

	// **Cameras**
	public GameObject guiCamera;

	// **Game GUI - Buttons - Fire-production**
	public GameObject jumpButton;
	public GameObject stopButton;
	public GameObject pauseButton;
	public GameObject mainMenuButton;
	public GameObject restartButton;
	public GameObject resumeButton;
	public GameObject nextLevelButton;
	public GameObject levelNameText;
	public GameObject pauseMenuCountdownText;



	// **Game GUI - Meter - Fire-production**
	public GameObject newItemUnlockObject;
	public GameObject tranparentObject;
	
	
	// **Counters**
	public GameObject counter;
	public GameObject blueStoneCounter;
	public GameObject medallionCounter;
	
	
	// **Game GUI - Buttons - Fire-production**
	public GameObject buttonsMainPanel;
	public GameObject guiMainFadeOutPanel;
	public GameObject mainMenuButtonPanel;
	public GameObject restartLevelButtonPanel;
	public GameObject resumeButtonPanel;
	public GameObject nextLevelButtonPanel;
	public GameObject levelNamePanel;
	public GameObject pauseMenuCountdownPanel;

	
	// **Game GUI - Meter - Fire-production**
	public GameObject newItemUnlockPanel;
	public GameObject transparentPanel;
	
	
	// **Counters**
	public GameObject counterPanel;
	public GameObject blueStoneCounterPanel;
	public GameObject medallionCounterPanel;
	

	// Cache components variables
	private Camera		_guiCamera;

	
	// Unity Methods
	private void Awake()
	{
		// Instantiate the GUI cameras
		GameObject guiCameraObject = (GameObject)Instantiate(guiCamera);
		// GameObject.Find returns null when no active object has that name, so the scene must
		// contain an active CAMERAS object or this line throws a NullReferenceException.
		guiCameraObject.transform.parent = GameObject.Find("CAMERAS").transform;


		// Instantiate the managers
		GameObject objectiveGUI_ManagerObject = (GameObject)Instantiate(objective_GUI_Instantiater);
		objectiveGUI_ManagerObject.transform.parent = GameObject.Find("MANAGERS").transform;
	}
	
	// Custom Methods
	private GameObject InstantiateGuiObjects(GameObject guiObject, Vector3 pos, bool parent = false, Transform parentTransform = null)
	{
		Transform guiTransform = GameObject.Find("GUI").transform;
		GameObject obj = (GameObject)Instantiate(guiObject);
		obj.transform.position		= pos;
		// Assigning transform.parent keeps the world position, so pos stays as set. The GUI parent
		// is applied first and replaced only when parent is true; in that case a null
		// parentTransform leaves the object at the scene root.
		obj.transform.parent 		= guiTransform;
		if (parent)
		{
			obj.transform.parent	= parentTransform;
		}
		return obj;
	}
}
