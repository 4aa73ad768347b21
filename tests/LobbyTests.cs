/*
 * Checks the lobby scene: stage label text and colour, slot icons, thumbnails, sound, and the
 * buttons for stage choice, start, guide, banner, rank, rating, links, quit, hidden soul and soul
 * helpers. LobbyIn writes prefs between a first run and a second run on the same data folder,
 * optionally in another language. Stage and Thumbs read what the lobby shows.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class LobbyTests
	{
		// A lobby run on prefs saved by a first run ("name", value, ...).
		static Game LobbyIn(string language, params object[] prefs)
		{
			Game g = new Game().Run("wait 1");
			for (int i = 0; i < prefs.Length; i += 2) PrefManager.instance.setIntValue((string)prefs[i], (int)prefs[i + 1]);
			// The language applies only to the second run, the one the test inspects.
			return new Game(data: g.Data, language: language).Run("wait 1");
		}

		static Game Lobby(params object[] prefs) { return LobbyIn("English", prefs); }

		static string Stage(Game g)
		{
			// Returns the label's quoted text followed by its printed colour.
			return Regex.Match(g.Look(), "StageLabel: (.*)").Groups[1].Value;
		}

		static string Thumbs()
		{
			List<string> on = new List<string>();
			// Lists the indices of the thumbnails currently shown, from 0 to Thumbs.Length − 1,
			// joined with commas.
			for (int i = 0; i < LobbyScene.Thumbs.Length; i++) if (Shell.Find("Thumb" + i, true) != null) on.Add(i.ToString());
			return string.Join(",", on);
		}

		static T Get<T>(string name) where T : Component { return Shell.Find(name, false).GetComponent<T>(); }

		[Fact]
		public void StartShowsStageSlotsThumbsAndBgm()
		{
			Game g = new Game().Run("wait 1");
			string look = g.Look();
			// A fresh data folder starts at night 1 with slot 1 holding explosion and slots 2–8
			// locked, and only thumbnail 0 shows.
			Assert.Contains("StageLabel: \"NIGHT 1\" rgba(0.75,0.81,0.84,1)", look);
			Assert.Contains("Slot1: [explosion]", look);
			for (int i = 2; i <= 8; i++) Assert.Contains("Slot" + i + ": [ui_icon_lock]", look);
			Assert.Equal("0", Thumbs());
			AudioSource bgm = SoundManager.instance.bgmAudioSource;
			Assert.True(bgm.isPlaying && !bgm.mute);
			Assert.Equal("bgm_lobby", bgm.clip.name);

			// With bgmOn 0 the lobby music still plays, but muted.
			g = Lobby("bgmOn", 0, "currentStage", 7, "challengeStage", 7);
			Assert.StartsWith("\"NIGHT 7\"", Stage(g));
			Assert.True(SoundManager.instance.bgmAudioSource.isPlaying && SoundManager.instance.bgmAudioSource.mute);
		}

		[Fact]
		public void NextAndPreviousStayWithinChallengeStage()
		{
			Game g = Lobby("challengeStage", 12);
			g.Run("tap PreviousStage");
			// At night 1 the previous button is inactive, so the tap prints a notice instead of
			// changing stage.
			Assert.Contains("PreviousStage is inactive", g.Out.ToString());
			string[] colours = { "rgba(0.75,0.81,0.84,1)", "rgba(0.77,0.39,0.39,1)", "rgba(0.75,0.21,0.21,1)", "rgba(0.58,0.05,0.05,1)", "rgba(0.33,0,0,1)" };
			for (int s = 1; s <= 12; s++) {
				// The colour cycles through five entries by (s − 1) % 5, and every fifth night
				// adds BOSS. For example, s = 5 gives "NIGHT 5 BOSS" in colours[4], and s = 6 goes
				// back to colours[0].
				Assert.Equal("\"NIGHT " + s + (s % 5 == 0 ? " BOSS" : "") + "\" " + colours[(s - 1) % 5], Stage(g));
				g.Run("tap NextStage");
			}
			// The twelfth Next tap finds the button inactive at challengeStage, so currentStage
			// stays at 12.
			Assert.Contains("NextStage is inactive", g.Out.ToString());
			Assert.Equal(12, g.Pref("currentStage"));
			g.Run("tap PreviousStage");
			Assert.Equal(11, g.Pref("currentStage"));
			// Stepping back to 11 makes Next available again.
			Assert.NotNull(Shell.Find("NextStage", true));
		}

		[Fact]
		public void ThumbsFollowBandsAndBossWaves()
		{
			int[] stages = { 5, 6, 10, 11, 16, 20 };
			// Boss nights 5, 10 and 20 add thumbnails 4, 11 and 12. The bands from nights 6, 11
			// and 16 add thumbnails 1, 2 and 3.
			string[] thumbs = { "0,4", "0,1", "0,1,11", "0,1,2", "0,1,2,3", "0,1,2,3,12" };
			Lobby("challengeStage", 20);
			for (int i = 0; i < stages.Length; i++) {
				StageManager.instance.CurrentStage = stages[i];
				// Reloading the lobby and stepping one engine frame redraws the thumbnails for the
				// stage set on StageManager, without a new Game.
				Application.LoadLevel("lobby");
				EngineHost.Frame();
				Assert.Equal(thumbs[i], Thumbs());
			}
			Game g = Lobby("currentStage", 100, "challengeStage", 100);
			// Night 100 is shown as APORIA 1, in its own colour and thumbnail set.
			Assert.Equal("\"APORIA 1\" rgba(0.49,0,0,1)", Stage(g));
			Assert.Equal("0,1,2,3,5,10,12", Thumbs());
		}

		[Fact]
		public void StartNeedsAFilledSlotAndLoadsOnce()
		{
			// slot1 −1 is an empty slot, so start is refused with a toast and the scene stays the
			// lobby. The next lines repeat the check in English.
			Game g = LobbyIn("Korean", "slot1", -1);
			g.Run("tap StartButton");
			Assert.Contains("ToastLabel: \"마법 슬롯이 비어 있습니다\"", g.Look());
			Assert.Equal("lobby", Application.loadedLevelName);
			g = Lobby("slot1", -1).Run("tap StartButton");
			Assert.Contains("ToastLabel: \"magic slot is empty\"", g.Look());

			g = new Game().Run("wait 1");
			// A fresh run shows the guide.
			Assert.NotNull(Shell.Find("LobbyGuide", true));
			AudioSource effects = SoundManager.instance.effectAudioSource;
			int played = effects.playCount;
			lobbyEventHandler lobby = Get<lobbyEventHandler>("Lobby");
			// Two calls in a row play the effect once and load InGame once.
			lobby.goInGameScene();
			lobby.goInGameScene();
			Assert.Equal(played + 1, effects.playCount);
			g.Run("wait 0.1");
			Assert.Equal("InGame", Application.loadedLevelName);
			// Starting from the guide saves didVisualGuide as 1.
			Assert.Equal(1, g.Pref("didVisualGuide"));
		}

		[Fact]
		public void GuideAndNightBannerFollowPrefs()
		{
			// With these prefs the guide is hidden and didVisualGuide becomes 9. playStageAnim 1
			// shows the banner once and is reset to 0, and the boss night shows in the boss
			// colour.
			Game g = Lobby("slot2", -1, "playStageAnim", 1, "currentStage", 5, "challengeStage", 5);
			Assert.Null(Shell.Find("LobbyGuide", true));
			Assert.Equal(9, g.Pref("didVisualGuide"));
			Assert.Equal(0, g.Pref("playStageAnim"));
			Assert.Contains("BannerText: \"NIGHT 5 BOSS\" rgba(0.33,0,0,", g.Look());
			g.Run("wait 3");
			// The banner is gone after 3 s and does not return on the next run, since
			// playStageAnim is now 0.
			Assert.Null(Shell.Find("StageBanner", true));
			new Game(data: g.Data).Run("wait 1");
			Assert.Null(Shell.Find("StageBanner", true));
			g = Lobby("playStageAnim", 1, "currentStage", 100, "challengeStage", 100);
			Assert.Contains("BannerText: \"APORIA 1 BOSS\"", g.Look());
		}

		[Fact]
		public void RankAndAchievementsReachSignIn()
		{
			Game g = new Game().Run("wait 1", "tap RankButton", "tap AchievementButton");
			// Tapping rank signs the local user in before the leaderboard and achievements are
			// shown.
			Assert.True(Social.localUser.authenticated);
			Assert.Contains("Social: show leaderboard " + GameData.LeaderboardId, g.Out.ToString());
			Assert.Contains("Social: show achievements", g.Out.ToString());
		}

		[Fact]
		public void RateDialogOnFourthPlayUntilRated()
		{
			Game g = new Game().Run("wait 1");
			// playTime 4 makes the rate dialog appear between 0.5 and 1.1 s after the lobby loads.
			// didRate is saved as 1 when it shows.
			StaticData.playTime = 4;
			Application.LoadLevel("lobby");
			g.Run("wait 0.5");
			Assert.Null(Shell.Find("RateDialog", true));
			g.Run("wait 0.6");
			Assert.NotNull(Shell.Find("RateDialog", true));
			Assert.Equal(1, g.Pref("didRate"));
			// Rating opens the store page and closes the dialog. Later lobby loads do not show it
			// again.
			g.Run("tap RateButton");
			Assert.Contains("OpenURL market://details?id=com.example.nameHere", g.Out.ToString());
			Assert.Null(Shell.Find("RateDialog", true));
			Application.LoadLevel("lobby");
			g.Run("wait 2");
			Assert.Null(Shell.Find("RateDialog", true));
		}

		[Fact]
		public void LinksShareAndQuitDialog()
		{
			// The commands run in order: store link, social page link, share (screenshot sound,
			// then share), and escape, which opens the quit dialog.
			Game g = new Game().Run("wait 1", "tap RateOrFacebook", "tap FacebookButton", "tap ShareButton", "key escape");
			foreach (string line in new[] { "OpenURL market://details?id=com.example.nameHere", "OpenURL https://www.facebook.com/examplestudio", "Sound: screenShot", "UniShare: take screenshot and share" })
				Assert.Contains(line, g.Out.ToString());
			Assert.NotNull(Shell.Find("QuitDialog", true));
			g.Run("tap QuitCancel");
			Assert.Null(Shell.Find("QuitDialog", true));
			// After the cancel and 2 s, escape reopens the dialog. Quitting prints the quit line
			// and then stops analytics, in that order. Replace removes \r so the check holds with
			// either line ending.
			g.Run("wait 2", "key escape", "tap QuitButton");
			Assert.True(EngineHost.QuitRequested);
			Assert.Contains("Application.Quit\nAnalytics: stop session", g.Out.ToString().Replace("\r", ""));
		}

		[Fact]
		public void HiddenSoulOnceEver()
		{
			Game g = new Game().Run("wait 1");
			// Nine taps pay nothing; the tenth pays 1111 soul and opens a dialog. Later taps, even
			// in a new run on the same data, pay nothing and show no dialog.
			for (int i = 0; i < 9; i++) g.Run("tap Hidden");
			Assert.Equal(0, g.Pref("soul"));
			g.Run("tap Hidden");
			Assert.Equal(1111, g.Pref("soul"));
			Assert.NotNull(Shell.Find("HiddenDialog", true));
			g.Run("tap HiddenOk", "tap Hidden", "tap Hidden");
			Assert.Null(Shell.Find("HiddenDialog", true));
			g = new Game(data: g.Data).Run("wait 1");
			for (int i = 0; i < 10; i++) g.Run("tap Hidden");
			Assert.Equal(1111, g.Pref("soul"));
			Assert.Null(Shell.Find("HiddenDialog", true));
		}

		[Fact]
		public void SoulHelpersPayStageClears()
		{
			int rate = LevelManager.rewardBossRate;
			Game g = Lobby("currentStage", 5, "challengeStage", 5).Run("tap AddThousand");
			// At night 5 AddThousand pays 33 × 5 + 5 × rate.
			Assert.Equal(33 * 5 + 5 * rate, g.Pref("soul"));
			// Zeroes soul so that the AddToStage total is measured on its own.
			PrefManager.instance.setIntValue("soul", 0);
			g.Run("tap AddToStage");
			// Sums the amounts for nights 1 to 5 plus the boss bonus: 30 + 62 + 93 + 128 + 165 =
			// 478, plus 5 × rate.
			Assert.Equal(30 + 31 * 2 + 31 * 3 + 32 * 4 + 33 * 5 + 5 * rate, g.Pref("soul"));
			g = Lobby("currentStage", 50, "challengeStage", 50).Run("tap AddThousand");
			// At night 50 AddThousand pays 60 × 50 + 50 × rate × 2.
			Assert.Equal(60 * 50 + 50 * rate * 2, g.Pref("soul"));
		}
	}
}
