/*
 * A component whose Awake runs no code and which keeps no state.
 */
using UnityEngine;

public class PlayGameServicesManager : MonoBehaviour {
	
	private void Awake() {
	}

}
