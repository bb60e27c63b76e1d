using UnityEngine;

/// <summary>
/// Plays the player's death animations (legacy Animation on the player or its model) on
/// DeathTrigger's death events, and stops them when the character is reset.
/// </summary>
public class PlayerAnimation : MonoBehaviour
{
	public string normalDeathClip = "DeathNormal";
	public string fallDownClip = "DeathFallDown";
	public string fallInLavaClip = "DeathFallInLava";
	public string dieByFireClip = "DeathByFire";
	public float fadeLength = 0.1f;

	private Animation _animation;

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
		_animation.CrossFade(normalDeathClip, fadeLength);
	}

	private void FallDown()
	{
		_animation.CrossFade(fallDownClip, fadeLength);
	}

	private void FallInLava()
	{
		_animation.CrossFade(fallInLavaClip, fadeLength);
	}

	private void DieByFire()
	{
		_animation.CrossFade(dieByFireClip, fadeLength);
	}

	private void Reset()
	{
		_animation.Stop();
	}
}
