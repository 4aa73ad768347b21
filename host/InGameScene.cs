// The `InGame` scene: layers and cameras, the game manager and its stage banner, the HUD,
// the crystal, the player with slots and spells, the primary-attack field, the sword master, the
// enemies (InGameEnemies) and the windows (InGameWindows). World: 1 unit = 60 px, x -6..6,
// y -10.7..10.7; enemies come in above the top edge and walk down to the crystal's trigger (top y -3).
using UnityEngine;

namespace Host
{
	public static class InGameScene
	{
		/// <summary>
		/// Slot i's press calls SlotSpells[i] on the Player, so slot 1 calls spellFirstMagic. The
		/// order must match the slot loop in BuildPlayer.
		/// </summary>
		static readonly string[] SlotSpells = {
			"spellFirstMagic", "spellSecondMagic", "spellThirdMagic", "spellFourthMagic",
			"spellFifthMagic", "spellSixthMagic", "spellSeventhMagic", "spellEighthMagic"
		};

		public static void Build()
		{
			EngineHost.DeclareLayer("Collision", InGameEnemies.Collision);
			EngineHost.DeclareLayer("CollisionTwo", InGameEnemies.CollisionTwo);
			// Pairs layer 0 with each of the 32 layer indexes, itself included. This is why
			// everything that must touch is placed on layer 8 or 9.
			for (int i = 0; i < 32; i++) EngineHost.IgnoreLayers(0, i);

			// An orthographic size of 10.6667 is the half-height, so the view is about 21.33 units
			// tall; at 60 px a unit that is 1280 px, matching y -10.7 to 10.7.
			Make.Camera("Main Camera", "MainCamera", 10.6667f).gameObject.AddComponent<EZCameraShake.CameraShaker>();
			Camera ui = Make.Camera("UICamera", "Untagged", 1f);
			GameObject uiRoot = Make.Obj("UI Root");
			GameObject hud = Make.Obj("HUD", uiRoot);
			GameObject bars = Make.Obj("HealthBars", uiRoot);
			bars.tag = "EnemyHealthBarRoot";
			EnemyGenerator gen = InGameEnemies.Build(ui, bars);

			GameManager gm = Make.Add<GameManager>("GameManager");
			// The game starts paused.
			gm.gameState = GameState.PAUSE;
			gm.bgm = new AudioClip { name = "inGameBgm" };
			gm.dummyEnemy = Make.Obj("DummyEnemy");
			gm.dummyEnemy.tag = "DummyEnemy";
			gm.dummyEnemy.layer = InGameEnemies.Collision;
			gm.dummyEnemy.AddComponent<DummyEnemy>();
			gm.dummyEnemy.AddComponent<SpriteRenderer>();
			// The dummy is a 1.2×1.2 trigger on the enemy layer; the first visual guide hangs from
			// it.
			Make.Box(gm.dummyEnemy, 1.2f, 1.2f).isTrigger = true;
			StartStageText banner = gm.startStageText = Make.Add<StartStageText>("StageBanner", hud);
			banner.startStage = Make.Obj("StartStage", banner.gameObject, false);
			UISprite bannerBG = Make.Sprite("StageBG", banner.startStage, "ui_stage_bg");
			banner.text = Make.Label("StageText", banner.startStage);
			// All four fades last 0.5 s. The fade-ins start enabled and the fade-outs start
			// disabled.
			banner.bgTween = Fade(bannerBG, 0f, 1f, true);
			banner.bgTweenReverse = Fade(bannerBG, 1f, 0f, false);
			banner.textTween = Fade(banner.text, 0f, 1f, true);
			banner.textTweenReverse = Fade(banner.text, 1f, 0f, false);

			MagicianResult result = Make.Add<MagicianResult>("ResultCollector");
			result.gameObject.tag = "ResultCollector";
			result.enemyGen = gen;
			// The kill label starts as total/total, so 30 enemies show "30/30". The soul label
			// shows the saved soul count.
			int total = StageManager.instance.getEnemyNumber();
			result.scores = new[] {
				new ResultCollector.Score { name = "kill", labels = new[] { Make.Label("KillLabel", hud, total + "/" + total) } },
				new ResultCollector.Score { name = "soul", labels = new[] { Make.Label("SoulLabel", hud, PrefManager.instance.getIntValue("soul").ToString()) } }
			};
			MyWorldPos soulPos = Make.Add<MyWorldPos>("SoulDisplay", hud);
			soulPos.gameObject.tag = "SoulDisplayWolrdPos";
			soulPos.uiCamera = ui;
			soulPos.transform.position = new Vector3(0.4f, 0.9f, 0f);
			Make.Button("PauseButton", hud, gm, "pauseGame", "ui_btn_pause");
			Make.Toast(uiRoot);

			Crystal crystal = Make.Add<Crystal>("Crystal");
			crystal.gameObject.tag = "Crystal";
			crystal.gameObject.layer = InGameEnemies.CollisionTwo;
			// The centre is at y -7 and the box is 8 tall, so the trigger spans y -11 to -3; that
			// top edge is where walking enemies arrive.
			crystal.transform.position = new Vector3(0f, -7f, 0f);
			Make.Box(crystal.gameObject, 12f, 8f).isTrigger = true;
			// The crystal's life bar lives in the HUD, not on the crystal.
			crystal.lifeBar = Make.Add<UISlider>("CrystalLife", hud);

			// The crystal keeps a reference to the same player that the scene builds here.
			Player player = crystal.player = BuildPlayer(hud, gm.dummyEnemy);

			PrimaryMagic primary = Make.Add<PrimaryMagic>("PrimaryMagic");
			primary.crystal = crystal;
			primary.player = player;
			primary.effectGo = Make.Obj("PrimaryEffect", primary.gameObject, false);
			primary.effects = new[] { primary.effectGo.AddComponent<ParticleSystem>() };
			UIEventTrigger field = Make.Trigger("Field", hud, null, null);
			PressingController pressing = field.gameObject.AddComponent<PressingController>();
			pressing.throwEventTo = Make.Call(primary, "fire");
			// Pressing the field goes to PressingController (fingerDown and fingerUp), whose throw
			// event calls PrimaryMagic.fire. onThrow is an empty delegate.
			pressing.onThrow = new EventDelegate();
			field.onPress.Add(Make.Call(pressing, "fingerDown"));
			field.onRelease.Add(Make.Call(pressing, "fingerUp"));

			// The sword master strikes each time its traversal steps to the next enemy (every 2.5 s of
			// play while enemies are on the field).
			GameObject swordRoot = Make.Obj("SwordMasterRoot");
			SwordMaster sword = Make.Add<SwordMaster>("SwordMaster", swordRoot);
			sword.parentObj = swordRoot;
			sword.animator = sword.gameObject.AddComponent<Animator>();
			// The sword master starts at (2.5, -8), beside the player.
			sword.initPos = new Vector2(2.5f, -8f);
			sword.transform.position = sword.initPos;
			ObjectListTraversal traversal = sword.enemyTraversal = Make.Add<ObjectListTraversal>("SwordTarget", swordRoot);
			// With no target, the traversal points at y 20, well above the top edge at 10.7.
			traversal.posIfNoTarget = new Vector3(0f, 20f, 0f);
			traversal.interval = 2.5f;
			traversal.onMoveNextObj = Make.Call(sword, "attack");

			InGameWindows.Build(uiRoot, result);
			// The Android back key and a soft close both pause the game.
			Make.Add<AndroidBackKeyHandler>("BackKey").onPress = Make.Call(gm, "pauseGame");
			LifeCycleEventTrigger life = Make.Add<LifeCycleEventTrigger>("LifeCycle");
			life.eventType = LifeCycleEvent.SOFT_CLOSE;
			life.callBacks = new[] { Make.Call(gm, "pauseGame") };
		}

