/*
 * Plays this object's particle system each time MedallionCollect raises OnCollectedMedallion,
 * listening only while enabled.
 */
using UnityEngine;

public class MedallionCollectGuiFX : MonoBehaviour 
{
	private ParticleSystem _particle;

	void Awake ()
	{
		_particle 					= GetComponent<ParticleSystem>();
	}
	
	void OnEnable()
	{
		MedallionCollect.OnCollectedMedallion	+= PlayFX;
	}
	
	void OnDisable()
	{
		MedallionCollect.OnCollectedMedallion	-= PlayFX;
	}

	void PlayFX ()
	{
		_particle.Play();
	}
}
