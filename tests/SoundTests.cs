// Jobs J7 (music and sound on/off) and J21 (the level's playlist) through the start's scenes, and the
// rules of AudioManager and MainTheme they rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestWorld;

public class SoundTests
{
	// The clips heard now: playing and not muted.
	static string[] Heard()
	{
		return Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying && !a.mute && a.clip != null).Select(a => a.clip.name).ToArray();
	}

	static AudioSource Source(string clip)
	{
		return Object.FindObjectsOfType<AudioSource>().FirstOrDefault(a => a.clip != null && a.clip.name == clip);
	}

	// AudioManager's music source (its child "Music").
	static AudioSource Music()
	{
		return Object.FindObjectsOfType<AudioSource>().SingleOrDefault(a => a.name == "Music");
	}

	// Runs that many seconds and notes each track the music starts, with the time it started.
	static List<(float at, AudioClip clip)> Tracks(float seconds)
	{
		var tracks = new List<(float at, AudioClip clip)>();
		float last = float.MaxValue;
		for (float end = Time.realtimeSinceStartup + seconds; Time.realtimeSinceStartup < end; Host.Step())
		{
			AudioSource music = Music();
			if (music != null && music.isPlaying && music.time < last)
				tracks.Add((Time.realtimeSinceStartup - music.time, music.clip));
			last = music != null && music.isPlaying ? music.time : float.MaxValue;
		}
		return tracks;
	}

	[Fact]
	public void J7_MusicAndSoundOnOff()
	{
		string data = Start();
		Tap("Options");
		Image music = Find("Music").GetComponent<Image>();
		Sprite shown = music.sprite;
		Tap("Music");
		Assert.Equal(1, PlayerPrefs.GetInt("MuteMusic"));
		Assert.NotEqual(shown, music.sprite);
		Assert.Equal(0.2f, music.color.a, 3);
		Assert.DoesNotContain("MenuTheme", Heard());
		Tap("Sound", 0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("MuteSfx"));
		Assert.NotNull(Source("Button"));
		Assert.DoesNotContain("Button", Heard());
		Host.LoadScene("Level_2");
		Host.Run(1f);
		Tap("Pause", 0.1f);
		Assert.NotNull(Source("Button"));
		Assert.NotNull(Music().clip);
		Assert.Empty(Heard());

		Start(data);
		Assert.Empty(Heard());
		Tap("Options");
		Tap("Music");
		Tap("Sound", 0.1f);
		Assert.Equal(0, PlayerPrefs.GetInt("MuteMusic"));
		Assert.Equal(0, PlayerPrefs.GetInt("MuteSfx"));
		Assert.Contains("MenuTheme", Heard());
		Assert.Contains("Button", Heard());
	}

	[Fact]
	public void J21_LevelMusicPlaylist()
	{
		Start();
		Host.LoadScene("Level_2");
		Host.Run(0.5f);
		var tracks = new List<string>();
		for (int i = 0; i < 4; i++, Host.Run(1f))
			tracks.Add(Music().isPlaying ? Music().clip.name : "");
		Assert.Equal(3, tracks.Distinct().Count(t => t.StartsWith("LevelTheme")));
		Assert.Equal(tracks[0], tracks[3]);	// after the last, the playlist starts over
	}

	// The rules the jobs rest on.
	[Fact]
	public void OneShotSource_IsGoneWhenItsClipEnds()
	{
		Start();
		Tap("Options", 0.1f);
		AudioSource click = Source("Button");
		Assert.True(click.isPlaying);
		Host.Run(0.8f);
		Assert.True(click != null);
		Host.Run(0.2f);
		Assert.True(click == null);
	}

	// A proximity sound (BasicCheckDistanceBasedSfx beside its "_CheckDistance") keeps its source
	// while the player is near and stops it when the player leaves.
	[Fact]
	public void KeptSource_LoopsUntilStopSFX()
	{
		Start();
		Transform enemy = new GameObject("Enemy").transform;
		GameObject near = new GameObject("_CheckDistance");
		near.transform.SetParent(enemy);
		near.AddComponent<CheckDistance>();
		GameObject mouth = new GameObject("Growl");
		mouth.transform.SetParent(enemy);
		mouth.AddComponent<BasicCheckDistanceBasedSfx>().sfx = AudioClip.Create("Growl", 500, 1, 1000, false);
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		Collider body = player.AddComponent<BoxCollider>();

		near.SendMessage("OnTriggerEnter", body);
		enemy.position = new Vector3(3, 1, 0);
		Host.Run(2f);
		AudioSource growl = Source("Growl");
		Assert.True(growl.isPlaying);
		Assert.Equal(enemy.position, growl.transform.position);
		near.SendMessage("OnTriggerExit", body);
		Host.Step();
		Assert.True(growl == null);
	}

	// Tracks of 2, 3 and 4 seconds: each next one starts as the last ends; paused, the next one
	// starts ducked too.
	[Fact]
	public void Playlist_MovesOnWhenATrackEnds_DucksOnPause()
	{
		Start();
		Host.LoadScene("Level_2");
		Object.FindObjectOfType<MainTheme>().musicClips = new[] { 2, 3, 4 }.Select(n => AudioClip.Create("Track" + n, n * 100, 1, 100, false)).ToArray();
		var tracks = Tracks(10f);
		Assert.True(tracks.Count >= 3);
		for (int i = 1; i < tracks.Count; i++)
			Assert.Equal(tracks[i - 1].clip.length, tracks[i].at - tracks[i - 1].at, 1);

		Tap("Pause", 0.1f);
		tracks = Tracks(4.5f);
		Assert.NotEmpty(tracks);
		Assert.Equal(0.3f / 4, Music().volume, 3);
		Tap("Continue");
		Assert.Equal(0.3f, Music().volume, 3);
	}
}
