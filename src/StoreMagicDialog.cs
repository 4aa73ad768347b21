/*
 * Purchase dialog for one magic. Callers set indexOfMagic and indexOfIap before show(); OnEnable
 * then fills the labels from GameDataManager.magicInfos[indexOfMagic] and puts NGUI [rrggbb]
 * colour tags into the text. buyMagic starts the purchase with doUnlock bound by name as the
 * callback. doUnlock stores the magic as owned, reports achievements, syncs, closes the dialog and
 * switches to the store tab. Closing plays the reverse tween and hides the dialog 0.2 s later.
 */
using UnityEngine;

public class StoreMagicDialog : MonoBehaviour
{
    /// <summary>
    /// Joins a minimum and a maximum damage into a range such as 10~20.
    /// </summary>
    private const string PARENTHESES_TILDE = "~";
    /// <summary>
    /// Colour tags are prefixed to label text; when several are stacked, the last one before the
    /// text colours it.
    /// </summary>
    private const string COLOR_TEXT = "[A5A5A5]";
    
    private const string COLOR_POISON = "[6ba03a]";
    private const string COLOR_LIGHTNING = "[fef828]";
    private const string COLOR_WATER = "[9FA7FF]";
    /// <summary>
    /// Ice uses the same colour as water.
    /// </summary>
    private const string COLOR_ICE = "[9FA7FF]";
    private const string COLOR_FIRE = "[fb0e00]";
    private const string COLOR_EARTH = "[b38515]";
    private const string COLOR_WIND = "[53cab8]";
    private const string COLOR_DARK = "[7b00c2]";
    
    public int indexOfIap;
    public int indexOfMagic;
    public UISprite desImg;
    public UILabel magicName;
    public UILabel damage;
    public UILabel coolTime;
    public UILabel magicType;
    public UILabel inappPrice;
    public UILabel description;
    public DialogManager dialogManager;
    public TweenReseter tweenReseter;
    public TabEventHandler tabEventHandler;
    /// <summary>
    /// The labels refresh on each enable, so indexOfMagic must be set before the dialog object
    /// becomes active.
    /// </summary>
    void OnEnable()
    {
        updateUI();
    }

    void updateUI()
    {
        displaySpecOfMagic();
    }

    public void buyMagic()
    {
        // The callback is found by the method name doUnlock.
        IapManager.Instance.buy(indexOfIap, new EventDelegate (this, "doUnlock"));
    }
    
    public void doUnlock()
    {
        MagicInfo magicInfo = GameDataManager.instance.magicInfos[indexOfMagic];
        // Uses the 1-based key; e.g. indexOfMagic 4 writes magic5 = 1.
        PrefManager.instance.setIntValue("magic" + (indexOfMagic + 1), 1);

        // Both checks return true, so each unlock also sets magic22 and reports progress 100 for
        // achievements 6 and 8.
        ifGetAllLegendThenUnleashedEternalBlade();
        
        if (isAllMagicUnlocked())
        {
            SocialPlatformManager.Instance.ReportAchievementProgress(8, 100);
        }

        ToastMessenger.instance.toast("Magic is unlocked..", "upgrade");
        GameDataManager.instance.syncData();
        // cancel only schedules hide for 0.2 s later, while the store tab switch below runs at
        // once.
        cancel();
        tabEventHandler.showStoreTab();
    }
    
    void ifGetAllLegendThenUnleashedEternalBlade()
    {
        if (isLegendThreeUnlocked())
        {
            SocialPlatformManager.Instance.ReportAchievementProgress(6, 100f);
            PrefManager.instance.setIntValue("magic22", 1);
            Invoke("delayToast", 1);
        }
    }
    
    void delayToast()
    {
        ToastMessenger.instance.toastOnce("Eternal Blade has been unleashed..", "upgrade");
    }
    
    bool isLegendThreeUnlocked()
    {
        return true;
    }
    
    bool isAllMagicUnlocked()
    {
        return true;
    }
    
    public void cancel()
    {
        // The reverse tween gets 0.2 s to play before hide calls DialogManager.hide.
        tweenReseter.playReverse(); 
        Invoke("hide", 0.2f);
    }

    public void setInappPrice(float price)
    {
        // float.ToString follows the current culture, so a price such as 1.99 can appear as 1,99.
        inappPrice.text = price.ToString();
    }

    public void show()
    {
        dialogManager.show();
    }

    public void hide()
    {
        dialogManager.hide();
    }
    
    void displaySpecOfMagic()
    {
        MagicInfo magicInfo = GameDataManager.instance.magicInfos[indexOfMagic];
        desImg.spriteName = magicInfo.desSprite;
        magicName.trueTypeFont = LanguageManager.instance.getLanguageFont();
        // The translated name is set first, so setNameColor prefixes its tag to the translated
        // text.
        magicName.text = LanguageManager.instance.translate(magicInfo.name);

        coolTime.text = magicInfo.coolTime.ToString();
        description.text = magicInfo.description;

        setDamageTextByMagic();
        setShapeTypeText();
        setNameColor(magicInfo.magicType); 
    }

