/*
 * Broadcasts through a static event when this renderer becomes visible or invisible to any camera.
 * Boss_2_Eyes and Boss_2_Wings start and stop their loops from it.
 */
using UnityEngine;

public class Boss_2_BodyVisible : MonoBehaviour {

	public static event System.Action<bool> OnBossBodyIsVisible;

	private void OnBecameVisible() {

		if(OnBossBodyIsVisible != null)
		{
			OnBossBodyIsVisible(true);
		}
	}
	
	private void OnBecameInvisible() {

		if(OnBossBodyIsVisible != null)
		{
			OnBossBodyIsVisible(false);
		}
	}
}
