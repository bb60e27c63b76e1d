/*
 * Records when the menu object woke up. On a level load it computes the seconds spent since then
 * and reads the saved language, which defaults to eng. The toggle handlers turn an on/off flag
 * into 1 or 0.
 */
using UnityEngine;

public class MainMenu_GA_CustomEvents : MonoBehaviour {

	private float _startTime;
	private float _elapsedTime;

	private void Awake() {
		_startTime = Time.time;
	}
	
	private void OnEnable() {
	}
	
	private void OnDisable() {
	}

	private void ClickImageContentButton( string buttonType, int id ) {
	}

	private void ActivateAchievementPanel() {
	}

	private void CreditsButtonActivated() {
	}

	private void LoadLevel( int levelId ) {
		_elapsedTime = Time.time - _startTime;

		string _currentLanguage = PlayerPrefs.GetString( "Language", "eng" );
	}

	private void ResetGame() {
	}

	private void SfxState( bool isEnable ) {
		float _value = isEnable == true ? 1f : 0f;
	}

	private void MusicState( bool isEnable ) {
		float _value = isEnable == true ? 1f : 0f;
	}
}
