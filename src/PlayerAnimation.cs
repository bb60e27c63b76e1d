using UnityEngine;

/// <summary>
/// Plays the player's death animations (legacy Animation on the player or its model) on
/// DeathTrigger's death events, and stops them when the character is reset.
/// </summary>
public class PlayerAnimation : MonoBehaviour
{
	private Animation _animation;
	private float _fadeLength = 0.1f;

	private void Awake()
	{
		_animation = GetComponentInChildren<Animation>();
	}

	private void OnEnable()
	{
		DeathTrigger.OnNormalDeath += NormalDeath;
		DeathTrigger.OnFallDown += FallDown;
		DeathTrigger.OnFallInLava += FallInLava;
		DeathTrigger.OnDieByFire += DieByFire;
		GameManager.OnResetCharacter += Reset;
	}

	private void OnDisable()
	{
		DeathTrigger.OnNormalDeath -= NormalDeath;
		DeathTrigger.OnFallDown -= FallDown;
		DeathTrigger.OnFallInLava -= FallInLava;
		DeathTrigger.OnDieByFire -= DieByFire;
		GameManager.OnResetCharacter -= Reset;
	}

	private void NormalDeath()
	{
		_animation.CrossFade("DeathNormal", _fadeLength);
	}

	private void FallDown()
	{
		_animation.CrossFade("DeathFallDown", _fadeLength);
	}

	private void FallInLava()
	{
		_animation.CrossFade("DeathFallInLava", _fadeLength);
	}

	private void DieByFire()
	{
		_animation.CrossFade("DeathByFire", _fadeLength);
	}

	private void Reset()
	{
		_animation.Stop();
	}
}
