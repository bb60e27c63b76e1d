/*
 * Plays Boss_3_Tail_Wing on the legacy Animation component and crossfades to Boss_3_Fail over 0.2
 * s when BossActionTrigger raises OnChangeAnimation. GameManager.OnResetCharacter stops the
 * animation, restores the rotation saved in Awake and plays the first clip again.
 */
using UnityEngine;

public class Boss_3_PlayAnimations : MonoBehaviour {

	private Animation _boss3Animation;
	
	private Vector3 _startRotation;

	private void Awake () {
	
		_boss3Animation = animation;
		_startRotation = transform.localEulerAngles;

	}

	private void OnEnable() {
		
		BossActionTrigger.OnChangeAnimation += AnimationChange;
		GameManager.OnResetCharacter += Reset;
	}

	private void OnDisable() {
	
		BossActionTrigger.OnChangeAnimation -= AnimationChange;
		GameManager.OnResetCharacter -= Reset;
	}

	private void Start() {
		_boss3Animation.Play ("Boss_3_Tail_Wing");
	}

	private void AnimationChange () {
		_boss3Animation.CrossFade ("Boss_3_Fail", 0.2f);
	}

	private void Reset() {
	
		_boss3Animation.Stop ();
		transform.localEulerAngles = _startRotation;
		
		_boss3Animation.Play ("Boss_3_Tail_Wing");
	}
}
