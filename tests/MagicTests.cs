/*
 * Exercises the magic screen opened from the lobby: filling and clearing slots, buying slots,
 * unlocking and upgrading spells, passive upgrades, and Korean text. Magic sets the soul pref
 * after the lobby has loaded, then taps MagicButton. The helpers read label text and sprite names
 * of shown objects by path. Several tests end with a new Game on the same data folder to confirm
 * that slots, levels and soul were saved.
 */
using System;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MagicTests
	{
		static Game Magic(int soul, string language = "English", string data = null)
		{
			Game g = new Game(language: language, data: data).Run("wait 1");
			PrefManager.instance.setIntValue("soul", soul);
			return g.Run("tap MagicButton", "wait 1");
		}

		static UILabel Label(string path) { return Shell.Find(path, true).GetComponent<UILabel>(); }
		static string Text(string path) { return Label(path).text; }
		static string Sprite(string path) { return Shell.Find(path, true).GetComponent<UISprite>().spriteName; }

		[Fact]
		public void SlotsTakeOwnedSpellsAndOpenForSouls()
		{
			Game g = new Game().Run("wait 1");
			PrefManager.instance.setIntValue("didVisualGuide", 9);
			// Slot 1 starts holding explosion (index 0), so tapping explosion takes it out and
			// slot1 becomes −1, shown as ui_icon_empty.
			g = Magic(50, data: g.Data).Run("tap explosion");
			Assert.Equal(-1, g.Pref("slot1"));
			Assert.Equal("ui_icon_empty", Sprite("Slot1"));
			Assert.Null(Shell.Find("explosion/Selected", true));
			// water_shower is not owned yet (magic2 is unset), so its tap changes nothing, and
			// explosion fills slot 1 with 0 again.
			g.Run("tap water_shower", "tap explosion");
			Assert.Equal(0, g.Pref("slot1"));
			Assert.Equal("explosion", Sprite("Slot1"));
			Assert.Equal("LV 1", Text("Slot1/Level"));
			Assert.NotNull(Shell.Find("explosion/Selected", true));
			// Tapping a filled slot empties it.
			g.Run("tap Slot1");
			Assert.Equal(-1, g.Pref("slot1"));

			g.Run("tap Slot2");
			// Slot 2 is locked (−2) and costs 100. With 50 soul, OK shows a toast and the slot
			// stays locked.
			Assert.Equal("100", Text("UnlockSlotDialog/SoulCost"));
			g.Run("tap SlotUnlockOK");
			Assert.Equal("Not enough soul..", Text("ToastLabel"));
			Assert.Equal(-2, g.Pref("slot2"));
			PrefManager.instance.setIntValue("soul", 150);
			// With 150 soul the unlock takes 100 (150 → 50) and the slot becomes empty (−1). After
			// the 4 s animation the text names the 2nd darkness and the lock image is gone.
			g.Run("tap SlotUnlockOK", "wait 4");
			Assert.Equal(50, g.Pref("soul"));
			Assert.Equal(-1, g.Pref("slot2"));
			Assert.Equal("ui_icon_empty", Sprite("Slot2"));
			Assert.Equal("The 2nd darkness has been unleashed..", Text("Unleashed"));
			Assert.Null(Shell.Find("UnlockAnimDialog/Lock", true));
			g.Run("tap UnlockAnimClose", "wait 1");
			// With magic2 set, each tap fills the first empty slot, so water shower (1) goes to
			// slot 1 and explosion (0) to slot 2.
			PrefManager.instance.setIntValue("magic2", 1);
			g.Run("tap water_shower", "tap explosion");
			Assert.Equal(1, g.Pref("slot1"));
			Assert.Equal(0, g.Pref("slot2"));
			string run = g.Out.ToString();
			// The scene name must appear in the output, or Substring(−1) throws. Only output from
			// that point on is checked.
			Assert.DoesNotContain("Exception", run.Substring(run.IndexOf("scene SelectMultiItem")));
			g.Run("tap BackButton", "wait 1");
			Assert.Equal("water_shower", Sprite("HomePanel/Slots/Slot1"));
			// The lobby slots show the new order, and slot 3 stays locked.
			Assert.Equal("explosion", Sprite("HomePanel/Slots/Slot2"));
			Assert.Equal("ui_icon_lock", Sprite("HomePanel/Slots/Slot3"));

			g = new Game(data: g.Data).Run("wait 1");
			Assert.Equal(1, g.Pref("slot1"));
			Assert.Equal(0, g.Pref("slot2"));
			Assert.Equal(50, g.Pref("soul"));
		}

		[Fact]
		public void SlotPriceFollowsOpenedSlots()
		{
			Game g = Magic(100000);
			int[] prices = { 100, 200, 600, 1200, 3600, 7200, 15000 };
			for (int open = 1; open <= 7; open++) {
				// Slots 1 to open are empty (−1) and the rest are locked. Tapping the next locked
				// slot shows its price; for example, open = 3 shows 600 for Slot4.
				for (int i = 1; i <= 8; i++) PrefManager.instance.setIntValue("slot" + i, i <= open ? -1 : -2);
				g.Run("tap Slot" + (open + 1));
				Assert.Equal(prices[open - 1].ToString(), Text("UnlockSlotDialog/SoulCost"));
				g.Run("tap SlotUnlockCancel", "wait 0.5");
			}
			// The loop left slots 1–7 open, so Slot8 costs 15000. Buying it opens every slot and
			// reports the all-slots achievement.
			g.Run("tap Slot8", "tap SlotUnlockOK", "wait 4");
			Assert.Equal("The 8th darkness has been unleashed..", Text("Unleashed"));
			Assert.Equal(100000 - 15000, g.Pref("soul"));
			Assert.Contains("Social: ReportProgress achievement_all_slots_unlocked 100", g.Out.ToString());
		}

		[Fact]
		public void SpellsUnlockAndUpgradeForSouls()
		{
			// 250 soul is under the 300 unlock price, so the first buy fails and magic2 stays 0.
			Game g = Magic(250).Run("tap Water Shower/Unlock");
			Assert.Equal("[9FA7FF]Water Shower", Text("UnlockDialog/Name"));
			Assert.Equal("English", Label("UnlockDialog/Name").trueTypeFont.name);
			Assert.Equal("[A5A5A5][9FA7FF]300", Text("UnlockDialog/Damage"));
			Assert.Equal("SINGLE SHAPE", Text("UnlockDialog/Type"));
			Assert.Equal("300", Text("UnlockDialog/SoulCost"));
			g.Run("tap UnlockBuy");
			Assert.Equal("Not enough soul..", Text("ToastLabel"));
			Assert.Equal(0, g.Pref("magic2"));

			PrefManager.instance.setIntValue("soul", 1000);
			g.Run("tap UnlockBuy");
			Assert.Equal("Water Shower is unlocked..", Text("ToastLabel"));
			// 1000 − 300 = 700. The unlock sets magic2 to level 1 and magic22 to 1 as well.
			Assert.Equal(700, g.Pref("soul"));
			Assert.Equal(1, g.Pref("magic2"));
			Assert.Equal(1, g.Pref("magic22"));
			Assert.Null(Shell.Find("UnlockDialog", true));
			Assert.Equal("200", Text("Water Shower/Upgrade/Cost"));
			Assert.NotNull(Shell.Find("Eternal Blade/Upgrade", true));
			g.Run("wait 1.5");
			// 1.5 s after the unlock, a toast announces that Eternal Blade is now available.
			Assert.Equal("Eternal Blade has been unleashed..", Text("ToastLabel"));

			g.Run("tap Water Shower/Upgrade");
			// Level 1 → 2 raises damage from 300 to 315 and costs 200 (700 → 500). The next cost
			// is 400, which matches 200 × level in this test (9 → 1800, 10 → 2000).
			Assert.Equal("[A5A5A5][9FA7FF]300", Text("UpgradeDialog/Damage"));
			Assert.Equal("[A5A5A5][9FA7FF]315", Text("UpgradeDialog/UpgradeDamage"));
			g.Run("tap UpgradeBuy");
			Assert.Equal(500, g.Pref("soul"));
			Assert.Equal(2, g.Pref("magic2"));
			Assert.Equal("400", Text("UpgradeDialog/SoulCost"));
			Assert.Equal("[A5A5A5][9FA7FF]315", Text("UpgradeDialog/Damage"));
			Assert.Equal("LV 2", Text("Water Shower/Spec/Level"));
			Assert.DoesNotContain("achievement_master_of_magic", g.Out.ToString());

			PrefManager.instance.setIntValue("magic2", 9);
			PrefManager.instance.setIntValue("soul", 1800);
			// syncData reloads the spell data from the prefs just set, so the reopened dialog
			// shows the level 9 cost.
			GameDataManager.instance.syncData();
			g.Run("tap UpgradeCancel", "wait 0.5", "tap Water Shower/Upgrade");
			Assert.Equal("1800", Text("UpgradeDialog/SoulCost"));
			// The first buy reaches level 10 and spends all 1800. The second buy fails with the
			// toast, and level 10 reports the master achievement.
			g.Run("tap UpgradeBuy", "tap UpgradeBuy");
			Assert.Equal(10, g.Pref("magic2"));
			Assert.Equal(0, g.Pref("soul"));
			Assert.Equal("Not enough soul..", Text("ToastLabel"));
			Assert.Contains("Social: ReportProgress achievement_master_of_magic 100", g.Out.ToString());

			g = new Game(data: g.Data).Run("wait 1");
			Assert.Equal(10, g.Pref("magic2"));
			Assert.Equal(2000, GameDataManager.instance.magicInfos[1].cost);
		}

		[Fact]
		public void PassivesUpgradeForSouls()
		{
			Game g = Magic(100000).Run("tap PassiveTab", "wait 1");
			GameDataManager d = GameDataManager.instance;
			string[] keys = { "Crystal", "Primary", "SwordMaster", "Fire", "Ice", "Poison", "Dark", "Lightning", "SoulPlus" };
			Func<int>[] values = { () => d.crystalLife, () => d.primaryAttackDamage, () => d.swordMasterDamage, () => d.fireMagicPercent,
				() => d.iceMagicPercent, () => d.poisonMagicPercent, () => d.darkMagicPercent, () => d.lightningMagicPercent, () => d.soulGatherPercent };
			int[] steps = { 200, 30, 40, 5, 5, 5, 5, 5, 5 };
			for (int i = 0; i < keys.Length; i++) {
				// The first three passives show flat values; the other six show percentages.
				string unit = i >= 3 ? "%" : "";
				int before = values[i]();
				g.Run("tap " + keys[i] + "Passive");
				Assert.Equal("LV 0", Text("Passive/Level"));
				Assert.Equal("190", Text("Passive/SoulCost"));
				Assert.Equal(before + unit, Text("Passive/Current"));
				Assert.Equal(before + steps[i] + unit, Text("Passive/After"));
				// Two upgrades per passive spend 380 in all, so nine passives cost 9 × 380. The
				// cost shown at LV 2 is 380.
				g.Run("tap PassiveUpgrade", "tap PassiveUpgrade");
				Assert.Equal(before + 2 * steps[i], values[i]());
				Assert.Equal("LV 2", Text("Passive/Level"));
				Assert.Equal("380", Text("Passive/SoulCost"));
			}
			Assert.Equal(100000 - 9 * 380, g.Pref("soul"));
			Assert.Equal("Soul Gather is upgraded..", Text("ToastLabel"));

			// 379 is one short of the next 380 cost, so the level stays at 2.
			PrefManager.instance.setIntValue("soul", 379);
			g.Run("tap PassiveUpgrade");
			Assert.Equal("Not enough soul..", Text("ToastLabel"));
			Assert.Equal(2, g.Pref("soulGatherLevel"));
			g = new Game(data: g.Data).Run("wait 1");
			Assert.Equal(2, g.Pref("magicTypePassiveDark"));
			// 1400 after two steps of 200 means the crystal life started at 1000, and the new run
			// reads the saved levels.
			Assert.Equal(1400, GameDataManager.instance.crystalLife);
		}

		[Fact]
		public void KoreanNamesShapesAndSlotText()
		{
			// In Korean, the unlock dialog, the spell type labels and the slot unlock text switch
			// to Korean text and the Korean font.
			Game g = Magic(1000, "Korean").Run("tap Poison Spear/Unlock");
			Assert.Equal("[6ba03a]포이즌 스피어", Text("UnlockDialog/Name"));
			Assert.Equal("화살형", Text("UnlockDialog/Type"));
			Assert.Equal("Korean", Label("UnlockDialog/Type").trueTypeFont.name);
			Assert.Equal("단일 범위", Text("Explosion/Spec/Type"));
			Assert.Equal("Korean", Label("Explosion/Spec/Type").trueTypeFont.name);
			g.Run("tap UnlockCancel", "wait 0.5", "tap Slot2", "tap SlotUnlockOK", "wait 4");
			Assert.Equal("두번 째 암흑이 해방되었습니다", Text("Unleashed"));
		}
	}
}
