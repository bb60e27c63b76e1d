/*
 * Holds the main menu's current screen and maps the Escape button to a step backwards. Each state
 * moves to its parent screen and raises the matching event that panel code listens for. The back
 * methods also play the button sound. From the default screen, Escape enters QuitGame and raises
 * OnQuitTheGame; from QuitGame or Purchasing it returns to the default screen.
 */
using UnityEngine;

public class MainMenuGuiManager : UnitySingleton<MainMenuGuiManager> {
	
	public enum MenuState { Default, WorldSelection, LevelSelection, 
						    Options, ResetGame, QuitGame,
						    GallerySelection, ImageGallery, AudioGallery, 
						    LevelLoading, Credits, GameIsClosing, 
						    Purchasing                      };
	
	public MenuState menuState;

	public static event System.Action OnBackToDefault = delegate {};
	public static event System.Action OnBackToWorldSelection = delegate {};
	public static event System.Action OnBackToOptions = delegate {};
	public static event System.Action OnBackToGallerySelection = delegate {};
	public static event System.Action OnQuitTheGame = delegate {};

	private void Awake () {
		menuState = MenuState.Default;
	}
	
	private void Update () {
		// The state is set before the event is raised, so handlers see the new screen.
		// LevelLoading and GameIsClosing have no branch, so Escape does nothing in those states.
		if( Input.GetButtonDown( "Escape" ) ) {
			if( MainMenuGuiManager.Instance.menuState == MenuState.Default ) {
				menuState = MenuState.QuitGame;
				QuitGame();
			} else if( MainMenuGuiManager.Instance.menuState == MenuState.QuitGame || 
					   MainMenuGuiManager.Instance.menuState == MenuState.Purchasing ) {
				menuState = MenuState.Default;
				BackToDefault();
			} else if( MainMenuGuiManager.Instance.menuState == MenuState.LevelSelection ) {
				menuState = MenuState.WorldSelection;
				BackToWorldSelection();
			} else if( MainMenuGuiManager.Instance.menuState == MenuState.ResetGame ||
					   MainMenuGuiManager.Instance.menuState == MenuState.Credits ) {
				menuState = MenuState.Options;
				BackToOptions();
			} else if( MainMenuGuiManager.Instance.menuState == MenuState.WorldSelection ||
					   MainMenuGuiManager.Instance.menuState == MenuState.Options ||
					   MainMenuGuiManager.Instance.menuState == MenuState.GallerySelection ) {
				menuState = MenuState.Default;
				BackToDefault();
			} else if( MainMenuGuiManager.Instance.menuState == MenuState.ImageGallery ||
					   MainMenuGuiManager.Instance.menuState == MenuState.AudioGallery ) {
				menuState = MenuState.GallerySelection;
				BackToGallerySelection();
			}
		}
	}
	
	private void QuitGame() {
		OnQuitTheGame();
	}
	
	/// <summary>
	/// These methods are public so buttons can call them too. They raise the event and play the
	/// sound but leave menuState unchanged, so a caller must set it.
	/// </summary>
	public void BackToWorldSelection() {
		OnBackToWorldSelection();

		MainMenuSFX.Instance.PlaySFX();
	}
	
	public void BackToDefault() {
		OnBackToDefault();

		MainMenuSFX.Instance.PlaySFX();
	}
	
	public void BackToOptions() { 
		OnBackToOptions();

		MainMenuSFX.Instance.PlaySFX();
	}

	public void BackToGallerySelection() {
		OnBackToGallerySelection();

		MainMenuSFX.Instance.PlaySFX();
	}
	
}
