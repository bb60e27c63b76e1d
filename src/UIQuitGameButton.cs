/*
 * Logs and quits the application on click; Quit is ignored in the editor.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// 退出游戏
public class UIQuitGameButton : MonoBehaviour , IPointerClickHandler {

	void Start () {
		
	}

	public void OnPointerClick(PointerEventData data) {
		Logger.Log ("Quit The Game");
		Application.Quit ();
	}
}
