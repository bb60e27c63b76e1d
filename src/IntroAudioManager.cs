/*
 * Plays the intro music clip once and fades it out when the intro starts loading the first level,
 * unless the MuteMusic preference is set.
 */
using UnityEngine;
using System.Collections;

public class IntroAudioManager : MonoBehaviour
{
	//============================
	//======= Local Variables  ============
	private AudioSource	_source;
	private bool		_isPlaying;
	private bool		_enableMusic;
	private float 		_volume				= 0.4f;
	//


	//============================
	//======= Inspector Variables ======
	public AudioClip	_introClip;
	
	
	
	
	//============================
	//======= Unity Methods ======
	void Awake()
	{
		int muteMusic = PlayerPrefs.GetInt("MuteMusic", 0);
		// A stored value of 0 means music is on; 0 is also the default when the key is absent.
		_enableMusic = muteMusic == 0 ? true : false;

		_source = gameObject.AddComponent<AudioSource>();
		_source.clip = _introClip;
		_source.volume = _volume;
	}
	
	
	//--------------------
	void OnEnable()
	{
		IntroManager.OnLoadFirstLevel	+= LoadFirstLevel;
	}
	
	
	//--------------------
	void OnDisable()
	{
		IntroManager.OnLoadFirstLevel	-= LoadFirstLevel;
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
	void LoadFirstLevel() 
	{
		if(_enableMusic)
		{
			StartCoroutine("FadeOutMuisc");
		}
	}
	
	
	//------------------------
	IEnumerator FadeOutMuisc()
	{
		// The fade starts from the 0.4 starting volume and drops by one unit per second of frame
		// time, so it reaches zero after about 0.4 seconds.
		float _t = _volume;
		
		while (_t > 0)
		{
			_t -= Time.deltaTime;
			_source.volume = _t;
			yield return null;
		}
	}
}
