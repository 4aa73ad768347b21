/*
 * Shows the stats and unlock price of the magic at indexOfMagic in
 * GameDataManager.instance.magicInfos and lets the player unlock it. Each time the object is
 * enabled, displaySpecOfMagic fills the labels from that entry and adds colour tags to the name
 * and damage text. It also greys the unlock button when the soul count in PrefManager is below
 * unlockCost. buyMagic repeats that soul check, asks currListItem to do the unlock, toasts the
 * name kept in originText and hides the dialog. cancel plays the open tween backwards and hides
 * the dialog 0.2 seconds later.
 */
using UnityEngine;

public class UnlockDialog : MonoBehaviour {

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

	const string UNLOCK_POSTFIX = "is unlocked..";

	/// <summary>
	/// Translated magic name without the colour tag that setNameColor adds to magicName.text, so
	/// the unlock toast shows plain text.
	/// </summary>
	string originText;

	/// <summary>
	/// Index into magicInfos; set it before the object is enabled, because OnEnable reads it at
	/// once.
	/// </summary>
	public int indexOfMagic = 0;

	public UISprite desImg;
	public UILabel magicName;
	public UILabel damage;
	public UILabel coolTime;
	public UILabel magicType;
	public UILabel description;
	public UILabel soulCost;

	public DialogManager dialogManager;
	public TweenReseter tweenReseter;

	public MagicListItem currListItem;

	public UISprite unlockButton;
	public UISprite unlockButtonIcon;
	public UILabel unlockButtonText;

	void OnEnable () {
		updateUI ();
	}

	void updateUI () {
		displaySpecOfMagic ();
	}

	public void buyMagic(){

		var magicInfo = GameDataManager.instance.magicInfos [indexOfMagic];
		int cost = magicInfo.unlockCost;

		// The greyed button is only visual; this check is what stops an unlock when soul is short.
		if (!isHavingSoulEnough (cost)) {
			ToastMessenger.instance.toast ("Not enough soul..", "upgrade");
			return;
		}

		// This method does not change the soul count itself; the unlock is left to
		// currListItem.doUnlock.
		currListItem.doUnlock ();
		string result = originText +" "+LanguageManager.instance.translate(UNLOCK_POSTFIX);
		ToastMessenger.instance.toastWithOutLocalize (result, "upgrade");
		hide ();

	}

	bool isHavingSoulEnough(int cost){
		return PrefManager.instance.getIntValue ("soul") >= cost;
	}

	public void cancel(){
		tweenReseter.playReverse ();
		// Invoke looks hide up by its name, so renaming hide breaks this delayed close; the 0.2 s
		// wait gives the reversed tween time to play.
		Invoke ("hide", 0.2f);
	}

	public void show(){
		dialogManager.show ();
	}

	public void hide(){
		// Rewinding the tween before hiding makes the next show start from its first frame.
		tweenReseter.resetToBegining ();
		dialogManager.hide ();
	}

