/*
 * Keeps a round-robin pool of totalParticleCount copies of fxSource, parked at a far-off safe
 * point under this object's parent. PlayVFX moves the next copy to the requested position, plays
 * it and advances the counter. The getter wraps that counter, so with 5 copies successive calls
 * use indices 0, 1, 2, 3, 4 and then 0 again. A GameManager reset parks every copy again.
 */
using UnityEngine;

public class FXPool : MonoBehaviour 
{
	public GameObject fxSource;
	private int _fxId;
	public int fxId
	{
		// The wrap happens on read, while the stored counter keeps growing.
		get { return _fxId % totalParticleCount; }
		set { _fxId	= value; }
	}
	private GameObject[] _fxObject;
	private ParticleSystem[] _particle;
	public int totalParticleCount	= 5;
	private	Vector3 _safePoint		= new Vector3(-100f, -100f, 0f);

	void Awake ()
	{
		_fxObject						= new GameObject[totalParticleCount];
		_particle						= new ParticleSystem[totalParticleCount];
		for(int i = 0; i < totalParticleCount ; i++)
		{
			_fxObject[i]				= Instantiate(fxSource) as GameObject;
			_fxObject[i].transform.position = _safePoint;
			_fxObject[i].transform.parent = transform.parent;
			// Searches the copy's children as well, so the particle system may sit below the root
			// of fxSource.
			_particle[i]				= _fxObject[i].GetComponentInChildren<ParticleSystem>();
		}
	}

	void OnEnable()
	{
		GameManager.OnResetCharacter 	+= Reset;
	}

	void OnDisable()
	{
		GameManager.OnResetCharacter	-= Reset;
	}

	void Reset ()
	{
		for(int i = 0; i < totalParticleCount ; i++)
		{
			_fxObject[i].transform.position = _safePoint;
		}
	}
	
	public void PlayVFX(Vector3 spawnPosition) 
	{
		_fxObject[fxId].transform.position = spawnPosition;
		_particle[fxId].Play();
		fxId++;
	}
}
