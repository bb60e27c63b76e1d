/*
 * Runs main-menu loading and quitting. Awake sums the blue stones of levels 1 to 40 from XML and
 * saves the total in PlayerPrefs. Level loads and restarts raise OnLoadLevel and switch scenes
 * after a one-second wait. Quitting waits three frames and exits unless a quit-time ad has been
 * flagged.
 */
using UnityEngine;
using System.Collections;

public class MainMenuManager : UnitySingleton<MainMenuManager> {
	
	public int maxBlueStoneCount;
	public GameObject MainMenuCamer;
	public int maxMedallionCount = 120;

	private bool showingAdWhileQuit;
	private bool _forceToAuthenticate;

	public static event System.Action OnLoadLevel = delegate {};

	private void Awake() {

		int maxBlueStone = 0;
		string levelName = "Level_";
		
		for( int i = 1; i < 41; i ++ ) {
			maxBlueStone += LoadObjectiveXMLData.LoadFromXml( levelName + i.ToString(), "blueStone" );
		}

		maxBlueStoneCount = maxBlueStone;
		PlayerPrefs.SetInt("MaxBlueStoneCount", maxBlueStoneCount);
	}
	
	private void OnEnable() {
		
	}
	
	private void OnDisable() {
		
	}
	
	private void LoadSelectedLevel( int levelId ) {

		OnLoadLevel();

		// Level 1 loads the Intro scene, while id 7, for example, loads Level_7.
		string levelName = ( levelId > 1 ) ? "Level_" + levelId.ToString() : "Intro";

		StartCoroutine( LoadLevelCoroutine( levelName ) );

		const string TutorialViewCount = "TutorialViewCount";
		
		PlayerPrefs.SetInt( TutorialViewCount, 2 );
	}

	private IEnumerator LoadLevelCoroutine( string levelName ) {
		yield return new WaitForSeconds( 1f );

		Application.LoadLevel( levelName );
	}
	
	private void RestartLevel() {
		int _unlockMode = PlayerPrefs.GetInt( "HasUnlockedAdFreeMode" , 0 );

		// This clears all saved progress but keeps the ad-free unlock by reading it first and
		// writing it back.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt( "HasUnlockedAdFreeMode", _unlockMode );


		OnLoadLevel();

		StartCoroutine( LoadLevelCoroutine("MainMenu") );
	
	}

	private void Quit() {
		Application.Quit();
	}

	private void QuitGame() {
		
		StartCoroutine( "QuitGameCoroutine" );
	}
	
	private void QuittingTheGame() {
		showingAdWhileQuit = true;
	}

	public void OpenUrl( string url ) {
		Application.OpenURL(url);
	}

	private void CallGameCenterPanel() {
	}
	

	private IEnumerator QuitGameCoroutine() {
		for( int i = 0; i < 3; i ++ ) {
			yield return null;
		}
		
		// QuittingTheGame sets showingAdWhileQuit, and while it is set the app keeps running.
		if( !showingAdWhileQuit )
			Quit();
	}

	private void Authenticated( string id ) {
	} 
}
