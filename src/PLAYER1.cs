/*
 * Holds a GameObject reference Charar; Start and Update do nothing.
 */
using UnityEngine;

public class PLAYER1 : MonoBehaviour {

    public GameObject Charar;

	void Start () {
	
	}
	
	void Update () {

	}
}