	void displaySpecOfMagic(){
		MagicInfo magicInfo = GameDataManager.instance.magicInfos [indexOfMagic];

		desImg.spriteName = magicInfo.desSprite;
		originText = LanguageManager.instance.translate(magicInfo.name);
		magicName.trueTypeFont = LanguageManager.instance.getLanguageFont ();
		magicName.text = LanguageManager.instance.translate(magicInfo.name);
		coolTime.text = magicInfo.coolTime.ToString ();
		description.text = magicInfo.description;
		setDamageTextByMagic ();
		setShapeTypeText ();
		// Must run after magicName.text is set above, because it prefixes a colour tag to that
		// text; calling it again without resetting the text would stack tags.
		setNameColor (magicInfo.magicType);
		soulCost.text = magicInfo.unlockCost.ToString ();

		// Full white when soul covers unlockCost, dark grey otherwise; these colours alone do not
		// block buyMagic.
		if (isHavingSoulEnough (magicInfo.unlockCost)) {
			unlockButton.color = new Color (1f, 1f, 1f);
			unlockButtonIcon.color = new Color (1f, 1f, 1f, 1f);
			unlockButtonText.color = new Color (1f, 1f, 1f, 1f);
		} else {
			unlockButton.color = new Color (0.1f, 0.1f, 0.1f);
			unlockButtonIcon.color = new Color (0.14f, 0.14f, 0.14f, 1f);
			unlockButtonText.color = new Color (0.14f, 0.14f, 0.14f, 1f);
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
		// Formulas are chosen by list position, not by magic type, so reordering magicInfos
		// changes which formula an entry gets. Case 2 with maxDamage 20, typeEffectDamage 3 and
		// typeEffectDuration 5 shows 20 + 3 * 5 = 35 after two colour tags. Case 3 with minDamage
		// 10 and maxDamage 20 shows the range 10~20.
		switch (indexOfMagic) {
		case 1:
			damage.text = COLOR_TEXT+COLOR_WATER + magicInfo.typeEffectDamage; 
			break;
		case 2:
			damage.text = COLOR_TEXT+COLOR_POISON + (magicInfo.maxDamage + magicInfo.typeEffectDamage * magicInfo.typeEffectDuration);
			break;
		case 3:
			damage.text = COLOR_TEXT + magicInfo.minDamage + PARENTHESES_TILDE + magicInfo.maxDamage;
			break;
		case 4:
			damage.text = COLOR_TEXT+COLOR_WATER + (magicInfo.typeEffectDamage * magicInfo.typeEffectDuration);
			break;
		// Positions 5, 18 and 21 show the word INFINITE instead of a number.
		case 5:
			damage.text = COLOR_TEXT + "INFINITE";
			break;
		case 7:
			damage.text = COLOR_TEXT + COLOR_POISON + (magicInfo.maxDamage + magicInfo.typeEffectDamage);
			break;
		case 11:
			damage.text = COLOR_POISON + magicInfo.typeEffectDamage;
			break;
		case 12:
			damage.text = COLOR_TEXT + magicInfo.minDamage + PARENTHESES_TILDE + magicInfo.maxDamage;
			break;
		case 15:
			// Effect damage divided by 5, then times the duration: typeEffectDamage 15 and
			// duration 4 show 15 / 5 * 4 = 12.
			damage.text = COLOR_FIRE + (magicInfo.typeEffectDamage / 5 * magicInfo.typeEffectDuration);
			break;
		case 16:
			// The upper bound is nine times minDamage, and maxDamage is not used: minDamage 10
			// shows 10~90.
			damage.text = COLOR_TEXT + magicInfo.minDamage + PARENTHESES_TILDE + magicInfo.minDamage * 9;
			break;
		case 17:
			damage.text = COLOR_TEXT + magicInfo.minDamage + PARENTHESES_TILDE + magicInfo.maxDamage;
			break;
		case 18:
			damage.text = COLOR_TEXT + "INFINITE";
			break;
		case 21:
			damage.text = COLOR_TEXT + "INFINITE";
			break;
		default:
			// Any index without its own case shows maxDamage alone.
			damage.text = COLOR_TEXT+magicInfo.maxDamage.ToString();
			break;
		}
	}

	void setShapeTypeText(){
		magicType.trueTypeFont =  LanguageManager.instance.getLanguageFont ();
		MagicShapeType magicShapeType = GameDataManager.instance.magicInfos [indexOfMagic].magicShapeType;

		// A shape type outside these six cases leaves magicType.text at whatever it held before.
		switch (magicShapeType) {
		case MagicShapeType.ARROW:
			magicType.text = LanguageManager.instance.translate ("ARROW");
			break;
		case MagicShapeType.HOLD_AND_SHOT:
			magicType.text = LanguageManager.instance.translate ("HOLD AND SHOOT");
			break;
		case MagicShapeType.MULTI_SHAPE:
			magicType.text = LanguageManager.instance.translate ("MULTI SHAPE");
			break;
		case MagicShapeType.MULTI_TARGET:
			magicType.text = LanguageManager.instance.translate ("MULTI TARGET");
			break;
		case MagicShapeType.SINGE_SHAPE:
			magicType.text = LanguageManager.instance.translate ("SINGLE SHAPE");
			break;
		case MagicShapeType.SINGLE_TARGET:
			magicType.text = LanguageManager.instance.translate ("SINGLE TARGET");
			break;
		}

	}
}
