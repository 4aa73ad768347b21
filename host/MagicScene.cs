// The `SelectMultiItem` scene (the magic screen): the eight spell slots, the list of the 22 spells with
// their unlock and upgrade dialogs, the slot unlock dialog and its animation, the passive tab, the way
// back to the lobby.
using DG.Tweening;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Builds the magic screen: eight slot buttons, one list entry per spell in
	/// GameData.SpellNames, the unlock, upgrade and slot dialogs, a chain of tutorial pointers, the
	/// scene fades and the passive tab. SelectItem and EraseItem share the slot buttons and level
	/// labels. Each MagicListItem points back at the same SelectItem, unlock dialog and upgrade
	/// dialog, which are built once for all entries. The public BuyButton, Pop and Effect are also
	/// used by the passive tab's builder.
	/// </summary>
	public static class MagicScene
	{
		public static void Build()
		{
			GameObject root = Make.Obj("MagicScreen");
			// Both the back button and the Android back key call goHome on this
			// CharacterChangeEventHandler.
			CharacterChangeEventHandler home = root.AddComponent<CharacterChangeEventHandler>();
			root.AddComponent<AndroidBackKeyHandler>().onPress = Make.Call(home, "goHome");
			MagicSlotSelector selector = root.AddComponent<MagicSlotSelector>();
			Make.Button("BackButton", root, home, "goHome", "ui_btn_back");

			// The magic screen's part of the first-run tutorial; once slot 2 is open it stays hidden.
			GameObject tutorial = Make.Obj("Tutorial", root);
			tutorial.AddComponent<PreventTutorialBug>();
			GameObject active = Make.Obj("Active", root);
			SelectItem select = Make.Add<SelectItem>("SelectItem", active);
			EraseItem erase = Make.Add<EraseItem>("EraseItem", active);
			GameObject slots = Make.Obj("Slots", active);
			UIButton[] slotButtons = new UIButton[8];
			UILabel[] levels = new UILabel[8];
			UISprite[] slotSprites = new UISprite[8];
			GameObject[] slotObjects = new GameObject[8];
			for (int i = 0; i < 8; i++) {
				// The slot buttons are created without a click target, and the same buttons are
				// handed to both SelectItem and EraseItem below.
				slotButtons[i] = Make.Button("Slot" + (i + 1), slots, null, null);
				slotObjects[i] = slotButtons[i].gameObject;
				// Each slot gets its own DOTweenAnimation, and none of its fields are set here.
				slotObjects[i].AddComponent<DOTweenAnimation>();
				slotSprites[i] = slotObjects[i].GetComponent<UISprite>();
				levels[i] = Make.Label("Level", slotObjects[i]);
			}
			// This value is kept equal to the eight slots built above.
			selector.maxSelection = 8;
			selector.selectionPrefName = "slot";
			selector.slotSprites = slotSprites;
			selector.selectItem = select;

			UnlockDialog unlock = UnlockDialog(root);
			UpgradeDialog upgrade = UpgradeDialog(root);
			GameObject list = Make.Add<MagicList>("MagicList", active).gameObject;
			// n follows GameData.SpellNames, so the list entries, selection marks and indexOfMagic
			// values cover every spell by position.
			int n = GameData.SpellNames.Length;
			GameObject[] items = new GameObject[n], marks = new GameObject[n];
			for (int i = 0; i < n; i++) {
				MagicListItem m = Make.Add<MagicListItem>(GameData.SpellNames[i], list);
				// The tag goes by position, on whichever spell is last in SpellNames; with 22
				// names, that is index 21.
				if (i == n - 1) m.gameObject.tag = "EternalBladeMagicList";
				m.indexOfMagic = i;
				// The button named after the spell's sprite carries the UISprite. items[i] is that
				// button's object, and the hidden Selected mark is its child.
				m.sprite = Make.Button(GameData.SpellSprite(i), m.gameObject, null, null).GetComponent<UISprite>();
				items[i] = m.sprite.gameObject;
				marks[i] = Make.Sprite("Selected", items[i], "ui_icon_selected").gameObject;
				marks[i].SetActive(false);
				m.magicName = Make.Label("Name", m.gameObject, GameData.SpellNames[i]);
				m.lockItem = Make.Sprite("Lock", m.gameObject, "ui_icon_lock").gameObject;
				// The Unlock and Upgrade buttons call methods on the item itself, and their cost
				// labels are children of those buttons.
				m.unlockItem = Make.Button("Unlock", m.gameObject, m, "unlockMagic", "ui_btn_unlock").gameObject;
				m.unlockCostLabel = Make.Label("Cost", m.unlockItem);
				m.upgradeItem = Make.Button("Upgrade", m.gameObject, m, "showUpgradeDialog", "ui_btn_upgrade").gameObject;
				m.upgradeCostLabel = Make.Label("Cost", m.upgradeItem);
				m.specGroup = Make.Obj("Spec", m.gameObject);
				m.magicLevel = Make.Label("Level", m.specGroup);
				m.damage = Make.Label("Damage", m.specGroup);
				m.coolTime = Make.Label("CoolTime", m.specGroup);
				m.magicType = Make.Label("Type", m.specGroup);
				m.unLockDialog = unlock;
				m.upgradeDialog = upgrade;
				m.selectItem = select;
			}

			// SelectItem's targetItem holds the list's sprite buttons, while EraseItem's
			// targetItem holds the slot objects.
			select.targetItem = items;
			select.magicSlots = slotButtons;
			select.magicLevels = levels;
			select.magicSelected = marks;
			select.emptySpriteName = "ui_icon_empty";
			select.slotSprites = slotSprites;
			select.eraseItem = erase;
			select.finalVisualGuide = Guide("FinalGuide", tutorial);
			// The FinalVisualGuideMessage sits on the final guide's object, and its toast is
			// called when that guide is done.
			select.finalVisualGuide.onDone.Add(Make.Call(select.finalVisualGuide.gameObject.AddComponent<FinalVisualGuideMessage>(), "toastFinalMessage"));

			erase.targetItem = slotObjects;
			erase.magicSlots = slotButtons;
			erase.magicLevels = levels;
			erase.emptySpriteName = "ui_icon_empty";
			erase.selectItem = select;
			erase.slotVisualGuide = Guide("SlotGuide", tutorial);
			erase.unlockSlotDialog = SlotDialog(root, select, tutorial);
			// The guide chain: the slot guide shows first; tapping the locked slot ends it and shows the
			// OK guide in the unlock dialog; buying the slot shows the water-shower guide; tapping Water
			// Shower's Unlock ends it and shows the final guide, which ends when a spell is slotted.
			erase.slotVisualGuide.gameObject.SetActive(true);
			// Ending the slot guide calls show on the OK guide inside the slot unlock dialog.
			erase.slotVisualGuide.onDone.Add(Make.Call(erase.unlockSlotDialog.okVisualGuide, "show"));
			VisualGuide water = erase.unlockSlotDialog.selectWaterShowerVisualGuide;
			// The lookup relies on the list entry being named after SpellNames[1] and on its
			// button being named Unlock, as the loop above creates them. A click on that button
			// ends the water-shower guide.
			list.transform.FindChild(GameData.SpellNames[1]).FindChild("Unlock").GetComponent<UIButton>().onClick.Add(Make.Call(water, "doneGuide"));
			water.onDone.Add(Make.Call(select.finalVisualGuide, "show"));

			SceneAnimationManager anim = Make.Add<SceneAnimationManager>("SceneAnim", root);
			// Unlike the lobby's fades, all three fades here start inactive.
			anim.fadeIn = Fade("FadeIn", anim, "onFadeInEnd", 1f, 0f);
			anim.fadeOut = Fade("FadeOut", anim, "onFadeOutEnd", 0f, 1f);
			anim.fadeTab = Fade("FadeTab", anim, "onfadeInTabEnd", 1f, 0f);
			// Loading is an inactive empty object here, with no sprite.
			anim.loading = Make.Obj("Loading", anim.gameObject, false);
			// The passive tab is built after the fades because its sub tab handler needs this
			// SceneAnimationManager.
			MagicPassives.Build(root, active, anim, select);
			Make.Toast(root);
		}

		/// <summary>
		/// Builds the single unlock dialog that every list entry shares; BuyButton fills its
		/// button, icon and label fields through out parameters.
		/// </summary>
		static UnlockDialog UnlockDialog(GameObject root)
		{
			DialogManager d = Make.Dialog("UnlockDialog", root);
			UnlockDialog u = d.gameObject.AddComponent<UnlockDialog>();
			u.dialogManager = d;
			u.tweenReseter = Make.Reseter<TweenReseter>(d.gameObject);
			u.desImg = Make.Sprite("DesImg", d.gameObject);
			u.magicName = Make.Label("Name", d.gameObject);
			u.damage = Make.Label("Damage", d.gameObject);
			u.coolTime = Make.Label("CoolTime", d.gameObject);
			u.magicType = Make.Label("Type", d.gameObject);
			u.description = Make.Label("Description", d.gameObject);
			u.soulCost = Make.Label("SoulCost", d.gameObject);
			BuyButton("UnlockBuy", d.gameObject, u, "buyMagic", "UNLOCK", out u.unlockButton, out u.unlockButtonIcon, out u.unlockButtonText);
			Make.Button("UnlockCancel", d.gameObject, u, "cancel", "ui_btn_cancel");
			return u;
		}

		/// <summary>
		/// The upgrade dialog has an upgrade damage label in place of the cool time and type
		/// labels, and it adds Pop and Effect for feedback on its image.
		/// </summary>
		static UpgradeDialog UpgradeDialog(GameObject root)
		{
			DialogManager d = Make.Dialog("UpgradeDialog", root);
			UpgradeDialog u = d.gameObject.AddComponent<UpgradeDialog>();
			u.dialogManager = d;
			u.tweenReseter = Make.Reseter<TweenReseter>(d.gameObject);
			u.desImg = Make.Sprite("DesImg", d.gameObject);
			u.magicName = Make.Label("Name", d.gameObject);
			u.damage = Make.Label("Damage", d.gameObject);
			u.upgradeDamage = Make.Label("UpgradeDamage", d.gameObject);
			u.description = Make.Label("Description", d.gameObject);
			u.soulCost = Make.Label("SoulCost", d.gameObject);
			BuyButton("UpgradeBuy", d.gameObject, u, "buyMagic", "UPGRADE", out u.upgradeButton, out u.upgradeButtonIcon, out u.upgradeButtonText);
			u.upgradeTween = Pop(u.desImg.gameObject);
			u.upgradeEffect = Effect(d.gameObject);
			Make.Button("UpgradeCancel", d.gameObject, u, "cancel", "ui_btn_cancel");
			return u;
		}

		/// <summary>
		/// Builds two dialogs, an unlock animation dialog and a slot purchase dialog that reaches
		/// it through UnlockAnim, and returns only the second.
		/// </summary>
		static UnlockMagicSlotDialog SlotDialog(GameObject root, SelectItem select, GameObject tutorial)
		{
			DialogManager d = Make.Dialog("UnlockAnimDialog", root);
			UnlockAnimationDialog a = d.gameObject.AddComponent<UnlockAnimationDialog>();
			a.dialogManager = d;
			a.tweenReseter = Make.Reseter<TweenReseter>(d.gameObject);
			a.Lock = Make.Sprite("Lock", d.gameObject, "ui_lock_big").gameObject;
			// The lock drops in each time the dialog opens; when it lands the unlock animation runs.
			TweenScale drop = a.Lock.AddComponent<TweenScale>();
			drop.from = new Vector3(2f, 2f, 1f);
			drop.duration = 0.3f;
			drop.onFinished.Add(Make.Call(a, "onLockShowed"));
			// On each enable, the trigger rewinds the drop and plays it forward again, so a
			// reopened dialog repeats the drop instead of staying at its end.
			LifeCycleEventTrigger onShow = a.Lock.AddComponent<LifeCycleEventTrigger>();
			onShow.eventType = LifeCycleEvent.ENABLE;
			onShow.callBacks = new[] { Make.Call(drop, "ResetToBeginning"), Make.Call(drop, "PlayForward") };
			a.unlockAnim = Make.Sprite("UnlockAnim", d.gameObject, "ui_unlock_anim").gameObject.AddComponent<UISpriteAnimation>();
			a.fadeAnim = Make.Sprite("FadeAnim", d.gameObject, "ui_white").gameObject;
			a.fadeAnim.SetActive(false);
			a.AfterLockAnim = Make.Obj("AfterLock", d.gameObject, false);
			a.unleashed = Make.Label("Unleashed", a.AfterLockAnim);
			Make.Button("UnlockAnimClose", d.gameObject, a, "cancel", "ui_btn_ok");

			// d is reused for the second dialog, while a keeps the first.
			d = Make.Dialog("UnlockSlotDialog", root);
			UnlockMagicSlotDialog s = d.gameObject.AddComponent<UnlockMagicSlotDialog>();
			s.dialogManager = d;
			s.tweenReseter = Make.Reseter<TweenReseter>(d.gameObject);
			s.UnlockAnim = a;
			s.selectSlot = select;
			s.soulCost = Make.Label("SoulCost", d.gameObject);
			BuyButton("SlotUnlockOK", d.gameObject, s, "buySlot", "UNLOCK", out s.unlockButton, out s.unlockButtonIcon, out s.unlockButtonText);
			Make.Button("SlotUnlockCancel", d.gameObject, s, "cancel", "ui_btn_cancel");
			// The OK pointer lives inside the slot dialog, while the water-shower pointer lives
			// under the tutorial object.
			s.okVisualGuide = Guide("OkGuide", d.gameObject);
			s.selectWaterShowerVisualGuide = Guide("WaterShowerGuide", tutorial);
			return s;
		}

		/// <summary>
		/// Makes a buy button with a soul icon and a text label as children and returns all three
		/// through out parameters, so callers can write them straight into their dialog fields.
		/// </summary>
		public static void BuyButton(string name, GameObject parent, MonoBehaviour target, string method, string text,
			out UISprite button, out UISprite icon, out UILabel label)
		{
			button = Make.Button(name, parent, target, method, "ui_btn_buy").GetComponent<UISprite>();
			icon = Make.Sprite("Icon", button.gameObject, "ui_icon_soul");
			label = Make.Label("Text", button.gameObject, text);
		}

		// A pop played by hand after an upgrade (disabled until then).
		public static TweenScale Pop(GameObject go)
		{
			TweenScale t = go.AddComponent<TweenScale>();
			t.from = new Vector3(1.2f, 1.2f, 1f);
			t.duration = 0.3f;
			t.enabled = false;
			return t;
		}

		/// <summary>
		/// Makes a RandomParticleMaker named UpgradeEffect with three inactive particle objects
		/// under it.
		/// </summary>
		public static RandomParticleMaker Effect(GameObject parent)
		{
			RandomParticleMaker r = Make.Add<RandomParticleMaker>("UpgradeEffect", parent);
			r.particles = new GameObject[3];
			for (int i = 0; i < 3; i++) r.particles[i] = Make.Obj("Particle" + (i + 1), r.gameObject, false);
			return r;
		}

		// A tutorial pointer, hidden until the tutorial shows it.
		static VisualGuide Guide(string name, GameObject parent)
		{
			// The pointer sprite is added on the guide object itself.
			VisualGuide g = Make.Add<VisualGuide>(name, parent, false);
			g.gameObject.AddComponent<UISprite>().spriteName = "ui_click";
			return g;
		}

		/// <summary>
		/// The same half-second black fade as the lobby's, except that every fade made here starts
		/// inactive.
		/// </summary>
		static TweenAlpha Fade(string name, SceneAnimationManager anim, string onEnd, float from, float to)
		{
			TweenAlpha t = Make.Sprite(name, anim.gameObject, "ui_black").gameObject.AddComponent<TweenAlpha>();
			t.from = from;
			t.to = to;
			t.duration = 0.5f;
			t.onFinished.Add(Make.Call(anim, onEnd));
			t.gameObject.SetActive(false);
			return t;
		}
	}
}
