/*
 * Subscribes to the sibling MoveAlongPath's OnEndOfThePath and to GameManager.OnResetCharacter,
 * both with empty handlers. DisableMesh hides the renderers.
 */
using UnityEngine;

public class BossDeath : MonoBehaviour {

	private MoveAlongPath _moveAlongPath;

	private void Awake () {

		_moveAlongPath = GetComponent<MoveAlongPath> ();
	}

	private void OnEnable() {
		_moveAlongPath.OnEndOfThePath += EndOfPath;

		GameManager.OnResetCharacter += Reset;
	}
	
	private void OnDisable() {
		_moveAlongPath.OnEndOfThePath -= EndOfPath;

		GameManager.OnResetCharacter -= Reset;
	}

	private void EndOfPath () {
	}

	private void Reset() {
	}

	private void DisableMesh() {

		// GetComponentsInChildren includes this object's own renderer and, by default, skips
		// inactive children.
		MeshRenderer[] renderers = gameObject.GetComponentsInChildren<MeshRenderer> ();

		foreach (MeshRenderer render in renderers) {
			render.enabled = false;
		}
	}
}
