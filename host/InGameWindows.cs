// The InGame scene's windows (WindowManager's eight: tutorial, continue, result, pause, credit, next
// stage, store, life), each with its handler and the labels, sprites and buttons it sets.
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Builds the InGame scene's window set under uiRoot and returns the WindowManager that holds a
	/// reference to each window. Every window is created inactive under the manager's own object
	/// and carries its event handler, and each button is bound by method name to a handler on that
	/// window. The result window comes from Result, which also fills the ResultEventHandler's
	/// display fields and adds a CoinManager beside the windows. The next stage, store and life
	/// windows are left as bare objects.
	/// </summary>
	public static class InGameWindows
	{
		public static WindowManager Build(GameObject uiRoot, MagicianResult result)
		{
			WindowManager wm = Make.Add<WindowManager>("Windows", uiRoot);
			GameObject w = wm.gameObject;

			// The close button calls hideTutorialAndShowPause, and it pairs with the pause
			// window's showTutorial button.
			TutorialEventHandler tutorial = Make.Add<TutorialEventHandler>("TutorialWindow", w, false);
			wm.tutorialWindow = tutorial.gameObject;
			Make.Label("TutorialText", wm.tutorialWindow, "Hold the field to attack. Hold a slot to aim a spell, release to cast.");
			Make.Button("TutorialClose", wm.tutorialWindow, tutorial, "hideTutorialAndShowPause", "ui_btn_close");

			// Two handlers sit on this one object: OneMoreChanceEventHandler serves Continue and
			// GiveUp, and a separate ContinueEventHandler serves Restart.
			wm.continueWindow = Make.Obj("ContinueWindow", w, false);
			OneMoreChanceEventHandler chance = wm.continueWindow.AddComponent<OneMoreChanceEventHandler>();
			Make.Label("ContinueText", wm.continueWindow, "One more chance?");
			Make.Button("Continue", wm.continueWindow, chance, "continueGame", "ui_btn_continue");
			Make.Button("GiveUp", wm.continueWindow, chance, "endGame", "ui_btn_give_up");
			Make.Button("Restart", wm.continueWindow, wm.continueWindow.AddComponent<ContinueEventHandler>(), "restartGame", "ui_btn_restart");

			wm.resultWindow = Result(w, result);

			PauseEventHandler pause = Make.Add<PauseEventHandler>("PauseWindow", w, false);
			wm.pauseWindow = pause.gameObject;
			Make.Label("PauseTitle", wm.pauseWindow, "PAUSE");
			Make.Button("Resume", wm.pauseWindow, pause, "resume", "ui_btn_resume");
			// The two toggle buttons get no sprite argument, and their UIButtons are kept on the
			// handler as bgm and effect.
			pause.bgm = Make.Button("BgmToggle", wm.pauseWindow, pause, "toggleBgm");
			pause.effect = Make.Button("EffectToggle", wm.pauseWindow, pause, "toggleEffect");
			Make.Button("Tutorial", wm.pauseWindow, pause, "showTutorial", "ui_btn_tutorial");
			Make.Button("Lobby", wm.pauseWindow, pause, "goLobby", "ui_btn_lobby");

			CreditEventHandler credit = Make.Add<CreditEventHandler>("CreditWindow", w, false);
			wm.creditWindow = credit.gameObject;
			Make.Label("CreditText", wm.creditWindow, "Thanks for playing");
			Make.Button("CreditClose", wm.creditWindow, credit, "hideCreditAndShowResult", "ui_btn_close");

			// These three windows get no handler, labels or buttons; WindowManager only receives
			// references to them.
			wm.nextStageWindow = Make.Obj("NextStageWindow", w, false);
			wm.storeWindow = Make.Obj("StoreWindow", w, false);
			wm.lifeWindow = Make.Obj("LifeWindow", w, false);
			return wm;
		}

		/// <summary>
		/// Creates the result window inactive under parent and returns its object. Each display
		/// element is made as a child of it and stored on the ResultEventHandler, which also
		/// receives the scene's MagicianResult.
		/// </summary>
		static GameObject Result(GameObject parent, MagicianResult result)
		{
			ResultEventHandler r = Make.Add<ResultEventHandler>("ResultWindow", parent, false);
			GameObject w = r.gameObject;
			r.result = result;
			r.share = w.AddComponent<UniShare>();
			r.brightBG = Make.Sprite("BrightBG", w, "ui_bright_red");
			r.patternBG = Make.Sprite("PatternBG", w, "ui_pattern_bg");
			r.pattern = new[] { Make.Sprite("Pattern1", w, "ui_pattern"), Make.Sprite("Pattern2", w, "ui_pattern") };
			r.dialogBorder = Make.Sprite("Border", w, "ui_dialog_bg_red");
			r.dialogSperator = Make.Sprite("Separator", w, "ui_dialog_separator");
			r.resultLabel = Make.Label("ResultTitle", w);
			r.successGroup = Make.Obj("SuccessGroup", w);
			Make.Label("SuccessText", r.successGroup, "The night is over.");
			r.failGroup = Make.Obj("FailGroup", w);
			Make.Label("FailText", r.failGroup, "The crystal has fallen.");
			r.scoreRolling = Make.Label("CollectedSoul", w).gameObject.AddComponent<QbRollingNumbers>();
			r.bonusSoul = Make.Label("BonusSoul", w);
			r.multiplySoulLabel = Make.Label("MultiplySoul", w);
			r.earnSoul = Make.Label("EarnSoul", w);
			// PreviousSoul is filled once, when the window is built, with the soul count
			// PrefManager holds at that moment.
			r.previousSoulDisplay = Make.Label("PreviousSoul", w, PrefManager.instance.getIntValue("soul").ToString()).gameObject;
			r.currentSoul = Make.Label("CurrentSoul", w);
			r.rewarADSButton = Make.Button("RewardVideo", w, r, "showRewardAd", "ui_btn_video").gameObject;
			r.rewardAnim = Make.Obj("RewardAnim", w, false);
			r.rewardLabel = Make.Label("RewardLabel", r.rewardAnim);
			// Replay and Home both start on the same purple sprite, and their UISprite is kept
			// rather than the button.
			r.replay = Make.Button("Replay", w, r, "restart", "ui_btn_purple").GetComponent<UISprite>();
			r.home = Make.Button("Home", w, r, "goHome", "ui_btn_purple").GetComponent<UISprite>();
			Make.Button("Share", w, r, "shareResult", "ui_btn_share");
			Make.Button("Rank", w, r, "showRank", "ui_btn_rank");
			Make.Button("Achievement", w, r, "showAchievement", "ui_btn_achievement");
			Make.Button("Credit", w, r, "showCredit", "ui_btn_credit");
			Make.Button("CoinReward", w, r, "showCoinRewardAd", "ui_btn_coin");
			// The CoinManager is a sibling of the result window rather than its child, but its one
			// displayed label is a child of the window.
			Make.Add<CoinManager>("CoinManager", parent).displayedLabels = new[] { Make.Label("CoinLabel", w) };
			// Points at Home while the magic screen's guides are still to come (slot 2 locked).
			r.visualGuide = Make.Add<VisualGuide>("ResultGuide", w);
			// PreventTutorialBug and the Pointer sprite both sit on the guide's own object.
			r.visualGuide.gameObject.AddComponent<PreventTutorialBug>();
			Make.Sprite("Pointer", r.visualGuide.gameObject, "ui_click");
			return w;
		}
	}
}
