/*
 * Subscribes to the sibling MoveAlongPath's OnEndOfThePath and to GameManager.OnResetCharacter,
 * and hides its renderers at the end of the path and shows them again on reset.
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
		DisableMesh ();
	}

	private void Reset() {
		DisableMesh (true);
	}

	private void DisableMesh(bool show = false) {

		// GetComponentsInChildren includes this object's own renderer and, by default, skips
		// inactive children.
		MeshRenderer[] renderers = gameObject.GetComponentsInChildren<MeshRenderer> ();

		foreach (MeshRenderer render in renderers) {
			render.enabled = show;
		}
	}
}
