/*
 * Unless the ad-free mode is unlocked, keeps itself alive across scene loads, records whether the
 * game has been run before, and sets that flag for later runs. On each level load it starts a
 * coroutine that waits 1.5 s. It destroys itself two seconds after the MainMenu scene loads.
 */
using UnityEngine;
using System.Collections;

public class LoadingShowAdManager : MonoBehaviour {

	// Locals.
	private bool _hasBeenPlayedBefore;

	// Chartboost.
	private string _cacheLocation = "StartUp";
	private int _forceToCacheCBCount = 3;
	private int _forceToCacheAdMobCount = 3;
	
	private void Awake() {
		if( GetSaveData.adFreeModeUnlocked ) {
			Destroy( gameObject );
		} else {
			// Awake reads the key before Start writes it, so the value reflects earlier sessions
			// only.
			_hasBeenPlayedBefore = PlayerPrefs.HasKey( "HasBeenPlayedBefore" ) ? true : false;

			DontDestroyOnLoad( gameObject );
		}
	}

	private void OnEnable() {
	}
	
	private void OnDisable() {
	}
	
	private void Start () {
		PlayerPrefs.SetInt( "HasBeenPlayedBefore", 1 );
	}
	
	private void OnLevelWasLoaded() {
		StartCoroutine( "ShowVideoAD" );
		if( Application.loadedLevelName == "MainMenu" ) {
			Destroy( gameObject, 2.0f );
		}
	}
	
	// AdMob Events
	private void ADMOB_InterstitialFailedToReceiveAdEvent( string error ) {
		if( _forceToCacheCBCount <= 0 && _forceToCacheAdMobCount > 0 ) {
			_forceToCacheAdMobCount --;
			StartCoroutine( "WaitAndCacheAdMobAd" );
		}
	}
	
	private IEnumerator ShowVideoAD() {
		yield return new WaitForSeconds( 1.5f );
	}

	private IEnumerator WaitAndCacheChartboostAd() {
		yield return new WaitForSeconds( 0.5f );
	}

	private IEnumerator WaitAndCacheAdMobAd() {
		yield return new WaitForSeconds(0.5f);
	}

}
