/*
 * Creates the menu sound-effect and music objects from prefabs and parents both under a scene
 * object named AUDIO, creating that object if none exists.
 */
using UnityEngine;

public class MainMenuAudioCreator : MonoBehaviour {

	public GameObject menuSFX;
	public GameObject menuMusic;

	void Awake () {
		GameObject SFX = Instantiate( menuSFX ) as GameObject;
		GameObject MUSIC = Instantiate( menuMusic ) as GameObject;
		
		GameObject AUDIO = GameObject.Find( "AUDIO" );
		
		if( AUDIO == null ) {
			AUDIO = new GameObject( "AUDIO" );
		}
		
		SFX.transform.parent = AUDIO.transform;
		MUSIC.transform.parent = AUDIO.transform;
	}
	
}
