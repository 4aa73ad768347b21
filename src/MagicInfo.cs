/*
 * Serializable stats for one magic, rebuilt from saved levels by updateData. It resets damage and
 * cost to their init values, adds increasementRate to damage and addCost to cost for each level
 * above 1, and then applies the passive percentage for the magic's type. That passive step also
 * writes the percentage into LevelManager's static field for the type, so each call changes shared
 * state.
 */
using UnityEngine;

[System.Serializable]
public class MagicInfo {

    // 기본 세팅
    
    const string HAND_OF_GOD = "Hand of GOD";

    public string name;

    public string spriteName; // 아이템 리스트에서 사용하는 이미지
    
    public MagicType magicType;
    public MagicShapeType magicShapeType;
    
    public int coolTime;
    public int minDamage;
    public int maxDamage;
    public int typeEffectDamage;
    public int typeEffectDuration;
    
    public int currentLevel;
    
    public string description;

    public bool isLegend;

    public float increasementRate;

    public int cost;
    public int unlockCost;

    // 디테일 창에서 사용될 이미지
    public string desSprite;

    // 최초 구매시 최소 데미지
    // 최초 구매시 최대 데미지
    public int initMinDamage;
    public int initMaxDamage;
    public int initTypeDamage;
    

    // 파라미터 인도
    public int initCost = 100;
    public int addCost = 200;

    /// <summary>
    /// prefIndex is zero-based while the pref key is one-based, so index 0 reads magic1.
    /// </summary>
    public void updateData(int prefIndex) {

        int level = PrefManager.instance.getIntValue("magic" + (prefIndex + 1));

        this.minDamage = this.initMinDamage;
        this.maxDamage = this.initMaxDamage;
        this.typeEffectDamage = this.initTypeDamage;

        // Cost stays at initCost at level 0; from level 1 it equals level times addCost, so
        // addCost 200 at level 3 gives 600.
        this.cost = this.initCost;

        // currentLevel is only written inside this branch, so at level 0 it keeps whatever value
        // it already held.
        if (level >= 1) {
            this.cost = this.addCost;

            if (this.magicType.Equals(MagicType.LIGHTNING)) {
                // Lightning's max damage grows four times as fast. The int cast truncates each
                // step: min 10 with rate 2.5 becomes 12 and then 14 at level 3, not 15.
                for (int i = 1; i < level; i++) {
                    this.minDamage = (int)(this.minDamage + this.increasementRate);
                    this.maxDamage = (int)(this.maxDamage + this.increasementRate * 4);
                    this.typeEffectDamage = (int)(this.typeEffectDamage + this.increasementRate);

                    this.cost += this.addCost;
                }
            } else {
                for (int i = 1; i < level; i++) {
					this.minDamage = (int)(this.minDamage + this.increasementRate);
					this.maxDamage = (int)(this.maxDamage + this.increasementRate);
					this.typeEffectDamage = (int)(this.typeEffectDamage + this.increasementRate);

                    this.cost += this.addCost;
                }
            }
            this.currentLevel = level;
        }

        addMagicTypePassiveDamage();


    }

    /// <summary>
    /// The percent is the passive level times the type's addition percent. Each stat grows by that
    /// percent, truncated: 15 percent on minDamage 40 adds 6, giving 46. Types without a case here
    /// are left unchanged.
    /// </summary>
    void addMagicTypePassiveDamage() {
        int level = 0;
        switch(magicType) {
            case MagicType.DARK:
            level = PrefManager.instance.getIntValue("magicTypePassiveDark");
            LevelManager.darkMagicPercent = level * LevelManager.darkMagicAdditionPercent;
            minDamage = minDamage + (int)((float)minDamage * LevelManager.darkMagicPercent / 100);
            maxDamage = maxDamage + (int)((float)maxDamage * LevelManager.darkMagicPercent / 100);
            typeEffectDamage = typeEffectDamage + (int)((float)typeEffectDamage * LevelManager.darkMagicPercent / 100);
            break;

            case MagicType.FIRE:
            level = PrefManager.instance.getIntValue("magicTypePassiveFire");
            LevelManager.fireMagicPercent = level * LevelManager.fireMagicAdditionPercent;
            minDamage = minDamage + (int)((float)minDamage * LevelManager.fireMagicPercent / 100);
            maxDamage = maxDamage + (int)((float)maxDamage * LevelManager.fireMagicPercent / 100);
            typeEffectDamage = typeEffectDamage + (int)((float)typeEffectDamage * LevelManager.fireMagicPercent / 100);
            break;

            case MagicType.ICE:
            level = PrefManager.instance.getIntValue("magicTypePassiveIce");
            LevelManager.iceMagicPercent = level * LevelManager.iceMagicAdditionPercent;
            minDamage = minDamage + (int)((float)minDamage * LevelManager.iceMagicPercent / 100);
            maxDamage = maxDamage + (int)((float)maxDamage * LevelManager.iceMagicPercent / 100);
            typeEffectDamage = typeEffectDamage + (int)((float)typeEffectDamage * LevelManager.iceMagicPercent / 100);
            break;

            
            case MagicType.LIGHTNING:
            level = PrefManager.instance.getIntValue("magicTypePassiveLightning");
            LevelManager.lightningMagicPercent = level * LevelManager.lightningMagicAdditionPercent;
            minDamage = minDamage + (int)((float)minDamage * LevelManager.lightningMagicPercent / 100);
            maxDamage = maxDamage + (int)((float)maxDamage * LevelManager.lightningMagicPercent / 100);
            typeEffectDamage = typeEffectDamage + (int)((float)typeEffectDamage * LevelManager.lightningMagicPercent / 100);
            break;

            case MagicType.POISON:
            level = PrefManager.instance.getIntValue("magicTypePassivePoison");
            LevelManager.poisonMagicPercent = level * LevelManager.poisonMagicAdditionPercent;
            minDamage = minDamage + (int)((float)minDamage * LevelManager.poisonMagicPercent / 100);
            maxDamage = maxDamage + (int)((float)maxDamage * LevelManager.poisonMagicPercent / 100);
            typeEffectDamage = typeEffectDamage + (int)((float)typeEffectDamage * LevelManager.poisonMagicPercent / 100);
            break;
        }

    }

}
