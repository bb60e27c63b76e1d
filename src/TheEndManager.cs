/*
 * Calls OpenMask with true when the ending scene starts. When the end animation reports the end of
 * the game, it raises OnLoadMainMenu, calls OpenMask with false, and loads MainMenu one second
 * later.
 */
using UnityEngine;
using System.Collections;

public class TheEndManager : MonoBehaviour {

	public static event System.Action OnLoadMainMenu = delegate {};
	
	private void Start() {
		UGUIManager.Instance.OpenMask( UGUIManager.DialogType.MaskCanvas, true );
	}

	private void OnEnable() {
		TheEndAnimationEvents.OnEndOfGame += LoadMainMenu;
	}
	
	private void OnDisable() {
		TheEndAnimationEvents.OnEndOfGame -= LoadMainMenu;
	}

	private void LoadMainMenu() {
		OnLoadMainMenu();

		StartCoroutine( "LoadMenu" );
	}

	private IEnumerator LoadMenu() {
		UGUIManager.Instance.OpenMask( UGUIManager.DialogType.MaskCanvas, false );

		yield return new WaitForSeconds( 1.0f );

		Application.LoadLevel( "MainMenu" );
	}

}
