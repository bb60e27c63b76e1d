/*
 * Plays the end-screen clip once unless music is muted, and fades it out when TheEndManager raises
 * OnLoadMainMenu.
 */
using UnityEngine;
using System.Collections;

public class TheEndAudioManager : MonoBehaviour
{
	//============================
	//======= Local Variables  ============
	private AudioSource	_source;
	private bool		_isPlaying;
	private bool		_enableMusic;
	//


	//============================
	//======= Inspector Variables ======
	public AudioClip	_introClip;
	
	
	
	
	//============================
	//======= Unity Methods ======
	void Awake()
	{
		// Music plays only when MuteMusic is 0, which is also the value used when the key was
		// never saved.
		_enableMusic = PlayerPrefs.GetInt("MuteMusic", 0) == 0;

		_source = gameObject.AddComponent<AudioSource>();
		_source.clip = _introClip;
	}
	
	
	//--------------------
	void OnEnable()
	{
		TheEndManager.OnLoadMainMenu	+= LoadMainMenu;
	}
	
	
	//--------------------
	void OnDisable()
	{
		TheEndManager.OnLoadMainMenu	-= LoadMainMenu;
	}
	
	
	//--------------------
	void Update()
	{
		if(!_isPlaying && _enableMusic)
		{
			_isPlaying = true;
			_source.Play();
		}
	}
	
	
	//===================================
	//======= Custom Methods ============
	void LoadMainMenu() 
	{
		if(_enableMusic)
		{
			StartCoroutine("FadeOutMuisc");
		}
	}
	
	
	//------------------------
	IEnumerator FadeOutMuisc()
	{
		// The fade always starts from full volume 1 and loses one unit per second of frame time,
		// so it takes about one second.
		float _t = 1;
		
		while (_t > 0)
		{
			_t -= Time.deltaTime;
			_source.volume = _t;
			yield return null;
		}
	}
}
