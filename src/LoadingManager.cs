/*
 * On Start, waits one frame in a coroutine and then loads the MainMenu scene.
 */
using UnityEngine;
using System.Collections;

public class LoadingManager : MonoBehaviour {
	
	void Start () {
		StartCoroutine( LoadLevel() );
	}

	private IEnumerator LoadLevel() {
		yield return null;

		Application.LoadLevel( "MainMenu" );
	}


}
