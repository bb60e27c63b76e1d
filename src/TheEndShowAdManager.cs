/*
 * Destroys itself at once when the ad-free mode is unlocked. Otherwise it listens for
 * TheEndManager's OnLoadMainMenu and then stops any running WaitAndCacheInterstitial coroutine,
 * which only waits one second.
 */
using UnityEngine;
using System.Collections;

public class TheEndShowAdManager : MonoBehaviour {

	// Chartboost
	private string _cacheLocation = "TheEnd";
	private int _forceToCacheCount = 3;

	private void Awake() {
		if( GetSaveData.adFreeModeUnlocked ) {
			Destroy( gameObject );
		}
	}

	private void OnEnable() {
		TheEndManager.OnLoadMainMenu += LoadSelectedLevel;
	}

	private void OnDisable() {
		TheEndManager.OnLoadMainMenu -= LoadSelectedLevel;
	}

	private void Start() {}
	
	private void LoadSelectedLevel() {
		StopCoroutine( "WaitAndCacheInterstitial" );
	}
	
	private IEnumerator WaitAndCacheInterstitial() {
		yield return new WaitForSeconds(1.0f);
	}

}
