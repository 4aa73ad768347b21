// The `lobby` scene: stage picker, magic slots, enemy preview, the start / character / magic buttons,
// social and rate links, the hidden soul, dialogs, the back key and the home / store tabs.
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Builds the lobby scene's whole object tree under one root and wires its UI to handlers by
	/// method name. Build first sets up the camera, share object, toast and the
	/// SceneAnimationManager with its three fades, then the lobbyEventHandler that later sections
	/// read and write. After that come the home panel with its HomeEventHandler, the top bar, the
	/// tab bar that switches between the home panel and an inactive store panel, the tutorial reset
	/// and first-run guide, the night banner, and the rate and quit dialogs. Fade and Alpha make
	/// the TweenAlpha components these sections use. The store tab and the marketing popup are
	/// filled last, by their own builders.
	/// </summary>
	public static class LobbyScene
	{
		// Enemy thumbs in pool order: boss indices address them directly.
		public static readonly string[] Thumbs = {
			"primary", "speed", "tanker", "magician", "commander_heist", "healer", "fire_elemental",
			"thunder_elemental", "water_elemental", "paladin", "dragon", "commander_damage", "commander_both"
		};

		/// <summary>
		/// Order matters where one part reads another. The lobby handler's sprite names are set
		/// before the rate button reads rateSpriteName. The store panel is created before the tab
		/// bar references it, and StoreTab.Build fills it only at the end.
		/// </summary>
		public static void Build()
		{
			GameObject root = Make.Obj("Lobby");
			Make.Camera("UICamera", "MainCamera", 1f).transform.parent = root.transform;
			Make.Add<UniShare>("UniShare", root).gameObject.tag = "Unishare";
			Make.Toast(root);

			SceneAnimationManager anim = Make.Add<SceneAnimationManager>("SceneAnim", root);
			// Only the fade-in starts active, so the scene opens with it, while the fade-out and
			// tab fade stay inactive. Each fade calls back into the manager by method name when it
			// finishes.
			anim.fadeIn = Fade("FadeIn", anim, 1f, 0f, "onFadeInEnd", true);
			anim.fadeOut = Fade("FadeOut", anim, 0f, 1f, "onFadeOutEnd", false);
			anim.fadeTab = Fade("FadeTab", anim, 1f, 0f, "onfadeInTabEnd", false);
			anim.loading = Make.Sprite("Loading", anim.gameObject, "ui_loading").gameObject;
			anim.loading.SetActive(false);

			lobbyEventHandler lobby = root.AddComponent<lobbyEventHandler>();
			lobby.sceneAnim = anim;
			// The clip is created empty, with only its name set; no audio data is loaded here.
			lobby.bgm = new AudioClip { name = "bgm_lobby" };
			lobby.rateSpriteName = "ui_rate";
			lobby.facebookSpriteName = "ui_facebook";

			// The home tab: stage picker, slots, enemy preview, start and scene buttons, hidden soul.
			GameObject home = Make.Obj("HomePanel", root);
			HomeEventHandler stage = home.AddComponent<HomeEventHandler>();
			stage.sceneAnim = anim;
			stage.stageText = Make.Label("StageLabel", home, "NIGHT 1");
			// Both stage arrows use the same left-pointing sprite, and each arrow's UIButton and
			// its GameObject are stored separately on the handler.
			stage.previousStageButton = Make.Button("PreviousStage", home, stage, "goPreviousStage", "ui_left_point_activate");
			stage.previousStage = stage.previousStageButton.gameObject;
			stage.nextStageButton = Make.Button("NextStage", home, stage, "goNextStage", "ui_left_point_activate");
			stage.nextStage = stage.nextStageButton.gameObject;
			stage.magicSlotThumbSync = Make.Add<MagicSlotThumbSync>("Slots", home);
			// One sprite per magic slot, eight in all, matching the eight slots of the magic
			// screen; no sprite name is given here.
			stage.magicSlotThumbSync.slotSprites = new UISprite[8];
			for (int i = 0; i < 8; i++) stage.magicSlotThumbSync.slotSprites[i] = Make.Sprite("Slot" + (i + 1), stage.magicSlotThumbSync.gameObject);
			stage.lobbyEnemyThumbGen = Make.Add<LobbyEnemyThumGen>("EnemyThumbs", home);
			// The array is sized from Thumbs, so entry i is named Thumb plus i and shows thumb_
			// plus Thumbs[i]; for example, index 10 gives Thumb10 with thumb_dragon.
			stage.lobbyEnemyThumbGen.enemyThumbs = new GameObject[Thumbs.Length];
			for (int i = 0; i < Thumbs.Length; i++)
				stage.lobbyEnemyThumbGen.enemyThumbs[i] = Make.Sprite("Thumb" + i, stage.lobbyEnemyThumbGen.gameObject, "thumb_" + Thumbs[i]).gameObject;
			Make.Button("StartButton", home, lobby, "goInGameScene", "ui_start");
			Make.Button("CharacterButton", home, lobby, "goCharacterChange", "ui_character");
			Make.Button("MagicButton", home, lobby, "goMagicChange", "ui_magic");

			// The button is made with no target or method and gets its click callback only after
			// AporiaHiddenSoul is added, because that handler does not exist when the button is
			// created.
			AporiaHiddenSoul hidden = Make.Button("Hidden", home, null, null, "ui_hidden").gameObject.AddComponent<AporiaHiddenSoul>();
			hidden.GetComponent<UIButton>().onClick.Add(Make.Call(hidden, "clickHiddenObject"));
			// The dialog's OK button calls hide on the DialogManager itself, not on the
			// HiddenItemDialogEventHandler added beside it.
			hidden.getHiddenDialog = Make.Dialog("HiddenDialog", root);
			hidden.getHiddenDialog.gameObject.AddComponent<HiddenItemDialogEventHandler>();
			Make.Sprite("HiddenSoul", hidden.getHiddenDialog.gameObject, "ui_hidden_soul");
			Make.Button("HiddenOk", hidden.getHiddenDialog.gameObject, hidden.getHiddenDialog, "hide", "ui_ok");
			lobby.hiddenDialog = hidden.getHiddenDialog.gameObject;

			// The top bar: rate-or-facebook, facebook, share, rank, achievements, soul helpers.
			GameObject bar = Make.Obj("TopBar", root);
			// The button starts on the rate sprite, its UISprite is kept on the handler, and the
			// handler holds both the rate and the facebook sprite names.
			lobby.rateOrFacebook = Make.Button("RateOrFacebook", bar, lobby, "goRateOrFacebook", lobby.rateSpriteName).GetComponent<UISprite>();
			Make.Button("FacebookButton", bar, lobby, "goFacebook", "ui_facebook");
			Make.Button("ShareButton", bar, lobby, "takeScreenshotAndShare", "ui_share");
			Make.Button("RankButton", bar, lobby, "showRank", "ui_rank");
			Make.Button("AchievementButton", bar, lobby, "showAchievement", "ui_achievement");
			Make.Button("AddThousand", bar, lobby, "addThousand", "ui_add_thousand");
			Make.Button("AddToStage", bar, lobby, "addToStage", "ui_add_to_stage");

			// The bottom tabs: home (0) and store (1).
			GameObject store = Make.Obj("StorePanel", root, false);
			TabEventHandler tabs = Make.Add<TabEventHandler>("TabBar", root);
			// Tab 0 holds the home panel and tab 1 the store panel; storeTabIndex names the
			// latter.
			tabs.tabs = new[] { new TabEventHandler.Tab { objects = new[] { home } }, new TabEventHandler.Tab { objects = new[] { store } } };
			tabs.storeTabIndex = 1;
			// showTab takes an argument, so the home button's first click delegate gets parameter
			// value 0, while the store button calls showStoreTab with no parameter set.
			Make.Button("HomeTab", tabs.gameObject, tabs, "showTab", "ui_tab_home").onClick[0].parameters[0].value = 0;
			Make.Button("StoreTab", tabs.gameObject, tabs, "showStoreTab", "ui_tab_store");

			// Back in the lobby, a tutorial that was begun counts as done (any non-zero didVisualGuide
			// becomes 9), so a stage left before the tutorial cast starts by itself next time.
			Make.Add<VisualTutorialReseter>("TutorialReseter", root).prefName = "didVisualGuide";
			// The first-run guide; its end marks didVisualGuide 1 so the first stage runs the tutorial.
			VisualGuide guide = Make.Add<VisualGuide>("LobbyGuide", root);
			guide.gameObject.AddComponent<LobbyMainVisualGuide>();
			guide.gameObject.AddComponent<PreventTutorialBug>();
			Make.Sprite("GuideStart", guide.gameObject, "ui_guide_start");
			// The delegate's parameters are filled by position: first the pref key, then the value
			// 1.
			EventDelegate done = Make.Call(PrefManager.instance, "setIntValue");
			done.parameters[0].value = "didVisualGuide";
			done.parameters[1].value = 1;
			guide.onDone.Add(done);
			lobby.lobbyVisualGuide = guide;

			// The night banner, shown after a stage when playStageAnim is 1.
			NightChangeAnim night = Make.Add<NightChangeAnim>("NightChange", root);
			night.startStage = Make.Obj("StageBanner", night.gameObject, false);
			// The banner's SelfDeactivater is given after = 3.
			night.startStage.AddComponent<SelfDeactivater>().after = 3f;
			UISprite bannerBg = Make.Sprite("BannerBg", night.startStage, "ui_black");
			night.text = Make.Label("BannerText", night.startStage);
			// For both the background and the text, the forward fade from 0 to 1 starts enabled
			// and the reverse fade from 1 to 0 starts disabled.
			night.bgTween = Alpha(bannerBg.gameObject, 0f, 1f, true);
			night.bgTweenReverse = Alpha(bannerBg.gameObject, 1f, 0f, false);
			night.textTween = Alpha(night.text.gameObject, 0f, 1f, true);
			night.textTweenReverse = Alpha(night.text.gameObject, 1f, 0f, false);

			Make.Add<EternalBladeChecker>("EternalBladeChecker", root);

			// Rate, quit dialogs and the back key that opens the quit dialog.
			lobby.rateDialog = Make.Dialog("RateDialog", root);
			RateDialogEventHandler rate = lobby.rateDialog.gameObject.AddComponent<RateDialogEventHandler>();
			rate.dialogManager = lobby.rateDialog;
			// androidUrl is copied from the lobby handler when the scene is built; nothing here
			// sets it, so the copy is whatever that field holds then.
			rate.androidUrl = lobby.androidUrl;
			Make.Button("RateButton", rate.gameObject, rate, "goToRate", "ui_rate");
			Make.Button("RateCancel", rate.gameObject, rate, "cancel", "ui_cancel");

			DialogManager quitDialog = Make.Dialog("QuitDialog", root);
			QuitDialogEventHandler quit = quitDialog.gameObject.AddComponent<QuitDialogEventHandler>();
			quit.dialogManager = quitDialog;
			Make.Button("QuitButton", quit.gameObject, quit, "quitGame", "ui_quit");
			Make.Button("QuitCancel", quit.gameObject, quit, "cancel", "ui_cancel");
			// The back key calls show on the quit dialog's DialogManager.
			Make.Add<AndroidBackKeyHandler>("BackKey", root).onPress = Make.Call(quitDialog, "show");

			StoreTab.Build(store);
			MarketingPopup.Build(root);
		}

		/// <summary>
		/// Makes a black sprite under the scene animation object with a half-second alpha tween
		/// from from to to. The tween is always enabled, active decides whether the sprite starts
		/// shown, and onEnd names the manager method called when the tween finishes.
		/// </summary>
		static UITweener Fade(string name, SceneAnimationManager anim, float from, float to, string onEnd, bool active)
		{
			UISprite s = Make.Sprite(name, anim.gameObject, "ui_black");
			TweenAlpha t = Alpha(s.gameObject, from, to, true);
			t.duration = 0.5f;
			t.onFinished.Add(Make.Call(anim, onEnd));
			s.gameObject.SetActive(active);
			return t;
		}

		/// <summary>
		/// No duration is set here, so the banner's four tweens keep the component's default; only
		/// Fade overrides it.
		/// </summary>
		static TweenAlpha Alpha(GameObject go, float from, float to, bool enabled)
		{
			TweenAlpha t = go.AddComponent<TweenAlpha>();
			t.from = from;
			t.to = to;
			t.enabled = enabled;
			return t;
		}
	}
}
