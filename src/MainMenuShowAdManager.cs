/*
 * Exists only while the ad-free mode is locked, and destroys itself when that mode is purchased.
 * Quitting sets a flag and raises OnQuitTheGame. If, while that flag is set, an interstitial at
 * the QuitGame location or any AdMob interstitial is dismissed, OnCloseTheGame is raised. Level
 * loads and quitting stop the pending re-cache coroutines by name.
 */
using UnityEngine;
using System.Collections;

public class MainMenuShowAdManager : MonoBehaviour {

	// Fields
	private bool _quitGame;
	
	// Chartboost
	private string _cacheLocation = "QuitGame";
	private int _forceToCacheCBCount = 3;
	private int _forceToCacheAdMobCount = 3;
	
	// Events
	public static event System.Action OnQuitTheGame = delegate {};
	public static event System.Action	OnCloseTheGame		= delegate { };

	
	private void Awake() {
		if( GetSaveData.adFreeModeUnlocked ) {
			Destroy( gameObject );
		}
	}

	private void OnEnable() {
	}
	
	private void OnDisable() {
	}
	
	private void Start() {}

	private void LoadLevel( int levelId ) {
		StopCoroutine( "WaitAndCacheChartboostAd" );
		StopCoroutine( "WaitAndCacheAdMobAd" );
	}
	
	private void QuitGame() {
		_quitGame = true;
		OnQuitTheGame();

		StopCoroutine( "WaitAndCacheChartboostAd" );
	}


	
	private void PurchasedAdFreeMode() {
		Destroy( gameObject );
	}
	
	// Chartboost Events
	private void CB_DidDismissInterstitialEvent( string location ) {
		if( _quitGame ) {
			if( location == _cacheLocation ) {
				SendFinalEvent();
			}
		}
	}
	
	// AdMob Events
	private void ADMOB_InterstitialFailedToReceiveAdEvent( string error ) {
		// Starts a delayed AdMob re-cache only when the Chartboost count is at zero, and each
		// start uses up one of three AdMob tries.
		if( _forceToCacheCBCount <= 0 && _forceToCacheAdMobCount > 0 ) {
			_forceToCacheAdMobCount --;
			StartCoroutine( "WaitAndCacheAdMobAd" );
		}
	}
	
	private void ADMOB_InterstitialDismissingScreenEvent() {
		if( _quitGame ) {
			SendFinalEvent();
		}
	}
	
	private IEnumerator WaitAndCacheChartboostAd() {
		yield return new WaitForSeconds( 0.5f );
	}

	private IEnumerator WaitAndCacheAdMobAd() {
		yield return new WaitForSeconds( 0.5f );
	}

	private void SendFinalEvent() {
		OnCloseTheGame();
	}
	
}
