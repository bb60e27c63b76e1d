// The "MainMenu" scene: cameras, the canvas, UGUIManager with its dialog prefabs, the menu's managers,
// the audio prefabs, the localization and the two characters of the character select.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// Builds the main menu. Ten dialog prefabs are made in the Host.Prefabs() block and passed
		/// to UGUIManager together. Everything else is created in the scene: localization, cameras,
		/// canvas, managers and the two character-select models.
		/// </summary>
		static void MainMenu()
		{
			var prefabs = new List<GameObject>();
			GameObject menuSFX, menuMusic;
			using (Host.Prefabs())
			{
				prefabs.Add(MaskPrefab());
				prefabs.Add(StartPanelPrefab());
				prefabs.Add(SettingPanelPrefab());
				// With back = "No", the dialog gets "Button/No" and "Button/Yes" labels. Its Yes
				// button carries UIQuitGameButton.
				prefabs.Add(Dialog<ExitPanel, UIQuitGameButton>(UGUIManager.DialogType.ExitPanel, "Message/Exit", "No"));
				prefabs.Add(GatePanelPrefab());
				prefabs.Add(SelectGatePanelPrefab());
				prefabs.Add(Dialog<ResetButtonPanel, UIResetGameButton>(UGUIManager.DialogType.ResetPanel, "Message/Reset", "No"));
				// The same credits builder serves both about dialogs. Only the dialog script type
				// and the DialogType differ.
				prefabs.Add(CreditsPrefab<AboutGamePanel>(UGUIManager.DialogType.AboutGamePanel));
				prefabs.Add(CreditsPrefab<BaseDialog>(UGUIManager.DialogType.AboutMePanel));
				// With back = "Back", the labels become "Button/Back" and "Button/Buy".
				prefabs.Add(Dialog<BuyNewCharacterPanel, UIClickToBuy>(UGUIManager.DialogType.BuyNewCharacterPanel, "Message/BuyCharacter", "Back"));

				MainMenuSFX sfx = Go("MainMenuSFX").AddComponent<MainMenuSFX>();
				sfx.buttonSFX = Clip("Button");
				sfx.buttonErrorSFX = Clip("ButtonError");
				sfx.extraLevelUnlock = Clip("LevelUnlock");
				// Only the GameObject is kept, for MainMenuAudioCreator below.
				menuSFX = sfx.gameObject;
				// The music plays on the AudioManager's music source, the first child of this object.
				menuMusic = Go("MainMenuMusic");
				menuMusic.AddComponent<AudioManager>();
				menuMusic.AddComponent<MainMenuMusic>().mainTheme = Clip("MenuTheme");
			}

			UILocalization loc = Go("UILocalization").AddComponent<UILocalization>();
			loc.languages = new[] { Resources.Load("Localization/English") as TextAsset, Resources.Load("Localization/zh_cn") as TextAsset };

			Camera cam = Camera("Main Camera", "MainCamera");
			Transform spots = Go("CameraSpots").transform;
			CameraMove move = cam.gameObject.AddComponent<CameraMove>();
			move.pos = new[] { Go("Home", spots).transform, Go("Select", spots).transform, Go("Game", spots).transform };
			// The three camera spots are at x 0, 20 and 40, all at z -10: Home, Select and Game.
			for (int i = 0; i < 3; i++) move.pos[i].position = new Vector3(20 * i, 0, -10);
			// The camera starts at the Home spot.
			cam.transform.position = move.pos[0].position;
			// The UI camera sits at (0, 0, -10), the same place as the Home spot.
			Camera("UICamera", "GuiCamera").transform.position = new Vector3(0, 0, -10);

			GameObject canvas = Ui("Canvas", null);
			canvas.AddComponent<Canvas>();
			canvas.AddComponent<CanvasRoot>();
			Go("LocallizedManager").AddComponent<LocallizedManager>();
			// A disabled Text under the canvas carries Locallized. It is in the hierarchy but
			// never drawn.
			Text hidden = Ui("Locallized", canvas.transform).AddComponent<Text>();
			hidden.enabled = false;
			hidden.gameObject.AddComponent<Locallized>();

			UGUIManager ui = Go("UGUIManager").AddComponent<UGUIManager>();
			ui.mDialogsPrefabs = prefabs;
			Go("SceneConfig").AddComponent<SceneConfig>();
			// MainMenuManager gets the main camera's GameObject.
			Go("MainMenuManager").AddComponent<MainMenuManager>().MainMenuCamer = cam.gameObject;
			Go("ManagerLanuch").AddComponent<ManagerLanuch>();
			MainMenuAudioCreator audio = Go("MainMenuAudioCreator").AddComponent<MainMenuAudioCreator>();
			audio.menuSFX = menuSFX;
			audio.menuMusic = menuMusic;

			GameObject player = Go("PLAYER");
			player.AddComponent<Animator>();
			player.AddComponent<AudioSource>();
			PlayerAnims anims = player.AddComponent<PlayerAnims>();
			// The model object is built by Character and placed under PLAYER. The skinned mesh
			// then goes under that model, not under PLAYER.
			anims.Chara = Character(player.transform);
			anims.characterMesh = Go("Mesh", anims.Chara.transform).AddComponent<SkinnedMeshRenderer>();
			// The three clips are listed in order: jump, land, unlock.
			anims._audioclip = new[] { Clip("RoleJump"), Clip("RoleLand"), Clip("RoleUnlock") };
			GameObject player1 = Go("PLAYER1");
			player1.AddComponent<Animator>();
			player1.AddComponent<PLAYER1>().Charar = Character(player1.transform);
		}

		// A character model whose animator idles (the state ControlPlay waits for).
		static GameObject Character(Transform parent)
		{
			GameObject chara = Go("Chara", parent);
			// Play("Idle") is called as the Animator is added, before any controller is assigned
			// here.
			chara.AddComponent<Animator>().Play("Idle");
			return chara;
		}

		static GameObject MaskPrefab()
		{
			GameObject go = Ui("MaskCanvas", null);
			MaskCanvas mask = go.AddComponent<MaskCanvas>();
			mask.dialogType = UGUIManager.DialogType.MaskCanvas;
			mask.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			// The iris object is created as a child of the mask canvas.
			mask.maskObj = Ui("Iris", go.transform);
			return go;
		}

		static GameObject StartPanelPrefab()
		{
			GameObject go = Ui("StartPanel", null);
			StartPanel panel = go.AddComponent<StartPanel>();
			panel.dialogType = UGUIManager.DialogType.StartPanel;
			// One buy-warning window is shared by the start button (warningdlg) and the lock
			// (buyDialog). It is built hidden.
			GameObject warning = Ui("BuyWarning", go.transform);
			Transform window = Ui("Window", warning.transform).transform;
			Label(window, "Message/BuyCharacter");
			Button("Buy", window, "Button/Buy").AddComponent<UIClickToBuy>();
			// Both window buttons carry UIClickToBuy. The cancel one is flagged isEscape.
			Button("Cancel", window, "Button/Back").AddComponent<UIClickToBuy>().isEscape = true;
			warning.SetActive(false);

			panel.startBtn = Button("Start", go.transform, "Button/Start");
			panel.startBtn.GetComponentInChildren<Text>().gameObject.AddComponent<ChangeFontSize>();
			// The start button does two things on press: UIClick targets the GatePanel dialog, and
			// the onClick listener calls GateLevelToDefault.
			UIClick start = panel.startBtn.AddComponent<UIClick>();
			start.type = UGUIManager.DialogType.GatePanel;
			start.warningdlg = warning;
			OnClick(panel.startBtn, panel.GateLevelToDefault);
			panel.OptionsBtn = Button("Options", go.transform, "Button/Setting");
			panel.OptionsBtn.AddComponent<UIClick>().type = UGUIManager.DialogType.SettingPanel;
			panel.TitleText = Image("Title", go.transform).gameObject;
			LogoChange logo = panel.TitleText.AddComponent<LogoChange>();
			logo.englishLogo = Sprite("LogoEnglish");
			logo.chineseLogo = Sprite("LogoChinese");

			Transform roles = Ui("Roles", go.transform).transform;
			panel.OldRolebtn = Image("Player1", Image("OldRole", roles).transform).gameObject;
			panel.NewRolebtn = Image("Player2", Image("NewRole", roles).transform).gameObject;
			// The ControlPlay is looked up at click time, not captured here. It finds the one
			// created below on the CharacterSelect object. Index 0 is Player1 and index 1 is
			// Player2.
			OnClick(panel.OldRolebtn, () => UnityEngine.Object.FindObjectOfType<ControlPlay>().ClickJian(0));
			OnClick(panel.NewRolebtn, () => UnityEngine.Object.FindObjectOfType<ControlPlay>().ClickJian(1));
			ControlPlay control = Ui("CharacterSelect", roles).AddComponent<ControlPlay>();
			control.animCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			control.OldMate = new Material { name = "Player1" };
			control.NewMate = new Material { name = "Player2" };
			OpenSuo suo = Image("Lock", go.transform).gameObject.AddComponent<OpenSuo>();
			// The lock has a single frame.
			suo.frames = new[] { Sprite("Lock") };
			suo.buyDialog = warning;
			OnClick(suo.gameObject, suo.btnClick);
			// The lock is created hidden and handed to ControlPlay as btnSuo.
			control.btnSuo = suo.gameObject;
			suo.gameObject.SetActive(false);

			// Two spots are created under the confetti UI object. The confetti particle object
			// itself is created with no parent and does not play on awake.
			StartPanelFx fx = Ui("Confetti", go.transform).AddComponent<StartPanelFx>();
			Ui("Spot_1", fx.transform);
			Ui("Spot_2", fx.transform);
			fx._confetti = Go("ConfettiFX");
			fx._confetti.AddComponent<ParticleSystem>().playOnAwake = false;
			Image("UnlockAll", go.transform).gameObject.AddComponent<OpenLevel>();
			return go;
		}

		static GameObject SettingPanelPrefab()
		{
			GameObject go = Ui("SettingPanel", null);
			SettingPanel panel = go.AddComponent<SettingPanel>();
			panel.dialogType = UGUIManager.DialogType.SettingPanel;
			Label(go.transform, "Title/Setting");
			// Toggle adds ChangeImage, so the GetComponent below finds it. Each press runs the
			// panel's handler first, then the image swap.
			panel.music = Toggle<UIMusicOnOffControl>("Music", go.transform, "Button/Music");
			OnClick(panel.music.gameObject, panel.ClickMusic);
			OnClick(panel.music.gameObject, panel.music.GetComponent<ChangeImage>().ChangeMusic);
			panel.sfx = Toggle<UISfxOnOffControl>("Sound", go.transform, "Button/Sound");
			OnClick(panel.sfx.gameObject, panel.ClickSfx);
			OnClick(panel.sfx.gameObject, panel.sfx.GetComponent<ChangeImage>().ChangeSound);

			UIMusicFXLanguageControl language = Toggle<UIMusicFXLanguageControl>("Language", go.transform, "Button/Language");
			ChangeImage flags = language.GetComponent<ChangeImage>();
			// This replaces the On/Off sprites Toggle gave the language control with the two
			// flags.
			flags.tex = new[] { Sprite("English"), Sprite("China") };
			OnClick(language.gameObject, flags.ChangeLanguage);
			LanguagBImage languageImage = language.gameObject.AddComponent<LanguagBImage>();

			Button("Reset", go.transform, "Button/Reset").AddComponent<UIClick>().type = UGUIManager.DialogType.ResetPanel;
			Button("About", go.transform, "Button/About").AddComponent<UIClick>().type = UGUIManager.DialogType.AboutGamePanel;
			languageImage.aboutBtn = Button("AboutUs", go.transform, "Title/About");
			languageImage.aboutBtn.AddComponent<UIClick>().type = UGUIManager.DialogType.AboutMePanel;
			GameObject more = Button("MoreGames", go.transform, "Button/MoreGames");
			// The MoreGames outline is a hidden Outline image under the button.
			more.AddComponent<UIMoreGame>().whiteOutLineObj = Outline(more.transform);

			UIExchange exchange = Button("Exchange", go.transform, "Button/Exchange").AddComponent<UIExchange>();
			exchange.exchangeWindow = Ui("GiftCodeWindow", go.transform);
			exchange.exchangeWindow.AddComponent<CanvasGroup>();
			Transform window = exchange.exchangeWindow.transform;
			Label(window, "Title/Exchange");
			// The code field is an InputField added to an Image object.
			exchange.inputText = Image("Code", window).gameObject.AddComponent<InputField>();
			exchange.tipsLable = Label(window, "Message/GiftcodeHint");
			exchange.tipsLable.name = "Message";
			// Claim calls CloseExchangeWindow; Close calls ButtonClose and also carries UIScale.
			OnClick(Button("Claim", window, "Button/Claim"), exchange.CloseExchangeWindow);
			GameObject close = Button("Close", window, "Button/Back");
			OnClick(close, exchange.ButtonClose);
			close.AddComponent<UIScale>();
			exchange.Z_CircleBackground = Image("Waiting", window).gameObject;
			// The waiting spinner and the whole exchange window start hidden.
			exchange.Z_CircleBackground.SetActive(false);
			exchange.exchangeWindow.SetActive(false);

			UIRenew renew = Button("Restore", go.transform, "Button/Restore").AddComponent<UIRenew>();
			renew.whiteOutLineObj = Outline(renew.transform);
			renew._GameObjectMash = Image("RestoreWaiting", go.transform).gameObject;
			renew._GameObjectMash.SetActive(false);
			renew.dialog = Ui("RestoreDialog", go.transform).transform;
			renew.dialog.gameObject.AddComponent<CanvasGroup>();
			renew.Centext = Label(renew.dialog, "");
			OnClick(Button("OK", renew.dialog, "Button/OK"), renew.ClickOK);
			renew.dialog.gameObject.SetActive(false);
			// Restore has one onClick listener, ClickButton. Its dialog's OK button calls ClickOK.
			// The waiting mask and the dialog start hidden.
			OnClick(renew.gameObject, renew.ClickButton);

			Button("Back", go.transform, "Button/Back").AddComponent<UIClick>().isEscape = true;
			return go;
		}

		// The chapters (UIGate, GatePanel) and the level pages (ScrollGate) of the level select.
		static GameObject GatePanelPrefab()
		{
			GameObject go = Ui("GatePanel", null);
			GatePanel panel = go.AddComponent<GatePanel>();
			panel.dialogType = UGUIManager.DialogType.GatePanel;
			// Both the panel and the chapter list target the SelectGatePanel dialog.
			panel.type = UGUIManager.DialogType.SelectGatePanel;
			UIGate gate = Ui("Chapters", go.transform).AddComponent<UIGate>();
			gate.type = UGUIManager.DialogType.SelectGatePanel;
			panel.childTrans = new Transform[4];
			// The panel and the chapter list hold the same array, so filling it fills both.
			panel.maskImage = gate.maskImage = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				// This copy is needed because a for loop's variable is shared by all iterations.
				// Without it, every lambda would read its final value, 4.
				int chapter = i;
				GameObject tile = Image("Chapter_" + (i + 1), gate.transform).gameObject;
				OnClick(tile, () => UnityEngine.Object.FindObjectOfType<UIGate>().SelectGate(chapter));
				panel.childTrans[i] = tile.transform;
				panel.maskImage[i] = Image("ChapterLock", tile.transform).gameObject;
				// The chapter index 0–3 is cast to the World enum for the star count.
				Ui("ChapterStars", tile.transform).AddComponent<Text>().gameObject.AddComponent<UIBigGateStarNum>().world = (UIBigGateStarNum.World)i;
			}

			GameObject pages = Ui("Pages", go.transform);
			// "SelectGate" must exist in the project's tag list, or this assignment throws.
			pages.tag = "SelectGate";
			ScrollGate scroll = pages.AddComponent<ScrollGate>();
			scroll.titleText = Label(go.transform, "");
			scroll.titleText.name = "Title";
			scroll.currentStars = Label(go.transform, "");
			scroll.currentStars.name = "Stars";
			scroll.totalStars = Label(go.transform, "");
			scroll.totalStars.name = "StarsTotal";
			scroll.anim = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			scroll.movePos = new[] { Ui("Left", go.transform).transform, Ui("Right", go.transform).transform };
			// Left and right move positions sit at x -20 and 20. The two masks sit at (-8, 4) and
			// (8, -4).
			scroll.movePos[0].localPosition = new Vector3(-20, 0, 0);
			scroll.movePos[1].localPosition = new Vector3(20, 0, 0);
			scroll.leftUpRectMask = Ui("MaskTopLeft", go.transform).transform;
			scroll.leftUpRectMask.localPosition = new Vector3(-8, 4, 0);
			scroll.RightDownRectMask = Ui("MaskBottomRight", go.transform).transform;
			scroll.RightDownRectMask.localPosition = new Vector3(8, -4, 0);
			scroll.groupList = new List<GameObject>();
			Transform dots = Ui("Dots", go.transform).transform;
			// Eight page dots, numbered 0–7, each with an off sprite and an on sprite.
			for (int i = 0; i < 8; i++)
			{
				UIGateSelectPoint dot = Image("Dot_" + (i + 1), dots).gameObject.AddComponent<UIGateSelectPoint>();
				dot.pointNum = i;
				dot.changeImage = new[] { Sprite("Dot"), Sprite("DotOn") };
			}

			// The page is a template with no parent; the five level tiles below are built under
			// it.
			scroll.gateGroupObj = Ui("Page", null);
			scroll.gateGroupObj.AddComponent<CanvasGroup>();
			Material gray = new Material { name = "Gray" };
			// All five tiles share one gray material. Only tile 5 goes past the continue to get
			// the hidden boss head and corner.
			for (int n = 1; n <= 5; n++)
			{
				Image image = Image("Level_" + n, scroll.gateGroupObj.transform);
				image.material = gray;
				UIGateMove tile = image.gameObject.AddComponent<UIGateMove>();
				tile.currentGateNum = n;
				// Sprites("Page", 8) yields Page_0 to Page_7.
				tile.tex = Sprites("Page", 8);
				tile.starImage = Stars(image.transform);
				tile.levelNum = Number(image.gameObject);
				tile.grayMask = gray;
				tile.grayImage = new[] { Image("NumberPlate", image.transform), Image("Picture", image.transform) };
				tile.grayImage[0].material = tile.grayImage[1].material = gray;
				tile.bottomOutlineImage = Sprites("Outline", 4);
				tile.levelTextBottom = Sprites("Plate", 5);
				if (n < 5)
					continue;
				tile.bossHead = Image("BossHead", image.transform);
				tile.bossHead.material = gray;
				tile.bossHead.gameObject.SetActive(false);
				tile.corner = Ui("Corner", image.transform);
				tile.corner.AddComponent<UIGateCornerChange>().corners = Sprites("Corner", 5);
				Image("CornerLeft", tile.corner.transform);
				Image("CornerRight", tile.corner.transform);
				tile.corner.SetActive(false);
			}

			Button("Back", go.transform, "Button/Back").AddComponent<UIClick>().isEscape = true;
			return go;
		}

		static GameObject SelectGatePanelPrefab()
		{
			GameObject go = Ui("SelectGatePanel", null);
			SelectGatePanel panel = go.AddComponent<SelectGatePanel>();
			panel.dialogType = UGUIManager.DialogType.SelectGatePanel;
			// Ten tile slots: level n goes to index n-1.
			panel.gateClick = new UIGateImageChange[10];
			for (int n = 1; n <= 10; n++)
			{
				Image image = Image("Level_" + n, go.transform);
				UIGateImageChange tile = panel.gateClick[n - 1] = image.gameObject.AddComponent<UIGateImageChange>();
				tile.currentGateNum = n;
				tile.tex = Sprites("Chapter", 4);
				tile.starImage = Stars(image.transform);
				tile.levelNum = Number(image.gameObject);
				tile.grayMask = Image("Lock", image.transform).gameObject;
				// The handler is bound by name to the panel's Gate1OnClick … Gate10OnClick.
				// Delegate.CreateDelegate throws if the method is missing or its signature does
				// not match UnityAction.
				OnClick(image.gameObject, (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), panel, "Gate" + n + "OnClick"));
			}
			OnClick(Image("FullStar", go.transform).gameObject, panel.FullStar);
			Button("Back", go.transform, "Button/Back").AddComponent<UIClick>().isEscape = true;
			return go;
		}

		static GameObject CreditsPrefab<T>(UGUIManager.DialogType type) where T : BaseDialog
		{
			// The dialog object is named after the DialogType, for example "AboutGamePanel".
			GameObject go = Ui(type.ToString(), null);
			go.AddComponent<T>().dialogType = type;
			Transform credits = Ui("Credits", go.transform).transform;
			Label(credits, "Message/About");
			UITextMove scroll = credits.gameObject.AddComponent<UITextMove>();
			scroll.targetTrans = Ui("CreditsEnd", go.transform).transform;
			// The credits scroll toward a target 2500 above the dialog's origin.
			scroll.targetTrans.localPosition = new Vector3(0, 2500, 0);
			Button("Back", go.transform, "Button/Back").AddComponent<UIClick>().isEscape = true;
			return go;
		}

		// A dialog with its message, a "Yes" button that runs TYes and a back button of that name.
		static GameObject Dialog<T, TYes>(UGUIManager.DialogType type, string message, string back) where T : BaseDialog where TYes : Component
		{
			GameObject go = Ui(type.ToString(), null);
			go.AddComponent<T>().dialogType = type;
			Label(go.transform, message);
			// The back button is named by the argument. Its label is "Button/No" when that name is
			// "No" and "Button/Back" otherwise. The Yes button's label follows the same choice.
			Button(back, go.transform, back == "No" ? "Button/No" : "Button/Back").AddComponent<UIClick>().isEscape = true;
			Button("Yes", go.transform, back == "No" ? "Button/Yes" : "Button/Buy").AddComponent<TYes>();
			return go;
		}

		// A settings control: an image that changes with its state, an outline shown on hover, its label.
		static T Toggle<T>(string name, Transform parent, string key) where T : UIMusicFXLanguageControl
		{
			GameObject go = Button(name, parent, key);
			T control = go.AddComponent<T>();
			// The Image is the one Button created on this object. The sprites are ordered On, then
			// Off.
			control.imageChange = go.GetComponent<Image>();
			control.whiteOutLineObj = Outline(go.transform);
			go.AddComponent<ChangeImage>().tex = new[] { Sprite(name + "On"), Sprite(name + "Off") };
			return control;
		}

		static GameObject Outline(Transform parent)
		{
			GameObject go = Image("Outline", parent).gameObject;
			// Outlines start hidden.
			go.SetActive(false);
			return go;
		}

		static GameObject[] Stars(Transform tile)
		{
			var stars = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				stars[i] = Image("Star_" + (i + 1), tile).gameObject;
				// All three stars start hidden.
				stars[i].SetActive(false);
			}
			return stars;
		}

		// The tile's number label; the tile takes the name of the level it shows once its script has set it.
		static Text Number(GameObject tile)
		{
			Text number = Ui("Number", tile.transform).AddComponent<Text>();
			// The LevelTileName on the tile watches this label.
			tile.AddComponent<LevelTileName>().number = number;
			return number;
		}

		// A UI object (RectTransform) under the parent.
		static GameObject Ui(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			// Adding a RectTransform replaces the object's plain Transform. Parenting happens
			// afterward, and only when a parent is given.
			go.AddComponent<RectTransform>();
			if (parent != null) go.transform.SetParent(parent);
			return go;
		}

		static Image Image(string name, Transform parent)
		{
			return Ui(name, parent).AddComponent<Image>();
		}

		// A button image with a localized label below it.
		static GameObject Button(string name, Transform parent, string key)
		{
			Image image = Image(name, parent);
			Label(image.transform, key);
			return image.gameObject;
		}

		static Text Label(Transform parent, string key)
		{
			Text text = Ui("Label", parent).AddComponent<Text>();
			// An empty key adds no UILocalize, so a script is left to fill the text.
			if (key != "") text.gameObject.AddComponent<UILocalize>().key = key;
			return text;
		}

		// What the editor's onClick list holds: a call of a method of a script on press.
		static void OnClick(GameObject go, UnityAction call)
		{
			// An existing Button is reused, so repeated calls add several listeners to one button,
			// invoked in the order added.
			Button button = go.GetComponent<Button>() ?? go.AddComponent<Button>();
			button.onClick.AddListener(call);
		}

		static Sprite Sprite(string name)
		{
			return new Sprite { name = name };
		}

		static Sprite[] Sprites(string name, int count)
		{
			var sprites = new Sprite[count];
			// Names run from name_0 to name_(count-1), for example Corner_0 to Corner_4.
			for (int i = 0; i < count; i++) sprites[i] = Sprite(name + "_" + i);
			return sprites;
		}
	}

	// Names a level tile after the level its number shows ("Level_12"), so the user can tap it by name.
	public class LevelTileName : MonoBehaviour
	{
		public Text number;

		void Update()
		{
			// This runs every frame. A label of "12" names the tile "Level_12", and an empty label
			// leaves the name unchanged.
			if (number.text != "") name = "Level_" + number.text;
		}
	}
}
