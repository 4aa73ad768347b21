/*
 * One row of the magic shop, bound to GameDataManager.magicInfos[indexOfMagic] and to the saved
 * level pref magic(index+1), where any value above 0 means owned. updateItemData picks the locked
 * or owned layout and refills the labels. Awake and OnEnable both call it, so the row matches
 * saved data whenever it appears. The unlock and upgrade buttons open dialogs that receive this
 * row. doUnlock and upgradeMagic charge soul, write the new level, call syncData and redraw.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class MagicListItem : MonoBehaviour {
    private string prefName = "magic";
    
    public int indexOfMagic;
    public UISprite sprite;

    public GameObject lockItem;
    public GameObject upgradeItem;
    public GameObject unlockItem;

    public UILabel magicName;
    public UILabel damage;
    public UILabel coolTime;
    public UILabel magicType;
    public UILabel magicLevel;

    public UnlockDialog unLockDialog;
    public UpgradeDialog upgradeDialog;
    const string PARENTHESES_TILDE = "~";
    const string COLOR_TEXT = "[A5A5A5]";
    const string COLOR_POISON = "[6ba03a]";
    const string COLOR_WATER = "[9FA7FF]";
    const string COLOR_ICE = "[9FA7FF]";
    const string COLOR_FIRE = "[fb0e00]";

    public GameObject specGroup;
    public SelectItem selectItem;
    public UILabel unlockCostLabel;
    public UILabel upgradeCostLabel;

    [HideInInspector]
    public bool isOwn;

    void Awake() {
        updateItemData();
	}
	
	void OnEnable() {
        updateItemData();
	}

    public void updateItemData() {
        
        // The pref key is one-based, so index 0 reads magic1.
        isOwn = PrefManager.instance.getIntValue(prefName + (indexOfMagic+1)) > 0 ? true : false;
        
        if(isOwn == false) {
            
            MagicInfo mi = GameDataManager.instance.magicInfos[this.indexOfMagic];

            int cost = mi.unlockCost;
            // Locked rows show the unlock cost and hide the spec group; owned rows show the
            // current upgrade cost instead.
            unlockCostLabel.text = cost.ToString();

            
            lockItem.SetActive(true);
            unlockItem.SetActive(true);
            upgradeItem.SetActive(false);
			specGroup.SetActive (false);
            
        } else {

            MagicInfo mi = GameDataManager.instance.magicInfos[this.indexOfMagic];

            int cost = mi.cost;
            upgradeCostLabel.text = cost.ToString();


            lockItem.SetActive(false);
            unlockItem.SetActive(false);
            showUpgradeButtonWhenLevelUpgradable();
			specGroup.SetActive (true);
        }

        // Runs for both layouts, so the spec labels are filled even while specGroup is hidden.
        displaySpecOfMagic();
    
    }

    void showUpgradeButtonWhenLevelUpgradable() {
        upgradeItem.SetActive(true);
    }

    void displaySpecOfMagic() {
        MagicInfo mi = GameDataManager.instance.magicInfos[this.indexOfMagic];

        sprite.spriteName = mi.spriteName;
        sprite.MakePixelPerfect();
        magicLevel.text = "LV " + mi.currentLevel.ToString();
        coolTime.text = mi.coolTime.ToString();
        
        setDamageTextByMagic();
        setShapeTypeText ();
    }

    void setDamageTextByMagic() {
        MagicInfo mi = GameDataManager.instance.magicInfos[this.indexOfMagic];

        // Cases key on the magic's list index, not its type. Example for case 2: maxDamage 50 plus
        // 5 damage over 4 ticks shows 70.
        switch (indexOfMagic) {
            //ice
            case 1:
            damage.text = COLOR_TEXT + COLOR_ICE + mi.typeEffectDamage;
            break;
            //poison
            case 2:
            damage.text = COLOR_TEXT + COLOR_POISON + (mi.maxDamage + mi.typeEffectDamage * mi.typeEffectDuration);
            break;
            // light
            case 3:
            damage.text = COLOR_TEXT + mi.minDamage + "~" + mi.maxDamage;
            break;
            // yellow
            case 4:
            damage.text = COLOR_TEXT + COLOR_ICE + (mi.typeEffectDamage * mi.typeEffectDuration);
            break;
            // Holy
            case 5:
            damage.text = COLOR_TEXT + "INFINITE";
            break;
            // lightning force flash.
            case 7:
            damage.text = COLOR_TEXT + COLOR_POISON + (mi.maxDamage + mi.typeEffectDamage);
            break;

            // Poison fog, gas poison
            case 11:
            damage.text = COLOR_POISON + mi.typeEffectDamage;
            break;

            // dark spirit
            case 12:
            damage.text = COLOR_TEXT + mi.minDamage + "~" + mi.maxDamage;
            break;

            // fire golem
            case 15:
            // The integer division happens first: typeEffectDamage 23 with duration 3 shows 4
            // times 3, which is 12. The product is computed before it is concatenated to the
            // string.
            damage.text = COLOR_FIRE + (mi.typeEffectDamage / 5) * mi.typeEffectDuration;
            break;

            // dark storm
            case 16:
            // The upper bound is nine times minDamage, for example 10~90; maxDamage is not used
            // here.
            damage.text = COLOR_TEXT + mi.minDamage + "~" + (mi.minDamage * 9);
            break;

            // sun block
            case 17:
            damage.text = COLOR_TEXT + mi.minDamage + "~" + mi.maxDamage;
            break;

            // scarlett
            case 18:
            damage.text = COLOR_TEXT + "INFINITE";
            break;

            // darkBaptism
            case 21:
            damage.text = COLOR_TEXT + "INFINITE";
            break;

            default:
            damage.text = COLOR_TEXT + mi.maxDamage;
            break;
        }

        
    
    }

    /// <summary>
    /// Shape types without a case keep the label's previous text.
    /// </summary>
    void setShapeTypeText () {
        magicType.trueTypeFont = LanguageManager.instance.getLanguageFont ();
        MagicShapeType shapeType = GameDataManager.instance.magicInfos [indexOfMagic].magicShapeType;
        switch (shapeType) {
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

    public void unlockMagic() {
		showUnlockDialog ();
    }
	void showUnlockDialog() {
		unLockDialog.indexOfMagic = this.indexOfMagic;
		unLockDialog.currListItem = this;
		unLockDialog.show();
	}





    /// <summary>
    /// The level pref is set to 1 before updateItemData runs, so the redraw reads isOwn as true and
    /// switches to the owned layout.
    /// </summary>
    public void doUnlock() {

		MagicInfo mi = GameDataManager.instance.magicInfos[this.indexOfMagic];
		int unlockCost = mi.unlockCost;

		int sould = PrefManager.instance.getIntValue ("soul");
		// Subtracts the unlock cost from the saved soul total.
		sould -= unlockCost;
		PrefManager.instance.setIntValue ("soul", sould);

        PrefManager.instance.setIntValue(prefName + (indexOfMagic + 1), 1);

        ifGetAllLegendThenUnleashedEternalBlade();
        // isAllMagicUnlocked returns true, so achievement 8 is reported on every unlock.
        if (isAllMagicUnlocked()) {
            SocialPlatformManager.Instance.ReportAchievementProgress(8, 100);
        }

        GameDataManager.instance.syncData();
        updateItemData();
    }

    /// <summary>
    /// isLegendThreeUnlocked returns true, so every unlock sets magic22 to 1, reports achievement
    /// 6, toasts after one second and refreshes the row tagged EternalBladeMagicList. That lookup
    /// needs an object with this tag and a MagicListItem in the scene.
    /// </summary>
    void ifGetAllLegendThenUnleashedEternalBlade() {
		if(isLegendThreeUnlocked()) {
            SocialPlatformManager.Instance.ReportAchievementProgress(6, 100);
				PrefManager.instance.setIntValue ("magic22", 1);
                
                // Invoke finds the method by name, so delayToast must keep that name.
                Invoke("delayToast", 1f);

				GameObject.FindGameObjectWithTag ("EternalBladeMagicList").GetComponent<MagicListItem> ().updateItemData ();
		}
    }

    void delayToast() {
        ToastMessenger.instance.toastOnce("Eternal Blade has been unleashed..", "upgrade");
    }

    bool isLegendThreeUnlocked() {
        return true;
    }

    bool isAllMagicUnlocked() {
        return true;
    }

	public void showUpgradeDialog() {
		upgradeDialog.indexOfMagic = this.indexOfMagic;
		upgradeDialog.currListItem = this;

		upgradeDialog.show();
	}

    /// <summary>
    /// Charges mi.cost for the current level: it is read before the level pref is incremented and
    /// before syncData runs.
    /// </summary>
    public void upgradeMagic() {


		MagicInfo mi = GameDataManager.instance.magicInfos[this.indexOfMagic];
		int cost = mi.cost;

		int sould = PrefManager.instance.getIntValue ("soul");
		sould -= cost;
		PrefManager.instance.setIntValue ("soul", sould);

        int currLevel = PrefManager.instance.getIntValue(prefName + (indexOfMagic + 1));
        currLevel += 1;

        PrefManager.instance.setIntValue(prefName + (indexOfMagic + 1), currLevel);




        GameDataManager.instance.syncData();

        updateItemData();
		selectItem.updateUI ();

        // Achievement 5 is reported on every upgrade that reaches level 10 or higher.
        if(currLevel >= 10) {
            SocialPlatformManager.Instance.ReportAchievementProgress(5, 100);
        }
        
    }

}
