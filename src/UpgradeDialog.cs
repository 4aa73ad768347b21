/*
 * Shows the current and next-level damage of the magic at indexOfMagic and lets the player pay its
 * cost in soul to upgrade it. On enable, displaySpecOfMagic fills the labels from
 * GameDataManager.instance.magicInfos and greys the button when soul is below cost. buyMagic
 * checks soul again, asks currListItem to upgrade, toasts the untagged name, syncs game data and
 * redraws the labels. It then replays a scale tween and a particle effect while the dialog stays
 * open. cancel reverses the open tween and hides the dialog 0.2 seconds later.
 */
using UnityEngine;

public class UpgradeDialog : MonoBehaviour {

	const string PARENTHESES_TILDE = "~";

	const string COLOR_TEXT = "[A5A5A5]";
	const string COLOR_POISON = "[6ba03a]";
	const string COLOR_LIGHTNING = "[fef828]";
	const string COLOR_WATER = "[9FA7FF]";
	const string COLOR_ICE = "[9FA7FF]";
	const string COLOR_FIRE = "[fb0e00]";
	const string COLOR_EARTH = "[b38515]";
	const string COLOR_WIND = "[53cab8]";
	const string COLOR_DARK = "[7b00c2]";

	const string UPGRADE_POSTFIX = "is upgraded..";

	/// <summary>
	/// Index into magicInfos; set it before enabling, as OnEnable reads it immediately.
	/// </summary>
	public int indexOfMagic = 0;

	public UISprite desImg;
	public UILabel magicName;
	public UILabel damage;
	public UILabel upgradeDamage;
	public UILabel description;
	public UILabel soulCost;

	public DialogManager dialogManager;
	public TweenReseter tweenReseter;

	/// <summary>
	/// Translated name kept without the colour tag that setNameColor prefixes, used for the upgrade
	/// toast.
	/// </summary>
	string originText;

	public MagicListItem currListItem;

	public TweenScale upgradeTween;
	public UISprite upgradeButton;
	public UISprite upgradeButtonIcon;
	public UILabel upgradeButtonText;
	public RandomParticleMaker upgradeEffect;

	void OnEnable () {
		updateUI ();
	}

	void updateUI () {
		displaySpecOfMagic ();
	}

	public void buyMagic(){

		var magicInfo = GameDataManager.instance.magicInfos [indexOfMagic];
		// The price here is cost, not unlockCost.
		int cost = magicInfo.cost;

		if (!isHavingSoulEnough (cost)) {
			ToastMessenger.instance.toast ("Not enough soul..", "upgrade");
			return;
		}

		currListItem.upgradeMagic ();
		string result = originText + " " + LanguageManager.instance.translate(UPGRADE_POSTFIX);
		ToastMessenger.instance.toastWithOutLocalize (result, "upgrade");
		// Sync and redraw come after the upgrade, so the labels and button colour are rebuilt from
		// the data as it stands afterwards.
		GameDataManager.instance.syncData ();
		updateUI ();

		// Runs on every purchase, including repeated purchases while the dialog stays open.
		upgradeTween.enabled = true;
		upgradeTween.PlayForward ();
		upgradeTween.ResetToBeginning ();

		upgradeEffect.draw ();

	}

	bool isHavingSoulEnough(int cost){
		return PrefManager.instance.getIntValue ("soul") >= cost;
	}

	public void cancel(){
		// hide is called by name through Invoke, so renaming it breaks this delayed close.
		tweenReseter.playReverse ();
		Invoke ("hide", 0.2f);
	}

	public void show(){
		dialogManager.show ();
	}

	public void hide(){
		tweenReseter.resetToBegining ();
		dialogManager.hide ();
	}

	void displaySpecOfMagic(){
		MagicInfo magicInfo = GameDataManager.instance.magicInfos [indexOfMagic];

		desImg.spriteName = magicInfo.desSprite;
		originText = LanguageManager.instance.translate(magicInfo.name);
		magicName.trueTypeFont = LanguageManager.instance.getLanguageFont ();
		magicName.text = LanguageManager.instance.translate(magicInfo.name);
		description.text = magicInfo.description;
		setDamageTextByMagic ();
		setShapeTypeText ();
		// Must follow the text assignment above, because it prefixes a colour tag to the current
		// label text.
		setNameColor (magicInfo.magicType);
		soulCost.text = magicInfo.cost.ToString ();

		// The greyed colours are only visual; buyMagic does its own soul check.
		if (isHavingSoulEnough (magicInfo.cost)) {
			upgradeButton.color = new Color (1f, 1f, 1f);
			upgradeButtonIcon.color = new Color (1f, 1f, 1f, 1f);
			upgradeButtonText.color = new Color (1f, 1f, 1f, 1f);
		} else {
			upgradeButton.color = new Color (0.1f, 0.1f, 0.1f);
			upgradeButtonIcon.color = new Color (0.14f, 0.14f, 0.14f, 1f);
			upgradeButtonText.color = new Color (0.14f, 0.14f, 0.14f, 1f);
		}
	}

	void setNameColor(MagicType magicType){
		switch (magicType) {
		case MagicType.DARK:
			magicName.text = COLOR_DARK + magicName.text.ToString ();
			break;
		case MagicType.EARTH:
			magicName.text = COLOR_EARTH + magicName.text.ToString ();
			break;
		case MagicType.FIRE:
			magicName.text = COLOR_FIRE + magicName.text.ToString ();
			break;
		case MagicType.ICE:
			magicName.text = COLOR_WATER + magicName.text.ToString ();
			break;
		case MagicType.LIGHTNING:
			magicName.text = COLOR_LIGHTNING + magicName.text.ToString ();
			break;
		case MagicType.POISON:
			magicName.text = COLOR_POISON + magicName.text.ToString ();
			break;
		case MagicType.WATER:
			magicName.text = COLOR_WATER + magicName.text.ToString ();
			break;
		case MagicType.WIND:
			magicName.text = COLOR_WIND + magicName.text.ToString ();
			break;
		}
	}

