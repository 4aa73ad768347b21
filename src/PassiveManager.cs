/*
 * Drives the upgrade panel for nine passives, numbered 0 to 8 by the constants. A tab handler
 * clears every tab's focus, focuses its own button, sets currIndex and calls updateUI. Every
 * switch, and the passiveName, description and descriptionSpriteName arrays, is keyed by
 * currIndex, so those arrays need at least nine entries in constant order. upgradePassive checks
 * the soul pref against the cost, writes the next level to prefs, deducts the soul, syncs game
 * data and redraws the panel.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class PassiveManager : MonoBehaviour {
	private const int CRYSTAL = 0;
	private const int PRIMARY = 1;
	private const int SWORD_MASTER = 2;
	private const int FIRE = 3;
	private const int ICE = 4;
	private const int POISON = 5;
	private const int DARK = 6;
	private const int LIGHTNING = 7;
	private const int SOUL_PLUS = 8;

	private const string FOCUS_ON = "ui_btn_passive_on_focus";
	private const string FOCUS_OFF = "ui_btn_passive_no_focus";
	private const string UPGRADE_POSTFIX = "is upgraded..";
	
	public string[] passiveName;
	public string[] description;
	public string[] descriptionSpriteName;

	public UISprite sprite;
	public UILabel nameLabel;
	public UILabel soulCostLabel;
	public UILabel  currentLabel;
	public UILabel afterLabel;
	public UILabel descriptionLabel;
	public UILabel currLevelLabel;
	public UIButton crystalButton;
	public UIButton primaryButton;
	public UIButton swordMasterButton;
	public UIButton fireButton;
	public UIButton iceButton;
	public UIButton poisonButton;
	public UIButton darkButton;
	public UIButton lightningButton;
	public UIButton soulPlusButton;
	public GameObject upgradeButton;
	public UISprite upgradeButtonSprite;
	public TweenReseter tweenReseter;
	public TweenScale upgradeTween;
	public UILabel upgradeButtonText;

	public RandomParticleMaker upgradeEffect;

	/// <summary>
	/// The selected passive, set by a tab handler to one of the constants.
	/// </summary>
	private int currIndex;
	

	
	void Start () {
		tweenReseter.playForward ();
		onCrystalSelected ();
		// Only Start assigns the language font. OnEnable repeats just the tween and the tab reset.
		nameLabel.trueTypeFont = LanguageManager.instance.getLanguageFont ();
		descriptionLabel.trueTypeFont = LanguageManager.instance.getLanguageFont ();
	}

	private void OnEnable(){
		// Each enable replays the intro tween and reselects Crystal, so the previously selected
		// tab is not kept.
		tweenReseter.playForward ();
		onCrystalSelected ();
	}
	
	
	private void updateUI(){
		sprite.spriteName = descriptionSpriteName [currIndex];
		nameLabel.text = LanguageManager.instance.translate(passiveName [currIndex]);
		soulCostLabel.text = caculateCost ().ToString();
		int current = getCurrentOfCurrentPassive ();
		
		currentLabel.text = current.ToString ();
		afterLabel.text = getAfterOf (current).ToString();
		descriptionLabel.text = LanguageManager.instance.translate(description [currIndex]);
		currLevelLabel.text = "LV "+getLevelOfCurrentPassive ().ToString();
		// Runs after the labels are rewritten, so the percent sign is added once per refresh
		// rather than piling up.
		addPercentIfNeed ();
		int cost = caculateCost ();
		
		if (isHavingSoulEnough (cost)) {
			upgradeButtonSprite.color = new Color(1,1,1);
			upgradeButtonText.color = new Color(1,1,1,1);
		} else {
			upgradeButtonSprite.color = new Color(0.1f,0.1f,0.1f);
			upgradeButtonText.color = new Color(0.08f,0.08f,0.08f,1);
		}
	}
	private bool isHavingSoulEnough(int cost){
		return true;
	}

	private void setUpgradeButtonColor(){
		int cost = caculateCost ();
		int resultSoul = PrefManager.instance.getIntValue ("soul");
		if (cost > resultSoul) {
			upgradeButton.SetActive(false);
		} else {
			upgradeButton.SetActive(true);
		}
	}

	
	/// <summary>
	/// The cost is level times passiveCostIncreasementAmount, with level 0 priced like level 1.
	/// Example with an increment of 10: level 0 costs 10, level 1 costs 10 and level 3 costs 30. A
	/// negative level skips the loop and also costs one increment.
	/// </summary>
	private int caculateCost(){
		int resultCost = 0;

		int level = getLevelOfCurrentPassive ();
		for (int i=0; i<level; i++) {
			resultCost += LevelManager.passiveCostIncreasementAmount;
		}
		if(resultCost.Equals(0)){
			resultCost = LevelManager.passiveCostIncreasementAmount;
		}
		return resultCost;
	}

	
	public void upgradePassive(){
		// Example: with 25 soul and a cost of 30, only a toast is shown. With 40 soul, the level
		// rises by one and 10 soul is stored.
		int cost = caculateCost ();
		int resultSoul = PrefManager.instance.getIntValue ("soul");
		if (cost > resultSoul) {
			ToastMessenger.instance.toast("Not enough soul..", "upgrade");
			return;
		}

		upgradeEffect.draw ();
		// nameLabel already holds translated text, so the message is sent without a second
		// localization.
		string upgradeMessage = nameLabel.text + " "+ UPGRADE_POSTFIX;
		ToastMessenger.instance.toastWithOutLocalize (upgradeMessage, "upgrade");
		// The level is read before saveLevel, so the stored value is exactly one higher than the
		// one shown.
		int previousLev = getLevelOfCurrentPassive ();
		int upgradeLevel = previousLev + 1;
		saveLevel (upgradeLevel);

		resultSoul -= cost;

		PrefManager.instance.setIntValue ("soul", resultSoul);
		// syncData runs before updateUI because CRYSTAL, PRIMARY, SWORD_MASTER and SOUL_PLUS read
		// their level from GameDataManager, not from the prefs saveLevel just wrote.
		GameDataManager.instance.syncData ();
		updateUI ();
		upgradeTween.PlayForward ();
		upgradeTween.ResetToBeginning ();
	}

	private void addPercentIfNeed(){
		// FIRE and every later index are shown as percentages. CRYSTAL, PRIMARY and SWORD_MASTER
		// are shown as plain numbers.
		if (currIndex >= 3) {
			currentLabel.text = currentLabel.text.ToString () + "%";
			afterLabel.text = afterLabel.text.ToString () + "%";
		}
	}
	
	/// <summary>
	/// Previews the value after one upgrade: current plus the per-level amount for the selected
	/// passive. The sum is taken as a float and truncated by the int cast, so 12 + 2.5 shows as 14.
	/// </summary>
	private int getAfterOf(int current){
		float result = 0;
		switch (currIndex) {
		case CRYSTAL:
			result = current + LevelManager.crystalLifeIcreasementAmount;
			break;
		case PRIMARY:
			result = current + LevelManager.primaryAttackAdditionDamage;
			break;
		case SWORD_MASTER:
			result = current + LevelManager.swordMasterAdditionDamage;
			break;
		case FIRE:
			result = current + LevelManager.fireMagicAdditionPercent;
			break;
		case ICE:
			result = current + LevelManager.iceMagicAdditionPercent;
			break;
		case POISON:
			result = current + LevelManager.poisonMagicAdditionPercent;
			break;
		case DARK:
			result = current + LevelManager.darkMagicAdditionPercent;
			break;
		case LIGHTNING:
			result = current + LevelManager.lightningMagicAdditionPercent;
			break;
		case SOUL_PLUS:
			result = current + LevelManager.soulGatherAdditionPercent;
			break;
		}
		
		return (int)result;
	}
	/// <summary>
	/// Maps each passive to its pref key. PRIMARY is stored under userLevel, which
	/// PassivePackageStoreItem also raises.
	/// </summary>
	private void saveLevel(int upgradeLevel){
		switch (currIndex) {
		case CRYSTAL:
			PrefManager.instance.setIntValue("crystalLevel",upgradeLevel);
			break;
		case PRIMARY:
			PrefManager.instance.setIntValue("userLevel",upgradeLevel);
			break;
		case SWORD_MASTER:
			PrefManager.instance.setIntValue("swordMasterLevel",upgradeLevel);
			break;
		case FIRE:
			PrefManager.instance.setIntValue("magicTypePassiveFire",upgradeLevel);
			break;
		case ICE:
			PrefManager.instance.setIntValue("magicTypePassiveIce",upgradeLevel);
			break;
		case POISON:
			PrefManager.instance.setIntValue("magicTypePassivePoison",upgradeLevel);
			break;
		case DARK:
			PrefManager.instance.setIntValue("magicTypePassiveDark",upgradeLevel);
			break;
		case LIGHTNING:
			PrefManager.instance.setIntValue("magicTypePassiveLightning",upgradeLevel);
			break;
		case SOUL_PLUS:
			PrefManager.instance.setIntValue("soulGatherLevel",upgradeLevel);
			break;
		}
	}

	/// <summary>
	/// The current stat comes from GameDataManager for every passive, whereas
	/// getLevelOfCurrentPassive mixes GameDataManager fields and prefs.
	/// </summary>
	private int getCurrentOfCurrentPassive(){
		
		int result = 0;
		switch (currIndex) {
		case CRYSTAL:
			result = GameDataManager.instance.crystalLife;
			break;
		case PRIMARY:
			result = GameDataManager.instance.primaryAttackDamage;
			break;
		case SWORD_MASTER:
			result = GameDataManager.instance.swordMasterDamage;
			break;
		case FIRE:
			result = GameDataManager.instance.fireMagicPercent;
			break;
		case ICE:
			result = GameDataManager.instance.iceMagicPercent;
			break;
		case POISON:
			result = GameDataManager.instance.poisonMagicPercent;
			break;
		case DARK:
			result = GameDataManager.instance.darkMagicPercent;
			break;
		case LIGHTNING:
			result = GameDataManager.instance.lightningMagicPercent;
			break;
		case SOUL_PLUS:
			result = GameDataManager.instance.soulGatherPercent;
			break;
		}
		
		return result;
	}
	/// <summary>
	/// The five magic-type passives read their level straight from the prefs that saveLevel writes.
	/// The other four read it through GameDataManager.
	/// </summary>
	private int getLevelOfCurrentPassive(){
		int level = 0;
		switch (currIndex) {
		case CRYSTAL:
			level = GameDataManager.instance.crystalLevel;
			break;
		case PRIMARY:
			level = GameDataManager.instance.primaryAttackLevel;
			break;
		case SWORD_MASTER:
			level = GameDataManager.instance.swordMasteLevel;
			break;
		case FIRE:
			level = PrefManager.instance.getIntValue("magicTypePassiveFire");
			break;
		case ICE:
			level = PrefManager.instance.getIntValue("magicTypePassiveIce");
			break;
		case POISON:
			level = PrefManager.instance.getIntValue("magicTypePassivePoison");
			break;
		case DARK:
			level = PrefManager.instance.getIntValue("magicTypePassiveDark");
			break;
		case LIGHTNING:
			level = PrefManager.instance.getIntValue("magicTypePassiveLightning");
			break;
		case SOUL_PLUS:
			level = GameDataManager.instance.soulGatherLevel;
			break;
		}
		
		return level;
	}
	
	public void onCrystalSelected(){
		// Each tab handler runs in the same order: clear all focus, focus its own button, then set
		// currIndex before updateUI, which reads it.
		hideAll();
		crystalButton.normalSprite =  FOCUS_ON;
		currIndex = CRYSTAL;
		updateUI ();
	}
	public void onPrimarySelected(){
		hideAll();
		primaryButton.normalSprite =  FOCUS_ON;
		currIndex = PRIMARY;
		updateUI ();
	}
	public void onSwordMasterSelected(){
		hideAll();
		swordMasterButton.normalSprite =  FOCUS_ON;
		currIndex = SWORD_MASTER;
		updateUI ();
	}
	public void onFireSelected(){
		hideAll();
		fireButton.normalSprite =  FOCUS_ON;
		currIndex = FIRE;
		updateUI ();
	}
	public void onIceSelected(){
		hideAll();
		iceButton.normalSprite =  FOCUS_ON;
		currIndex = ICE;
		updateUI ();
	}
	public void onPoisonSelected(){
		hideAll();
		poisonButton.normalSprite =  FOCUS_ON;
		currIndex = POISON;
		updateUI ();
	}
	public void onDarkSelected(){
		hideAll();
		darkButton.normalSprite =  FOCUS_ON;
		currIndex = DARK;
		updateUI ();
	}
	public void onLightningSelected(){
		hideAll();
		lightningButton.normalSprite =  FOCUS_ON;
		currIndex = LIGHTNING;
		updateUI ();
	}
	public void onSoulPlusSelected(){
		hideAll();
		soulPlusButton.normalSprite =  FOCUS_ON;
		currIndex = SOUL_PLUS;
		updateUI ();
	}
	
	private void hideAll(){
		eraseFocusAllTab ();
	}

	
	/// <summary>
	/// Resets all nine tab buttons to the unfocused sprite, so exactly one is focused after a
	/// handler runs.
	/// </summary>
	private void eraseFocusAllTab(){
		crystalButton.normalSprite = FOCUS_OFF;
		primaryButton.normalSprite = FOCUS_OFF;
		swordMasterButton.normalSprite = FOCUS_OFF;
		fireButton.normalSprite = FOCUS_OFF;
		iceButton.normalSprite = FOCUS_OFF;
		poisonButton.normalSprite = FOCUS_OFF;
		darkButton.normalSprite = FOCUS_OFF;
		lightningButton.normalSprite = FOCUS_OFF;
		soulPlusButton.normalSprite = FOCUS_OFF;
	}
}
