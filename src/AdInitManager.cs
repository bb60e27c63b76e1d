/*
 * A component whose Awake runs no code and which keeps no state.
 */
using UnityEngine;

public class AdInitManager : MonoBehaviour {

	void Awake() {
	}

}
