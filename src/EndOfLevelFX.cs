/*
 * Spawns one confetti instance under each child of this object and plays them all when
 * EndOfLevelJumpingPad raises OnFinalJump. This object is placed 18 units above the object named
 * _EndOfLevelPlatform. Children are taken in name order, and index i in both arrays refers to the
 * same confetti instance.
 */
using UnityEngine;

public class EndOfLevelFX : MonoBehaviour 
{
	public GameObject _confetti;
	private GameObject[] _particleOBject;
	private ParticleSystem[] _particleFX;
	private float _yOffsetFromPlatform = 18f;

	void Awake ()
	{
		transform.position			= GameObject.Find("_EndOfLevelPlatform").transform.position + new Vector3(0, _yOffsetFromPlatform, 0);

		_particleOBject				= new GameObject[transform.childCount];
		_particleFX					= new ParticleSystem[transform.childCount];
		Transform[] _childTarget	= transform.GetChildsByName();
		for(int i = 0; i < transform.childCount; i++)
		{
			// Each copy is parented to its child and its localPosition is zeroed, which centres it
			// on that child.
			_particleOBject[i]		= Instantiate(_confetti) as GameObject;
			_particleOBject[i].transform.parent = _childTarget[i];
			_particleOBject[i].transform.localPosition = Vector3.zero;
			_particleFX[i]			= _particleOBject[i].GetComponent<ParticleSystem>();
		}
	}

	void OnEnable()
	{
		EndOfLevelJumpingPad.OnFinalJump += PlayFX;
	}

	void OnDisable()
	{
		EndOfLevelJumpingPad.OnFinalJump -= PlayFX;
	}

	void PlayFX ()
	{
		for(int i = 0; i < _particleFX.Length ; i++)
		{
			_particleFX[i].Play();
			// Adds a ParticleDestroyer to each instance right after it starts playing.
			_particleOBject[i].AddComponent<ParticleDestroyer>();
		}
	}
}
