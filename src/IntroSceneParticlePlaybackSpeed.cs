/*
 * Sets this object's particle playback speed to the inspector value once, at Start.
 */
using UnityEngine;

public class IntroSceneParticlePlaybackSpeed : MonoBehaviour {
	public float speed;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<ParticleSystem>().playbackSpeed = speed;
	}
}
