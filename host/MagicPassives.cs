// The magic screen's sub tabs (active spells / passives) and the passive tab: nine passives upgraded
// for souls, with their names, descriptions and sprites from GameData.
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Builds the magic screen's passive tab and the sub tab bar that switches between it and the
	/// active tab. Build creates the passive tab inactive and fills its PassiveManager with
	/// GameData's passive texts and one button per key. It reuses MagicScene's Pop and Effect for
	/// the upgrade feedback. The SubTabEventHandler then gets both tabs, the scene animation and
	/// the SelectItem.
	/// </summary>
	public static class MagicPassives
	{
		/// <summary>
		/// This order fixes both the button fields assigned below by index and each button's
		/// handler method, built as on plus key plus Selected; for example, Keys[3] gives
		/// FirePassive, which calls onFireSelected.
		/// </summary>
		static readonly string[] Keys = { "Crystal", "Primary", "SwordMaster", "Fire", "Ice", "Poison", "Dark", "Lightning", "SoulPlus" };

		public static void Build(GameObject root, GameObject active, SceneAnimationManager anim, SelectItem select)
		{
			GameObject tab = Make.Obj("Passive", root, false);
			PassiveManager p = tab.AddComponent<PassiveManager>();
			p.tweenReseter = Make.Reseter<TweenReseter>(tab);
			p.passiveName = GameData.PassiveNames;
			p.description = GameData.PassiveDescriptions;
			p.descriptionSpriteName = GameData.PassiveSprites;
			UIButton[] b = new UIButton[Keys.Length];
			for (int i = 0; i < b.Length; i++)
				b[i] = Make.Button(Keys[i] + "Passive", tab, p, "on" + Keys[i] + "Selected", "ui_btn_passive_no_focus");
			// These indices must follow Keys, from b[0] for Crystal to b[8] for SoulPlus.
			p.crystalButton = b[0];
			p.primaryButton = b[1];
			p.swordMasterButton = b[2];
			p.fireButton = b[3];
			p.iceButton = b[4];
			p.poisonButton = b[5];
			p.darkButton = b[6];
			p.lightningButton = b[7];
			p.soulPlusButton = b[8];
			p.sprite = Make.Sprite("Sprite", tab);
			p.nameLabel = Make.Label("Name", tab);
			p.currLevelLabel = Make.Label("Level", tab);
			p.currentLabel = Make.Label("Current", tab);
			p.afterLabel = Make.Label("After", tab);
			p.descriptionLabel = Make.Label("Description", tab);
			p.soulCostLabel = Make.Label("SoulCost", tab);
			UIButton up = Make.Button("PassiveUpgrade", tab, p, "upgradePassive", "ui_btn_upgrade");
			p.upgradeButton = up.gameObject;
			p.upgradeButtonSprite = up.GetComponent<UISprite>();
			p.upgradeButtonText = Make.Label("Text", up.gameObject, "UPGRADE");
			p.upgradeTween = MagicScene.Pop(p.sprite.gameObject);
			p.upgradeEffect = MagicScene.Effect(tab);

			SubTabEventHandler tabs = Make.Add<SubTabEventHandler>("Tabs", root);
			tabs.activeTab = new[] { active };
			tabs.passiveTab = new[] { tab };
			tabs.sceneAnim = anim;
			tabs.selecItem = select;
			// The active tab button is built with the normal sprite and the passive tab button
			// with the pressed one. Only the passive blur starts hidden.
			tabs.active = Make.Button("ActiveTab", tabs.gameObject, tabs, "showActiveTab", "ui_magic_tab_normal");
			tabs.passive = Make.Button("PassiveTab", tabs.gameObject, tabs, "showPassiveTab", "ui_magic_tab_pressed");
			tabs.activeLabel = Make.Label("Label", tabs.active.gameObject, "ACTIVE");
			tabs.activeLabel.color = new Color(0, 202f / 255f, 0.76f);
			tabs.passiveLabel = Make.Label("Label", tabs.passive.gameObject, "PASSIVE");
			tabs.passiveLabel.color = new Color(74 / 255f, 100 / 255f, 125 / 255f);
			tabs.activeBlur = Make.Sprite("ActiveBlur", tabs.gameObject, "ui_magic_tab_blur").gameObject;
			tabs.passiveBlur = Make.Sprite("PassiveBlur", tabs.gameObject, "ui_magic_tab_blur").gameObject;
			tabs.passiveBlur.SetActive(false);
		}
	}
}
