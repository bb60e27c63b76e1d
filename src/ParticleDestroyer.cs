/*
 * Destroys its GameObject once the ParticleSystem on it has stopped playing.
 */
using UnityEngine;

public class ParticleDestroyer : MonoBehaviour
{
	private ParticleSystem _particle;

	void Awake()
	{
		_particle = GetComponent<ParticleSystem>();
	}

	void Update()
	{
		if (!_particle.isPlaying)
			Destroy(gameObject);
	}
}
