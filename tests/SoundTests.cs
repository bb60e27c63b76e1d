// Jobs J7 (music and sound on/off) and J21 (the level's playlist) through the start's scenes, and the
// rules of AudioManager and MainTheme they rest on.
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
}