    /// <summary>
    /// A magic type not listed here leaves the name without a colour tag.
    /// </summary>
    void setNameColor(MagicType magicType)
    {
        switch (magicType)
        {
            case MagicType.DARK : 
                magicName.text = (COLOR_DARK + magicName.text.ToString());
                break;
            case MagicType.EARTH : 
                magicName.text = (COLOR_EARTH + magicName.text.ToString());
                break;
            case MagicType.FIRE: 
                magicName.text = (COLOR_FIRE + magicName.text.ToString());
                break;
            case MagicType.ICE: 
                magicName.text = (COLOR_ICE + magicName.text.ToString());
                break;
            case MagicType.LIGHTNING : 
                magicName.text = (COLOR_LIGHTNING + magicName.text.ToString());
                break;
            case MagicType.POISON: 
                magicName.text = (COLOR_POISON + magicName.text.ToString());
                break;
            case MagicType.WATER: 
                magicName.text = (COLOR_WATER + magicName.text.ToString());
                break;
            case MagicType.WIND: 
                magicName.text = (COLOR_WIND + magicName.text.ToString());
                break;
        }
    }
    
    void setDamageTextByMagic()
    {
        MagicInfo magicInfo = GameDataManager.instance.magicInfos[indexOfMagic];
        
        // The damage text depends on the magic's index, not its type. E.g. index 2 with maxDamage
        // 30, typeEffectDamage 5 and duration 4 shows 30 + 5 × 4 = 50, and index 16 with minDamage
        // 10 shows 10~90.
        switch (indexOfMagic)
        {
            case 1:
                // With two tags stacked, the water colour is the one that colours the number.
                damage.text = COLOR_TEXT + COLOR_WATER + magicInfo.typeEffectDamage.ToString();
                break;
            case 2:
                damage.text = COLOR_TEXT + COLOR_POISON + (magicInfo.maxDamage + (magicInfo.typeEffectDamage * magicInfo.typeEffectDuration));
                break;
            case 3:
                damage.text = COLOR_TEXT + magicInfo.minDamage + PARENTHESES_TILDE + magicInfo.maxDamage;
                break;
            case 4:
                damage.text = COLOR_TEXT + COLOR_WATER + (magicInfo.typeEffectDamage * magicInfo.typeEffectDuration);
                break;
            case 5:
                damage.text = COLOR_TEXT + "INFINITE";
                break;
            case 7:
                damage.text = COLOR_TEXT + COLOR_POISON + (magicInfo.maxDamage + magicInfo.typeEffectDamage);
                break;
            case 11:
                damage.text = COLOR_POISON + magicInfo.typeEffectDamage.ToString();
                break;
            case 12:
                damage.text = COLOR_TEXT + magicInfo.minDamage + PARENTHESES_TILDE + magicInfo.maxDamage;
                break;
            case 15:
                // E.g. typeEffectDamage 50 and duration 3 show (50 / 5) × 3 = 30.
                damage.text = COLOR_FIRE + ((magicInfo.typeEffectDamage / 5) * magicInfo.typeEffectDuration);
                break;
            case 16:
                damage.text = COLOR_TEXT + magicInfo.minDamage + PARENTHESES_TILDE + (magicInfo.minDamage * 9);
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
                // Every index not listed shows only maxDamage.
                damage.text = COLOR_TEXT + magicInfo.maxDamage.ToString();
                break;
        }
    }
    
    void setShapeTypeText()
    {
        magicType.trueTypeFont = LanguageManager.instance.getLanguageFont();
        MagicShapeType shapeType = GameDataManager.instance.magicInfos[indexOfMagic].magicShapeType;
        // A shape type not listed leaves the previous text in place.
        switch (shapeType)
        {
            case MagicShapeType.ARROW :
                magicType.text = LanguageManager.instance.translate("ARROW");
                break;
            case MagicShapeType.HOLD_AND_SHOT :
                magicType.text = LanguageManager.instance.translate("HOLD AND SHOOT");
                break;
            case MagicShapeType.MULTI_SHAPE :
                magicType.text = LanguageManager.instance.translate("MULTI SHAPE");
                break;
            case MagicShapeType.MULTI_TARGET :
                magicType.text = LanguageManager.instance.translate("MULTI TARGET");
                break;
            case MagicShapeType.SINGE_SHAPE :
                magicType.text = LanguageManager.instance.translate("SINGLE SHAPE");
                break;
            case MagicShapeType.SINGLE_TARGET:
                magicType.text = LanguageManager.instance.translate("SINGLE TARGET");
                break;
        }
    }
}
