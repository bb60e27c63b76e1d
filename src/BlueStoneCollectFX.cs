/*
 * Plays this object's particle system whenever PlayCollectFX is called from other code.
 */
using UnityEngine;

public class BlueStoneCollectFX : MonoBehaviour 
{
	private ParticleSystem _particle;
	
	void Awake ()
	{
		_particle 						= GetComponent<ParticleSystem>();
	}

	public void PlayCollectFX ()
	{
		_particle.Play();
	}
}
