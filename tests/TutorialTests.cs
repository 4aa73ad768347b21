/*
 * Follows the first-run guides: the casting tutorial on the first stage, and the magic-screen
 * guides that walk through unlocking slot 2 and buying Water Shower. It also shows how a
 * didVisualGuide value of 9 keeps both quiet for a returning player. Shown looks for a live object
 * by name through Shell.Find.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TutorialTests
	{
		static bool Shown(string name) { return Shell.Find(name, true) != null; }

		[Fact]
		public void FirstStageWaitsForTheTutorialCastThenStarts()
		{
			Game g = new Game().Run("wait 1");
			Assert.True(Shown("LobbyGuide"));
			g.Run("tap StartButton", "wait 2");
			Assert.Equal(1, g.Pref("didVisualGuide"));
			Assert.True(Shown("DummyEnemy") && Shown("Guide1/Cursor"));
			Assert.Contains("Guide1/Cursor: [ui_press_and_hold]", g.Look());
			// A half-second press does not move past Guide1 or change didVisualGuide. Holding for
			// 1.6 seconds reaches Guide2, and releasing casts at the dummy, removes it, shows
			// Guide3 and sets didVisualGuide to 3.
			g.Run("press Slot1", "wait 0.5", "release Slot1", "wait 0.1");
			Assert.True(Shown("Guide1") && !Shown("Guide2"));
			Assert.Equal(1, g.Pref("didVisualGuide"));
			g.Run("press Slot1", "wait 1.6");
			Assert.True(Shown("Guide2") && !Shown("Guide1"));
			g.Run("release Slot1", "wait 0.5");
			Assert.True(Shown("Guide3") && !Shown("Guide2") && !Shown("DummyEnemy"));
			Assert.Equal(3, g.Pref("didVisualGuide"));
			Assert.False(GameManager.instance.isGameStateIdle());
			// The game stays non-idle while Guide3 shows. After 2.5 seconds the guide is gone and
			// the state is idle, and three seconds later the first enemy spawns.
			g.Run("wait 2.5");
			Assert.False(Shown("Guide3"));
			Assert.True(GameManager.instance.isGameStateIdle());
			g.Run("wait 3");
			Assert.True(Shown("EnemyPrimary(Clone)"));
			Assert.DoesNotContain("Exception", g.Out.ToString());
		}

		[Fact]
		public void MagicScreenGuidesLeadToTheSecondSlotAndWaterShower()
		{
			Game g = new Game().Run("wait 1");
			PrefManager.instance.setIntValue("soul", 400);
			g.Run("tap MagicButton", "wait 1");
			Assert.True(Shown("Tutorial/SlotGuide") && !Shown("OkGuide"));
			g.Run("tap Slot2");
			Assert.True(Shown("UnlockSlotDialog/OkGuide") && !Shown("SlotGuide"));
			g.Run("tap SlotUnlockOK", "wait 4", "tap UnlockAnimClose", "wait 1");
			Assert.True(Shown("WaterShowerGuide") && !Shown("OkGuide"));
			g.Run("tap Water Shower/Unlock");
			Assert.True(Shown("FinalGuide") && !Shown("WaterShowerGuide"));
			g.Run("tap UnlockBuy", "wait 1", "tap water_shower");
			Assert.False(Shown("FinalGuide"));
			Assert.Equal(1, g.Pref("slot2"));
			Assert.Contains("ToastLabel: \"Great job! Now Enjoy darkness!!\"", g.Look());

			// A new Game on the same data opens the magic screen without a Tutorial object, so the
			// finished guide does not repeat.
			g = new Game(data: g.Data).Run("wait 1", "tap MagicButton", "wait 1");
			Assert.False(Shown("Tutorial"));
		}

		[Fact]
		public void HiddenGuidesStayQuietForAReturningPlayer()
		{
			Game g = new Game().Run("wait 1");
			// With didVisualGuide at 9 and slot2 already at -1, slot 3 can be unlocked and Water
			// Shower bought without the congratulation toast.
			PrefManager.instance.setIntValue("didVisualGuide", 9);
			PrefManager.instance.setIntValue("slot2", -1);
			PrefManager.instance.setIntValue("soul", 5000);
			g.Run("tap MagicButton", "wait 1", "tap Slot3", "tap SlotUnlockOK", "wait 4", "tap UnlockAnimClose", "wait 1",
				"tap Water Shower/Unlock", "wait 0.5", "tap UnlockBuy", "wait 1", "tap water_shower", "wait 0.5");
			Assert.Equal(1, g.Pref("magic2"));
			Assert.DoesNotContain("Great job", g.Look());
		}

		[Fact]
		public void BegunOrSkippedTutorialLeavesTheStageToStartByItself()
		{
			Game g = new Game().Run("wait 1");
			PrefManager.instance.setIntValue("didVisualGuide", 1);
			// Restarting with didVisualGuide at 1 turns it into 9 and skips the lobby guide.
			g = new Game(data: g.Data).Run("wait 1");
			Assert.Equal(9, g.Pref("didVisualGuide"));
			Assert.False(Shown("LobbyGuide"));
			g.Run("tap StartButton", "wait 0.1");
			Assert.Equal("InGame", Application.loadedLevelName);
			Assert.False(Shown("DummyEnemy") || Shown("Guide1"));
			// Without the tutorial, the stage turns idle on its own: it is not idle 3.4 seconds
			// after the start tap but is by 3.6.
			g.Run("wait 3.3");
			Assert.False(GameManager.instance.isGameStateIdle());
			g.Run("wait 0.2");
			Assert.True(GameManager.instance.isGameStateIdle());
		}
	}
}
