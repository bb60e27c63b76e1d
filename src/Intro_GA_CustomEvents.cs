/*
 * Tracks whether the player has seen the intro, stored as HasSeenIntro in PlayerPrefs, and whether
 * they skipped it on the first viewing.
 */
using UnityEngine;

public class Intro_GA_CustomEvents : MonoBehaviour
{
	
	
	//============================
	//======= Local Variables =====
	private bool _hasSkipped;
	private bool _hasSeenIntro;
	//


	//============================
	//======= Unity Methods ======
	void Awake()
	{
		_hasSeenIntro = PlayerPrefs.GetInt("HasSeenIntro", 0) == 0 ? false : true;
	}



	//-----------------------
	void OnEnable()
	{
	}
	
	
	
	//-----------------------
	void OnDisable()
	{
	}
	
	
	//---------------------
	void SkipButtonPressed()
	{
		if(!_hasSeenIntro)
		{
			_hasSkipped = true;
		}
	}
	
	
	//--------------------
	void LoadFirstLevel()
	{
		// On a first viewing the preference is written as seen even after a skip; only the
		// in-memory flag stays false when the intro was skipped.
		if(!_hasSeenIntro)
		{
			if (!_hasSkipped)
			{
				_hasSeenIntro = true;
			}

			PlayerPrefs.SetInt("HasSeenIntro", 1);
		}
	}
}
