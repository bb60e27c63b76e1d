/*
 * Reads in Awake whether the game was finished before, then saves HasFinishBefore as 1 on the
 * first finish.
 */
using UnityEngine;

public class TheEnd_GA_CustomEvents : MonoBehaviour {

	private bool _hasFinishBefore;

	void Awake() {
		_hasFinishBefore = PlayerPrefs.GetInt( "HasFinishBefore", 0 ) == 0 ? false : true;
	}

	private void Start() {
		if( !_hasFinishBefore ) {
			PlayerPrefs.SetInt( "HasFinishBefore", 1 );
		}
	}
	

}
