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
		if( Input.GetButtonDown( "Escape" ) ) {
			if( UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.Default ) {
				menuState = MenuState.QuitGame;
				QuitGame();
			} else if( UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.QuitGame || 
					   UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.Purchasing ) {
				menuState = MenuState.Default;
				BackToDefault();
			} else if( UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.LevelSelection ) {
				menuState = MenuState.WorldSelection;
				BackToWorldSelection();
			} else if( UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.ResetGame ||
					   UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.Credits ) {
				menuState = MenuState.Options;
				BackToOptions();
			} else if( UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.WorldSelection ||
					   UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.Options ||
					   UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.GallerySelection ) {
				menuState = MenuState.Default;
				BackToDefault();
			} else if( UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.ImageGallery ||
					   UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.AudioGallery ) {
				menuState = MenuState.GallerySelection;
				BackToGallerySelection();
			}
		}
	}
	
	private void QuitGame() {
		OnQuitTheGame();
	}
	
	public void BackToWorldSelection() {
		OnBackToWorldSelection();

		UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
	}
	
	public void BackToDefault() {
		OnBackToDefault();

		UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
	}
	
	public void BackToOptions() { 
		OnBackToOptions();

		UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
	}

	public void BackToGallerySelection() {
		OnBackToGallerySelection();

		UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
	}
	
}
