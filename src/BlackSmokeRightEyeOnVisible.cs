/*
 * Turns Unity's renderer visibility callbacks into EyeIsVisible(true) or EyeIsVisible(false), and
 * skips the call when nothing is subscribed.
 */
using UnityEngine;

public class BlackSmokeRightEyeOnVisible : MonoBehaviour {

	public event System.Action<bool> EyeIsVisible;

	private void OnBecameVisible() {
		if(EyeIsVisible != null)
		{
			EyeIsVisible(true);
		}
	}
	
	private void OnBecameInvisible() {
		if(EyeIsVisible != null)
		{
			EyeIsVisible(false);
		}
	}
}