		/// <summary>
		/// A 0.5 s alpha tween on a widget; `on` sets whether it runs as soon as it is built.
		/// </summary>
		static TweenAlpha Fade(UIWidget w, float from, float to, bool on)
		{
			TweenAlpha t = w.gameObject.AddComponent<TweenAlpha>();
			t.from = from;
			t.to = to;
			t.duration = 0.5f;
			t.enabled = on;
			return t;
		}

		// A guide cursor's move onto slot 1; at its end the guide's loop script takes over.
		static TweenPosition Move(UISprite cursor, EventDelegate onEnd)
		{
			TweenPosition t = cursor.gameObject.AddComponent<TweenPosition>();
			// The cursor moves from (0, 0.3) to (-0.4, -0.8) in 0.5 s, then calls the guide's own
			// handler.
			t.from = new Vector3(0f, 0.3f, 0f);
			t.to = new Vector3(-0.4f, -0.8f, 0f);
			t.duration = 0.5f;
			t.onFinished.Add(onEnd);
			return t;
		}

		// The player, its spells, the eight slot buttons (press aims, release casts), cancel, the
		// charging timer and the tutorial's guides and press countdown.
		static Player BuildPlayer(GameObject hud, GameObject dummy)
		{
			Player player = Make.Add<Player>("Player");
			player.transform.position = new Vector3(0f, -8.5f, 0f);
			player.anim = player.gameObject.AddComponent<Animator>();
			player.allMagicList = InGameSpells.Build(Make.Obj("Spells"));
			// Every slot array has 8 entries indexed like the slots, so slot i's button, sprites,
			// tween, charge animation and spelling object all share index i.
			player.magics = new Magic[8];
			player.magicButton = new UIButton[8];
			player.magicButtonSprites = new UISprite[8];
			player.magicButtonIconSprites = new UISprite[8];
			player.magicButtonScaleTween = new TweenScale[8];
			player.chargeAnim = new UISpriteAnimation[8];
			player.spellingAnim = new GameObject[8];
			GameObject slots = Make.Obj("Slots", hud);
			for (int i = 0; i < 8; i++) {
				UIButton b = player.magicButton[i] = Make.Button("Slot" + (i + 1), slots, null, null, "ui_slot");
				UIEventTrigger t = b.gameObject.AddComponent<UIEventTrigger>();
				t.onPress.Add(Make.Call(player, SlotSpells[i]));
				// Every slot casts through the same fireMagic on release, so the slot chosen on
				// press decides what is cast.
				t.onRelease.Add(Make.Call(player, "fireMagic"));
				player.magicButtonSprites[i] = b.GetComponent<UISprite>();
				player.magicButtonIconSprites[i] = Make.Sprite("Icon", b.gameObject);
				player.magicButtonScaleTween[i] = b.gameObject.AddComponent<TweenScale>();
				// The scale tween is added disabled so it does not play on load.
				player.magicButtonScaleTween[i].enabled = false;
				player.chargeAnim[i] = Make.Add<UISpriteAnimation>("Charge", b.gameObject);
				player.spellingAnim[i] = Make.Obj("Spelling", b.gameObject, false);
			}
			Make.Button("CancelSpell", hud, player, "cancelSpell", "ui_btn_cancel");
			// chargeMagic runs every 0.02 s, which is 50 ticks a second of charging.
			InGameEnemies.Ticker(player.gameObject, 0.02f, Make.Call(player, "chargeMagic"));

			// The first guide stands on the dummy: GameManager hides both when didVisualGuide is not 1.
			GameObject guide1 = Make.Obj("Guide1", dummy);
			// The first guide is a child of the dummy enemy, so it shows and hides with it.
			ChangeSpriteToPressed press = player.firstVisualGuide = guide1.AddComponent<ChangeSpriteToPressed>();
			press.visualGuide = guide1.AddComponent<VisualGuide>();
			press.cursorSprite = Make.Sprite("Cursor", guide1, "ui_click");
			press.moveTween = Move(press.cursorSprite, Make.Call(press, "onMoveComplete"));
			Make.Label("Guide1Text", guide1, "Press and hold the spell.");
			// Guides 2 and 3 start hidden under the HUD.
			player.secondVisualGuide = Make.Obj("Guide2", hud, false);
			SpriteToRelease release = player.secondVisualGuide.AddComponent<SpriteToRelease>();
			release.cursorSprite = Make.Sprite("Cursor", player.secondVisualGuide, "ui_click");
			release.moveTween = Move(release.cursorSprite, Make.Call(release, "onMoveComplete"));
			Make.Label("Guide2Text", player.secondVisualGuide, "Release to cast!");
			player.thirdVisualGuide = Make.Obj("Guide3", hud, false);
			player.thirdVisualGuide.AddComponent<GreatVisualGuide>();
			Make.Label("Guide3Text", player.thirdVisualGuide, "Great!");
			CountDown countDown = player.tutorialButtonPressingCountDown = Make.Add<CountDown>("PressCountDown", hud);
			countDown.label = countDown.gameObject.AddComponent<UILabel>();
			countDown.rollingNumber = countDown.gameObject.AddComponent<QbRollingNumberFloat>();
			countDown.startValue = 1.5f;
			// The tick interval and timeChangedUnit are both 0.02, so the start value of 1.5 spans
			// 75 ticks before onTouchZero moves on to the second tutorial text.
			countDown.timeChangedUnit = 0.02f;
			countDown.onTouchZero = Make.Call(player, "moveSecondTutorialText");
			countDown.timeTicker = InGameEnemies.Ticker(countDown.gameObject, 0.02f, Make.Call(countDown, "count"));
			// Its ticker does not start when enabled, and tickOnlyGameIdle is turned off for it.
			countDown.timeTicker.startOnEnable = false;
			countDown.timeTicker.tickOnlyGameIdle = false;
			return player;
		}
	}
}
