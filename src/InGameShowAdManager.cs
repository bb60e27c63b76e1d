/*
 * Decides when in-game ads are shown, driven by GameManager level-load events and player deaths.
 * Deaths count down _showAdThreshold, and once it reaches zero each death triggers ShowAd until an
 * ad-dismiss callback calls RestartAdCaching, which restores the counters to the values Awake
 * captured. Levels 10, 20 and 30 get a video ad on the next-level event instead of the regular ad
 * on load. _isLoadingLevel, set on any level load, blocks both death ads and cache restarts.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InGameShowAdManager : MonoBehaviour
{
	// Local Variables
	private bool 	_isLoadingLevel;
	private bool	_canShowAd;
	private int		_defaultForceToCacheCBCount;
	private int		_defaultForceToCacheAdMobCount;
	private int		_defaultShowAdThreshold;
	private string	_cacheLocation 				= "InGame";

	//----------------
	// Counters
	private int		_showAdThreshold 			= 7;
	private int		_forceToCacheCBCount 		= 3;
	private int		_forceToCacheAdMobCount 	= 3;
	
	//----------------
	// Events
	public static event System.Action OnShowAdMobIntertitial;
	

	//=========================
	// MonoBehaviour Functions
	void Awake()
	{
		_defaultForceToCacheCBCount 	= _forceToCacheCBCount;
		_defaultForceToCacheAdMobCount 	= _forceToCacheAdMobCount;
		// The initial values are kept here so RestartAdCaching can put the counters back to them.
		_defaultShowAdThreshold			= _showAdThreshold;
	}
	
	
	//----------------
	void OnEnable()
	{
		GameManager.OnLoadLevel 		+= LoadLevel;
		GameManager.OnLoadNextLevel		+= LoadNextLevel;
		DeathTrigger.OnPlayerIsDead 	+= Dead;
	}
	
	
	//-----------------
	void OnDisable()
	{
		GameManager.OnLoadLevel 		-= LoadLevel;
		GameManager.OnLoadNextLevel		-= LoadNextLevel;
		DeathTrigger.OnPlayerIsDead 	-= Dead;
	}
	
	
	//------------------
	void Start()
	{
	}
	
	
	//=======================
	// Custom Methods
	void LoadLevel()
	{
		_isLoadingLevel = true;
		
		// Stopping by name works because both coroutines are started with the string overload of
		// StartCoroutine.
		StopCoroutine ("WaitAndCacheChartboostAd");
		StopCoroutine ("WaitAndCacheAdMobAd");
		
		if (GameManager.Instance.levelId != 10 &&
		    GameManager.Instance.levelId != 20 &&
			GameManager.Instance.levelId != 30)
		{
			ShowAd();
		}
	}

	void LoadNextLevel()
	{
		if (GameManager.Instance.levelId == 10 ||
		    GameManager.Instance.levelId == 20 ||
			GameManager.Instance.levelId == 30)
		{
			ShowVideoAd();
		}
	}
	
	//-----------------
	void Dead()
	{
		// With the threshold at 7, deaths one to seven only count down to 0. The eighth death and
		// every later one reach ShowAd unless a level is loading.
		if (_showAdThreshold > 0)
		{
			_showAdThreshold --;
		}
		else if (_showAdThreshold <= 0 || _canShowAd)
		{
			if (!_isLoadingLevel)
			{
				_canShowAd = true;
				ShowAd();
			}
		}
	}
	
	
	//-------------------------
	// Admob  - Custom Delegates
	void ADMOB_InterstitialFailedToReceiveAdEvent(string error)
	{
		// AdMob is retried only after the Chartboost retries are used up. Each failure spends one
		// AdMob retry, so with 3 left at most three retries run before a reset.
		if (_forceToCacheCBCount <= 0 && _forceToCacheAdMobCount > 0)
		{
			_forceToCacheAdMobCount --;
			
			StartCoroutine("WaitAndCacheAdMobAd");
		}
	}
	
	
	//-------------------------
	// Chartboost  - Custom Delegates
	void CB_DidDismissInterstitialEvent(string location)
	{
		RestartAdCaching(location);
	}
	
	
	void ADMOB_InterstitialDismissingScreenEvent()
	{
		RestartAdCaching();
	}	
	
	
	//--------------
	// Helper method
	void RestartAdCaching(string location = "NoLoc")
	{
			if (!_isLoadingLevel)
			{
				// Chartboost dismissals pass their location, which must equal InGame. AdMob
				// dismissals use the NoLoc default, which always matches.
				if (location == _cacheLocation || location == "NoLoc")
				{
					if (_forceToCacheCBCount <= 0)
					{
						_forceToCacheCBCount = _defaultForceToCacheCBCount;
					}
					
					_forceToCacheAdMobCount	= _defaultForceToCacheAdMobCount;
					
					_showAdThreshold		= _defaultShowAdThreshold;
					
					_canShowAd				= false;
					
					StartCoroutine("WaitAndCacheChartboostAd");
				}
			}
	}
	
	
	//------------------------------
	// Wait and Cache Chartboost Ad
	IEnumerator WaitAndCacheChartboostAd()
	{
		yield return new WaitForSeconds(1.0f);
	}
	
	
	//------------------------------
	// Wait and Cache AdMob Ad
	IEnumerator WaitAndCacheAdMobAd()
	{
		yield return new WaitForSeconds(1.0f);
	}
	
	
	//------------------------------
	// Show Ad
	void ShowAd()
	{
	}
	
	
	//------------------------------
	// Show Video Ad
	void ShowVideoAd()
	{
	}
}
