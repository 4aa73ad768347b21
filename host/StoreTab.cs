// The lobby's store tab: spell items with their dialog, soul items, the starter, Aporia and passive packs with
// their dialogs, and the restore button with its loading window, wired as the Unity scene held them.
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Every entry is a UIButton whose onClick calls a method on the item script it holds. Spell
	/// items open the shared magic dialog; the starter and passive packs share PackageDialog, and
	/// the Aporia pack has its own dialog.
	/// </summary>
	public static class StoreTab
	{
		// Spells the store sells: magic index, IapManager item, price.
		static readonly int[] Spells = { 14, 16, 17, 18, 19, 20 };
		/// <summary>
		/// These four arrays run in parallel: position i in each one describes a single item, and
		/// the loop goes by Spells.Length. For example, i = 0 gives magic 14, IapManager item 8,
		/// "BlackHoleItem" and 0.99.
		/// </summary>
		static readonly int[] SpellIaps = { 8, 5, 6, 7, 9, 10 };
		static readonly string[] SpellItems = { "BlackHoleItem", "DragonSlaveItem", "HandOfGodItem", "AbyssalVoidItem", "WindForceItem", "EarthQuakeItem" };
		static readonly float[] SpellPrices = { 0.99f, 2.99f, 2.99f, 2.99f, 0.99f, 0.99f };

		public static void Build(GameObject storeTab)
		{
			TabEventHandler tabs = null;
			// The last TabEventHandler found wins. If none exists yet, the magic and Aporia
			// dialogs are left with a null handler, so this must run after the tab handler's
			// object is built.
			foreach (GameObject go in EngineHost.AllObjects()) if (go.GetComponent<TabEventHandler>() != null) tabs = go.GetComponent<TabEventHandler>();

			StoreEventHandler store = Make.Add<StoreEventHandler>("Store", storeTab);
			store.restoreButton = Make.Button("RestoreButton", store.gameObject, store, "restoreItem").gameObject;
			// The loading window starts inactive.
			store.loadingWindow = Make.Add<Loading>("LoadingWindow", store.gameObject, false).gameObject;
			Make.Label("LoadingLabel", store.loadingWindow, "Loading..");

			// The spell dialog; its buy button also closes it, as the package dialogs close themselves.
			DialogManager magicWindow = Dialog("MagicDialog", storeTab, out TweenReseter magicTweens);
			StoreMagicDialog magic = magicWindow.gameObject.AddComponent<StoreMagicDialog>();
			magic.dialogManager = magicWindow;
			magic.tweenReseter = magicTweens;
			magic.tabEventHandler = tabs;
			magic.desImg = Make.Sprite("DesImg", magic.gameObject);
			magic.magicName = Make.Label("Name", magic.gameObject);
			magic.damage = Make.Label("Damage", magic.gameObject);
			magic.coolTime = Make.Label("CoolTime", magic.gameObject);
			magic.magicType = Make.Label("Type", magic.gameObject);
			magic.inappPrice = Make.Label("Price", magic.gameObject);
			magic.description = Make.Label("Description", magic.gameObject);
			// The buy button's onClick holds buyMagic first and then cancel, so the purchase call
			// runs before the dialog closes.
			Make.Button("BuyButton", magic.gameObject, magic, "buyMagic").onClick.Add(Make.Call(magic, "cancel"));
			Make.Button("CloseButton", magic.gameObject, magic, "cancel");

			PackageDialogManager package = Package<PackageDialogManager>("PackageDialog", storeTab);
			AporiaPackageDialogManager aporia = Package<AporiaPackageDialogManager>("AporiaDialog", storeTab);
			aporia.tabEventHandler = tabs;

			for (int i = 0; i < Spells.Length; i++) {
				int index = Spells[i];
				StoreItem item = Item<StoreItem>(SpellItems[i], storeTab, "showInappItemDialog");
				item.index = index;
				item.indexOfIap = SpellIaps[i];
				item.itemPrice = SpellPrices[i];
				item.storeDialog = magic;
				item.icon = Make.Sprite("Icon", item.gameObject, GameData.SpellSprite(index));
				item.magicName = Make.Label("Name", item.gameObject, GameData.SpellNames[index]);
				// The invariant culture keeps the decimal point, so 2.99f prints as "$2.99".
				item.inappLabel = Make.Label("Price", item.gameObject, "$" + SpellPrices[i].ToString(System.Globalization.CultureInfo.InvariantCulture));
				item.soldOut = Make.Label("SoldOut", item.gameObject, "SOLD OUT").gameObject;
			}

			// The soul items use IapManager items 0 to 2 in order. For example, i = 1 gives
			// SoulMedium, 60000 souls, "60000 SOUL" and "$4.99".
			string[] soulNames = { "SoulSmall", "SoulMedium", "SoulLarge" }, soulPrices = { "$0.99", "$4.99", "$9.99" };
			int[] souls = { 10000, 60000, 150000 };
			for (int i = 0; i < 3; i++) {
				SoulStoreItem soul = Item<SoulStoreItem>(soulNames[i], storeTab, "buyItem");
				soul.indexOfIap = i;
				soul.rewardSoul = souls[i];
				// These labels are not stored on the item, unlike the spell entries.
				Make.Label("Name", soul.gameObject, souls[i] + " SOUL");
				Make.Label("Price", soul.gameObject, soulPrices[i]);
			}

			StarterPackageStoreItem starter = Item<StarterPackageStoreItem>("StarterPack", storeTab, "showInappItemDialog");
			starter.indexOfIap = 3;
			starter.rewardSoul = 5000;
			starter.packageDialog = package;
			starter.icon = Make.Sprite("Icon", starter.gameObject, "ui_store_starter");
			starter.magicName = Make.Label("Name", starter.gameObject, "STARTER PACK");
			starter.inappLabel = Make.Label("Price", starter.gameObject, "$1.99");
			starter.soldOut = Make.Label("SoldOut", starter.gameObject, "SOLD OUT").gameObject;

			PackageStoreItem pack = Item<PackageStoreItem>("AporiaPack", storeTab, "showInappItemDialog");
			pack.indexOfIap = 11;
			pack.rewardSoul = 30000;
			pack.packageDialog = aporia;
			// The pack and its dialog point at each other.
			aporia.packageStoreItem = pack;
			pack.icon = Make.Sprite("Icon", pack.gameObject, "ui_ico_package_00");
			pack.magicName = Make.Label("Name", pack.gameObject, "APORIA PACK");
			pack.inappLabel = Make.Label("Price", pack.gameObject, "$4.99");
			pack.soldOut = Make.Label("SoldOut", pack.gameObject, "SOLD OUT").gameObject;
			CountDown count = Make.Add<CountDown>("CountDown", pack.gameObject);
			pack.CountDown = count.gameObject;
			count.label = count.gameObject.AddComponent<UILabel>();
			count.label.text = "60.00";
			// The countdown starts from startValue, while the label text "60.00" is set
			// separately.
			count.currentTime = count.startValue;
			count.rollingNumber = count.gameObject.AddComponent<QbRollingNumberFloat>();
			// The ticker calls count.count at each timeChangedUnit; tickOnlyGameIdle is cleared
			// afterwards, overriding whatever Ticker set.
			count.timeTicker = InGameEnemies.Ticker(count.gameObject, count.timeChangedUnit, Make.Call(count, "count"));
			count.timeTicker.tickOnlyGameIdle = false;

			PassivePackageStoreItem passive = Item<PassivePackageStoreItem>("PassivePack", storeTab, "showInappItemDialog");
			passive.indexOfIap = 4;
			passive.rewardSoul = 10000;
			passive.rewardLevel = 5;
			passive.packageDialog = package;
			// The passive pack's sprite and labels are not stored on the item, unlike the starter
			// and Aporia packs.
			Make.Sprite("Icon", passive.gameObject, "ui_store_passive");
			Make.Label("Name", passive.gameObject, "PASSIVE PACK");
			Make.Label("Price", passive.gameObject, "$2.99");
		}

		// A tappable store entry holding its item script.
		static T Item<T>(string name, GameObject parent, string method) where T : MonoBehaviour
		{
			// The button is made with no target, so Make.Button adds no delegate. The item's
			// method is added only once the item component exists, since the delegate targets it.
			UIButton button = Make.Button(name, parent, null, null, "ui_store_item");
			T item = button.gameObject.AddComponent<T>();
			button.onClick.Add(Make.Call(item, method));
			return item;
		}

		static DialogManager Dialog(string name, GameObject parent, out TweenReseter tweens)
		{
			DialogManager dialog = Make.Dialog(name, parent);
			// TweenReseter fits the DoTweenReseter constraint of Make.Reseter, so it gets one
			// DOTweenAnimation on the dialog object.
			tweens = Make.Reseter<TweenReseter>(dialog.gameObject);
			return dialog;
		}

		static T Package<T>(string name, GameObject parent) where T : PackageDialogManager
		{
			DialogManager window = Dialog(name, parent, out TweenReseter tweens);
			T dialog = window.gameObject.AddComponent<T>();
			dialog.dialogManager = window;
			dialog.tweenReseter = tweens;
			dialog.icon = Make.Sprite("Icon", dialog.gameObject);
			dialog.packageName = Make.Label("Name", dialog.gameObject);
			dialog.packageTag = Make.Label("Tag", dialog.gameObject);
			dialog.inappPrice = Make.Label("Price", dialog.gameObject);
			// Unlike the magic dialog, this buy button only calls buyMagic and adds no cancel.
			Make.Button("BuyButton", dialog.gameObject, dialog, "buyMagic");
			Make.Button("CloseButton", dialog.gameObject, dialog, "cancel");
			return dialog;
		}
	}

	// What the start scene wires to a failed purchase: a toast on the current screen.
	public class PurchaseFailToast : MonoBehaviour
	{
		public void show()
		{
			ToastMessenger.instance.toast("Purchase failed..", "inputWrong");
		}
	}
}
