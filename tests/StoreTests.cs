/*
 * Exercises store purchases from end to end: billing requests that fail or are refused, the
 * rewards each item's success delegate grants, how owned spells and unavailable packs are drawn,
 * and the restore loading window. Store builds a Game that is already on the store tab. Bills
 * counts the billing requests written to the output. Pay runs IapManager's success delegate for an
 * item index directly, so rewards can be checked without any billing approval.
 */
using System.Text.RegularExpressions;
using Host;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
	public class StoreTests
	{
		static Game Store(string language = "English")
		{
			return new Game(language: language).Run("wait 1", "tap StoreTab");
		}

		static int Bills(Game g) { return Regex.Matches(g.Out.ToString(), "Billing: purchase").Count; }

		// The success delegate IapManager holds for an item (the one the last buy handed it).
		static void Pay(int iap) { IapManager.Instance.android[iap].OnPurchaseSuccess.Execute(); }

		[Fact]
		public void UnpaidPurchaseGrantsNothingAndRunsTheFailPath()
		{
			// With no approval, the purchase reaches billing but fails. A failure toast appears,
			// magic15 stays 0 and no spell dialog is left open.
			Game g = Store().Run("tap BlackHoleItem", "tap BuyButton", "wait 0.5");
			Assert.Contains("Billing: purchase magic_black_hole", g.Out.ToString());
			Assert.Contains("ToastLabel: \"Purchase failed..\"", g.Look());
			Assert.Equal(0, g.Pref("magic15"));
			Assert.Null(Shell.Find("MagicDialog", true));

			// A buy tapped right after the failure sends no second billing request, while one
			// tapped three seconds later does.
			g.Run("tap BlackHoleItem", "tap BuyButton");
			Assert.Equal(1, Bills(g));
			g.Run("wait 3", "tap BlackHoleItem", "tap BuyButton");
			Assert.Equal(2, Bills(g));
		}

		[Fact]
		public void ApprovedPurchaseIsRefusedByTheReceiptCheck()
		{
			Game g = Store().Run("tap StarterPack");
			// Billing approves this one purchase, but the receipt check rejects it, so nothing is
			// granted.
			Billing.ApproveNextPurchase = true;
			g.Run("tap BuyButton", "wait 0.5");
			Assert.Contains("PURCHASE FAILED : invalid receipt", g.Out.ToString());
			Assert.Contains("ToastLabel: \"Purchase failed..\"", g.Look());
			Assert.Equal(0, g.Pref("soul"));
			Assert.Equal(0, g.Pref("magic8"));
		}

		[Fact]
		public void ItemRewardPathsGrantWhatTheySay()
		{
			Game g = Store().Run("tap SoulMedium");
			// Tapping the item is enough to give IapManager its delegate, and index 1 grants 60000
			// soul. Later packs add to this running total: starter +5000, Aporia +30000, passive
			// +10000.
			Pay(1);
			Assert.Equal(60000, g.Pref("soul"));

			g.Run("wait 3", "tap StarterPack", "tap BuyButton");
			Pay(3);
			Assert.Equal(65000, g.Pref("soul"));
			Assert.Equal(3, g.Pref("magic8") + g.Pref("magic9") + g.Pref("magic10"));
			// The starter pack sets slot2 and slot3 to -1 and leaves slot4 at -2.
			Assert.Equal(new[] { -1, -1, -2 }, new[] { g.Pref("slot2"), g.Pref("slot3"), g.Pref("slot4") });
			Assert.Equal(1, g.Pref("magic22"));

			g.Run("wait 3", "tap AporiaPack", "tap BuyButton");
			Pay(11);
			Assert.Equal(95000, g.Pref("soul"));
			Assert.Equal(2, g.Pref("magic19") + g.Pref("magic20"));

			g.Run("wait 3", "tap PassivePack", "tap BuyButton");
			Pay(4);
			Assert.Equal(105000, g.Pref("soul"));
			Assert.Equal(5, g.Pref("crystalLevel"));
			Assert.Equal(5, g.Pref("userLevel"));

			g.Run("wait 3", "tap EarthQuakeItem", "tap BuyButton");
			// After paying for the earthquake spell, the item reads SOLD OUT once a second has
			// passed.
			Pay(10);
			g.Run("wait 1");
			Assert.Equal(1, g.Pref("magic21"));
			Assert.Contains("EarthQuakeItem/SoldOut: \"SOLD OUT\"", g.Look());
		}

		[Fact]
		public void IapManagerUnlocksGrantTheirSpells()
		{
			// Pay runs right after start without the store being opened, so the delegates for
			// indexes 8, 19 and 3 already exist. The starter spells land in magic8 to magic10 and
			// leave 17, 19 and 20 at 0.
			Game g = new Game().Run("wait 1");
			Pay(8);
			Assert.Equal(1, g.Pref("magic15"));
			Assert.Equal(1, g.Pref("magic22"));
			Pay(19);
			Assert.Equal(2, g.Pref("magic18") + g.Pref("magic21"));
			Pay(3);
			Assert.Equal(3, g.Pref("magic8") + g.Pref("magic9") + g.Pref("magic10"));
			Assert.Equal(0, g.Pref("magic17") + g.Pref("magic19") + g.Pref("magic20"));
		}

		[Fact]
		public void SpellItemsShowOwnershipAndTheirDialog()
		{
			// In Korean, the owned black hole item is greyed out and sold out, and tapping it
			// opens no dialog. The unowned dragon slave item opens a dialog with a localized name,
			// damage range, type, cool time and price.
			Game g = new Game(language: "Korean").Run("wait 1");
			PrefManager.instance.setIntValue("magic15", 1);
			g.Run("tap StoreTab", "tap BlackHoleItem");
			string look = g.Look();
			Assert.Contains("BlackHoleItem/SoldOut: \"SOLD OUT\"", look);
			Assert.Contains("BlackHoleItem/Icon: [black_hole] rgba(0.3,0.3,0.3,1)", look);
			Assert.DoesNotContain("DragonSlaveItem/SoldOut", look);
			Assert.Null(Shell.Find("MagicDialog", true));

			look = g.Run("tap DragonSlaveItem").Look();
			Assert.Contains("MagicDialog/Name: \"[fb0e00]드래곤 슬레이브\"", look);
			Assert.Contains("MagicDialog/Damage: \"[A5A5A5]400~3600\"", look);
			Assert.Contains("MagicDialog/Type: \"모아 쏘기\"", look);
			Assert.Contains("MagicDialog/CoolTime: \"25\"", look);
			Assert.Contains("MagicDialog/Price: \"2.99\"", look);
			g.Run("tap CloseButton", "wait 0.5");
			Assert.Null(Shell.Find("MagicDialog", true));
		}

		[Fact]
		public void PacksShowWhileAvailableElseNoPackage()
		{
			Game g = Store().Run("tap PassivePack");
			string look = g.Look();
			Assert.Contains("AporiaPack/Icon: [ui_ico_package_00]", look);
			Assert.Contains("StarterPack/Name: \"STARTER PACK\"", look);
			Assert.Contains("PackageDialog/Tag: \"PASSIVE PACK!\"", look);
			g.Run("tap CloseButton", "tap AporiaPack");
			Assert.Contains("AporiaDialog/Name: \"[ABYSSAL VOID] + [WIND FORCE] + [SOUL 30000]\"", g.Look());

			PrefManager p = PrefManager.instance;
			// With slots 2 to 7 at -1 and magic19 owned, both packs read No Package with no
			// countdown. Switching tabs rebuilds the store from the prefs.
			for (int i = 2; i <= 7; i++) p.setIntValue("slot" + i, -1);
			p.setIntValue("magic19", 1);
			look = g.Run("tap HomeTab", "tap StoreTab").Look();
			Assert.Contains("StarterPack/Name: \"No Package\"", look);
			Assert.Contains("AporiaPack/Name: \"No Package\"", look);
			Assert.DoesNotContain("CountDown", look);
			// Setting slot7 back to -2 restores the starter pack without a sold-out mark.
			p.setIntValue("slot7", -2);
			look = g.Run("tap HomeTab", "tap StoreTab").Look();
			Assert.Matches(@"StarterPack/Icon: \[ui_store_starter\]\r?\n", look);
			Assert.DoesNotContain("StarterPack/SoldOut", look);
		}

		[Fact]
		public void RestoreShowsTheLoadingWindowForThreeSeconds()
		{
			Game g = Store();
			// No restore button is shown, so restoreItem is called directly. The loading window is
			// still up at 2.9 seconds and gone by 3.1.
			Assert.Null(Shell.Find("RestoreButton", true));
			Shell.Find("Store", true).GetComponent<StoreEventHandler>().restoreItem();
			g.Run("wait 2.9");
			Assert.NotNull(Shell.Find("LoadingWindow", true));
			g.Run("wait 0.2");
			Assert.Null(Shell.Find("LoadingWindow", true));
		}
	}
}
