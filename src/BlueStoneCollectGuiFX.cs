/*
 * Plays this object's particle system each time BlueStoneCollect raises OnCollectedBlueStone,
 * listening only while enabled; the tripleCollect flag has no effect on playback.
 */
using UnityEngine;

public class BlueStoneCollectGuiFX : MonoBehaviour 
{
	private ParticleSystem _particle;

	void Awake ()
	{
		_particle 					= GetComponent<ParticleSystem>();
	}
	
	void OnEnable()
	{
		BlueStoneCollect.OnCollectedBlueStone	+= PlayFX;
	}
	
	void OnDisable()
	{
		BlueStoneCollect.OnCollectedBlueStone	-= PlayFX;
	}

	void PlayFX (bool tripleCollect)
	{
		_particle.Play();
	}
}