	void setDamageTextByMagic(){

		MagicInfo magicInfo = GameDataManager.instance.magicInfos [indexOfMagic];
		// Formulas are keyed to list positions in magicInfos, not to magic type. damage shows the
		// current values, and upgradeDamage previews each one after adding increasementRate,
		// truncated to int. In the default case, maxDamage 30 and increasementRate 2.5 show 30 now
		// and (int)32.5 = 32 next.
		switch (indexOfMagic) {
		case 1:
			damage.text = COLOR_TEXT+COLOR_WATER + magicInfo.typeEffectDamage; 
			upgradeDamage.text = COLOR_TEXT+COLOR_WATER + (int)(magicInfo.typeEffectDamage + magicInfo.increasementRate); 
			break;
		case 2:
			damage.text = COLOR_TEXT+COLOR_POISON + (magicInfo.maxDamage + magicInfo.typeEffectDamage * magicInfo.typeEffectDuration);
			// The rate is added to the per-tick damage before multiplying by the duration:
			// maxDamage 20, typeEffectDamage 3, duration 5 and rate 1 preview as 21 + 4 * 5 = 41.
			upgradeDamage.text = COLOR_TEXT+COLOR_POISON + ((int)(magicInfo.maxDamage + magicInfo.increasementRate) + (int)((magicInfo.typeEffectDamage+magicInfo.increasementRate) * magicInfo.typeEffectDuration));
			break;
		case 3:
			damage.text = COLOR_TEXT + magicInfo.minDamage + PARENTHESES_TILDE + magicInfo.maxDamage;
			// The range grows unevenly: the low end gains one increasementRate and the high end
			// four. minDamage 10, maxDamage 20 and rate 2.5 preview as 12~30.
			upgradeDamage.text = COLOR_TEXT + (int)(magicInfo.minDamage + magicInfo.increasementRate) + PARENTHESES_TILDE +  ((int)(magicInfo.maxDamage + 4f * magicInfo.increasementRate));
			break;
		case 4:
			damage.text = COLOR_TEXT+COLOR_WATER + (magicInfo.typeEffectDamage * magicInfo.typeEffectDuration);
			upgradeDamage.text = COLOR_TEXT+COLOR_WATER + ((int)((magicInfo.typeEffectDamage+magicInfo.increasementRate) * magicInfo.typeEffectDuration));
			break;
		case 5:
			// Positions 5 and 18 show INFINITE for both the current and the next level.
			damage.text = COLOR_TEXT + "INFINITE";
			upgradeDamage.text = COLOR_TEXT + "INFINITE";
			break;
		case 7:
			damage.text = COLOR_TEXT + COLOR_POISON + (magicInfo.maxDamage + magicInfo.typeEffectDamage);
			upgradeDamage.text = COLOR_TEXT + COLOR_POISON + ((int)(magicInfo.maxDamage + magicInfo.increasementRate) + (int)(magicInfo.typeEffectDamage + magicInfo.increasementRate));
			break;
		case 11:
			damage.text = COLOR_POISON + magicInfo.typeEffectDamage;
			upgradeDamage.text = COLOR_POISON + (int)(magicInfo.typeEffectDamage + magicInfo.increasementRate);
			break;
		case 12:
			damage.text = COLOR_TEXT + magicInfo.minDamage + PARENTHESES_TILDE + magicInfo.maxDamage;
			upgradeDamage.text = COLOR_TEXT + ((int)(magicInfo.minDamage + magicInfo.increasementRate)) + PARENTHESES_TILDE + ((int)(magicInfo.maxDamage + 4*magicInfo.increasementRate));
			break;
		case 15:
			damage.text = COLOR_FIRE + (magicInfo.typeEffectDamage / 5 * magicInfo.typeEffectDuration);
			// The int cast makes the division by 5 truncate: typeEffectDamage 12, rate 3 and
			// duration 4 preview as 15 / 5 * 4 = 12.
			upgradeDamage.text = COLOR_FIRE + ((int)(magicInfo.typeEffectDamage + magicInfo.increasementRate) / 5 * magicInfo.typeEffectDuration);
			break;
		case 16:
			damage.text = COLOR_TEXT + magicInfo.minDamage + PARENTHESES_TILDE + magicInfo.minDamage * 9;
			// Both ends use the raised minDamage, the upper one times nine: minDamage 10 and rate
			// 2 preview as 12~108.
			upgradeDamage.text = COLOR_TEXT + ((int)(magicInfo.minDamage + magicInfo.increasementRate)) + PARENTHESES_TILDE + ((int)((magicInfo.minDamage + magicInfo.increasementRate) * 9f));
			break;
		case 17:
			damage.text = COLOR_TEXT + magicInfo.minDamage + PARENTHESES_TILDE + magicInfo.maxDamage;
			upgradeDamage.text = COLOR_TEXT + ((int)(magicInfo.minDamage + magicInfo.increasementRate)) + PARENTHESES_TILDE + ((int)(magicInfo.maxDamage + 4f * magicInfo.increasementRate));
			break;
		case 18:
			damage.text = COLOR_TEXT + "INFINITE";
			upgradeDamage.text = COLOR_TEXT + "INFINITE";
			break;
		default:
			damage.text = COLOR_TEXT+magicInfo.maxDamage.ToString();
			upgradeDamage.text = COLOR_TEXT+ ((int)(magicInfo.maxDamage + magicInfo.increasementRate));
			break;
		}
	}

	void setShapeTypeText(){
	}
}
