// The "Intro" scene: the story told by its clip's events (texts in the chosen language), the intro
// music, the mask and the wipe; Escape, "Joy Y" or the story's end loads "Level_1".
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		static void Intro()
		{
			Story();
			Go("IntroManager").AddComponent<IntroManager>();
			Go("IntroAudioManager").AddComponent<IntroAudioManager>()._introClip = AudioClip.Create("IntroTheme", 30 * 44100, 1, 44100, false);
			Go("IntroFX").AddComponent<ParticleSystem>().gameObject.AddComponent<IntroSceneParticlePlaybackSpeed>().speed = 0.5f;

			Text text = Ui("StoryText", Ui("Canvas", null).transform).AddComponent<Text>();
			text.gameObject.AddComponent<CanvasGroup>().alpha = 0;
			GameObject story = Go("IntroAnimation");
			story.AddComponent<IntroAnimationEvents>().txtInfo = text;
			story.AddComponent<Intro_GA_CustomEvents>();
			story.AddComponent<AnimationEventClock>().events.AddRange(new[] {
				(0.5f, "SendFirstEvent"), (5.5f, "SendSecondtEvent"), (10.5f, "SendThirdtEvent"), (15.5f, "SendFourthtEvent"), (21.5f, "LoadFirstLevel") });
		}

		// What the story scenes share: the camera, UGUIManager with the mask, the wipe and the localization.
		static void Story()
		{
			GameObject mask;
			using (Host.Prefabs())
				mask = MaskPrefab();
			Camera("Main Camera", "MainCamera");
			Go("UGUIManager").AddComponent<UGUIManager>().mDialogsPrefabs = new List<GameObject> { mask };
			WipeManager wipe = Go("WipeManager").AddComponent<WipeManager>();
			using (Host.Prefabs())
			{
				wipe.wipeCamera = Camera("WipeCamera", "WipeCamera");
				wipe.wipeBackGroundGO = Go("WipeBackground");
			}
			wipe.shapeMesh = new Mesh { name = "WipeShape" };
			wipe.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			Go("UILocalization").AddComponent<UILocalization>().languages = new[] { Resources.Load("Localization/English") as TextAsset, Resources.Load("Localization/zh_cn") as TextAsset };
		}
	}
}
