/*
 * A component whose Start runs no code and which keeps no state.
 */
using UnityEngine;

public class LoadingGameCenterManager : MonoBehaviour {

	void Start () {
	}

}
