// The "TheEnd" scene: its clip's events show the last words, break the cage (FX) and go back to
// "MainMenu" (the music fades); the first visit saves HasFinishBefore.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		static void TheEnd()
		{
			Story();
			Go("TheEndManager").AddComponent<TheEndManager>();
			Go("TheEndAudioManager").AddComponent<TheEndAudioManager>()._introClip = AudioClip.Create("EndTheme", 30 * 44100, 1, 44100, false);
			Go("TheEnd_GA_CustomEvents").AddComponent<TheEnd_GA_CustomEvents>();
			Go("TheEndShowAdManager").AddComponent<TheEndShowAdManager>();
			GameObject cage = Go("CageFX");
			cage.AddComponent<ParticleSystem>().playOnAwake = false;
			cage.AddComponent<TheEndSceneCageDestroy>();

			Text text = Label(Ui("Canvas", null).transform, "Message/About");
			text.name = "EndText";
			text.color = new Color(1, 1, 1, 0);
			GameObject end = Go("TheEndAnimation");
			end.AddComponent<TheEndAnimationEvents>().textContent = text;
			end.AddComponent<AnimationEventClock>().events.AddRange(new[] { (1f, "BringInBack"), (3f, "DestroyFX"), (8f, "LoadMainMenu") });
		}
	}
}
