/*
 * Plays background music from a weighted, shuffled playlist, with an optional random intro first.
 * Awake builds _trackList with one slot per unit of weight, then shuffles it. Update checks real
 * time every frame, moves to the next listed clip once the current clip's length has passed, and
 * then wraps the index. Event handlers restart or stop the music, lower it during pause and stop
 * the playlist from advancing at end of level.
 */
using System.Linq;
using UnityEngine;

public class MainTheme : MonoBehaviour
{
	public AudioClip[] musicClips = new AudioClip[3];
	public int[] weight = new int[3];
    public bool useIntro;
	public AudioClip[] introClip;

	private bool _startOver = true;
	private int[] _trackList;
	private float _pausedVolume;
	private float _currentVolume;
	private float _mainThemeVolume = 0.3f;
	private AudioSource _source;
	private float _audioStartTime;
	private int _currentClipId;
	private bool _startedToPlay;
	private bool _endOfLevel;

	/// <summary>
	/// Weights [2,1,1] give four slots, for example [0,0,1,2], so clip 0 fills half the list.
	/// SetTrackList reads weight[i] for every clip, so weight needs at least as many entries as
	/// musicClips.
	/// </summary>
	private void Awake()
	{
		int sum = 0;
		for (int i = 0; i < weight.Length; i++) 
		{
			sum += weight[i];
		}
		_trackList = new int[sum];
		SetTrackList();
		System.Random rng = new System.Random();
		ShuffleTrackList(rng, _trackList);
		_currentVolume = _mainThemeVolume;
	}

	private void OnEnable()
	{
		AudioManager.OnMusicStop += MusicStop;
		EndPanel.OnPauseTheGame += Pause;
		EndOfLevelTrigger.OnEndOfLevel += EndOfLevel;
	}

	private void OnDisable()
	{
		AudioManager.OnMusicStop -= MusicStop;
		EndPanel.OnPauseTheGame -= Pause;
		EndOfLevelTrigger.OnEndOfLevel -= EndOfLevel;
	}

	private void Start()
	{
		PlayStartTrack();
	}

	private void Update()
	{
		PlayLoopTrack();
		LoopTrack();
	}

	private void PlayStartTrack()
	{
		if (!_startedToPlay)
		{
			_startedToPlay = true;
            if (useIntro && _startOver)
            {
                System.Random rand = new System.Random();
                int random = rand.Next(introClip.Length);
				_source = AudioManager.Instance.PlayMusic(introClip[random], SoundType.Music, _currentVolume, false);
            }
            else
            {
				_source = AudioManager.Instance.PlayMusic(musicClips[_trackList[0]], SoundType.Music, _currentVolume, false);
            }
		}
		// These two lines run even if playback had already started. _source must be set before
		// this point.
		_audioStartTime = Time.realtimeSinceStartup;
		_currentVolume = _source.volume;
	}

	private void PlayLoopTrack()
	{
		// Uses real time, so Time.timeScale does not affect when the clip switches. The new source
		// comes from PlayMusic and replaces _source.
		if (Time.realtimeSinceStartup - _audioStartTime >= _source.clip.length && !_endOfLevel) 
		{
			_currentClipId += 1;
			_audioStartTime = Time.realtimeSinceStartup;
			_source.clip = musicClips[_trackList[_currentClipId]];
			_source = AudioManager.Instance.PlayMusic(_source.clip, SoundType.Music, _currentVolume, false);
			_source.volume = _currentVolume;
		}
	}

	/// <summary>
	/// Runs after PlayLoopTrack. At the last slot it sets the index to -1, so the next increment
	/// lands on 0 and the same shuffled order repeats.
	/// </summary>
	private void LoopTrack()
	{
		_currentClipId = _currentClipId == _trackList.Length - 1 ? -1 : _currentClipId;
	}

	/// <summary>
	/// Rolls a number in [0, sum) and subtracts each weight until the roll falls inside one. For
	/// example, with [2,1,1] a roll of 2 returns 1.
	/// </summary>
	private int RandomMember(System.Random rng, params int[] chances)
	{
		int sum = chances.Sum();
		int randomResult = rng.Next(sum);
		for (int i = 0; i < chances.Length - 1; ++i) 
		{
			if (randomResult < chances[i]) 
			{
				return i;
			}
			randomResult -= chances[i];
		}
		return chances.Length - 1;
	}

	private void SetTrackList()
	{
		int musicSize = musicClips.Length;
		int trackLength = _trackList.Length;

		int id = 0;
		for (int i = 0; i < musicSize; i++) 
		{
			if (i == 0)
			{
				for (int j = 0; j < weight[i]; j++)
				{
					_trackList[j] = i;
					id++;
				}
			}
			else
			{
				// id is capped at the last index, so it stays inside the array while later clips
				// fill their slots.
				int range = id;
				for (int j = range; j < range + weight[i]; j++)
				{
					_trackList[j] = i;
					if(id < trackLength - 1)
					id++;
				}
			}
		}
	}

	/// <summary>
	/// Fisher–Yates shuffle. Going down from the end, each slot swaps with a random slot at or
	/// below it, so every ordering is equally likely.
	/// </summary>
	private void ShuffleTrackList(System.Random rnd, int[] trackList)
	{
		for (int i = trackList.Length-1; i > 0; i--)
		{
			int random = rnd.Next(i + 1);
			int numberHold = trackList[i];
			trackList[i] = trackList[random];
			trackList[random] = numberHold;
		}

	}

	/// <summary>
	/// Either branch clears _startOver, which the intro depends on. A restart plays the first
	/// shuffled clip from index 0 at the base volume of 0.3.
	/// </summary>
	private void MusicStop(bool stopMusic)
	{
		_startOver = false;

		if (stopMusic)
		{
			_source.Stop();
		}
		else
		{
			_currentClipId = 0;
			_audioStartTime = Time.realtimeSinceStartup;
			_source.clip = musicClips[_trackList[_currentClipId]];
            _source = AudioManager.Instance.PlayMusic(_source.clip, SoundType.Music, _mainThemeVolume, false);
		}
	}

	/// <summary>
	/// Pausing cuts the current volume to a quarter, so 0.3 becomes 0.075. On one platform type it
	/// goes to zero instead. Unpausing sets the fixed 0.3, not the volume that was there before the
	/// pause.
	/// </summary>
	private void Pause(bool pause)
	{
		if (UnityHelper.Current_PlatformType == "IG")
			_pausedVolume = 0;
		
		else
			_pausedVolume = _currentVolume / 4;

		if (pause)
		{
			_currentVolume = _pausedVolume;
			_source.volume = _currentVolume;
		}
		else if (!pause)
		{
			_currentVolume = _mainThemeVolume;
			_source.volume = _currentVolume;
		}
	}

	/// <summary>
	/// Only stops PlayLoopTrack from advancing. The clip that is already playing keeps going.
	/// </summary>
	private void EndOfLevel()
	{
		_endOfLevel = true;
	}
}
