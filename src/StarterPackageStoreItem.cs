/*
 * Store entry for a starter package that grants souls, three magics and up to two slots. Its
 * availability is recomputed on Start, on OnEnable and after a reward. It counts as available
 * unless all three magics are owned or isNoMoreOpenableSlot returns true; when it is unavailable,
 * the entry is greyed out and marked sold out. A purchase goes either straight through buyItem or
 * through the shared PackageDialogManager filled by showInappItemDialog. Both bind doRewardPackage
 * by name as the purchase callback, and that method writes the rewards to PrefManager, syncs and
 * refreshes the UI.
 */
using UnityEngine;

public class StarterPackageStoreItem : MonoBehaviour
{
    /// <summary>
    /// Preference keys of the three magics the package grants; a value above 0 counts as owned.
    /// </summary>
    string[] magicSpearPrefName = new string[] {"magic8", "magic9", "magic10"};
    public int indexOfIap;
    public int rewardSoul;
    public UISprite icon;
    public GameObject soldOut;
    public UILabel inappLabel;
    public UILabel magicName;
    public PackageDialogManager packageDialog;

    void Start()
    {
        updateUI();
    }

    void OnEnable()
    {
        updateUI();
    }

    void updateUI()
    {
        if (isAvailablePackageExist())
        {
            icon.color = new Color(1, 1, 1);
            inappLabel.color = new Color(1, 1, 1, 1);
            magicName.alpha = 1;
            soldOut.SetActive(false);        
        }
        else
        {
            icon.color = new Color(0.3f, 0.3f, 0.3f);
            inappLabel.color = new Color(0.3f, 0.3f, 0.3f, 0.3f);
            magicName.alpha = 0.3f;
            magicName.text = "No Package";
            soldOut.SetActive(true);
        }
    }

    bool isAvailablePackageExist()
    {
        // Available only when neither check holds. E.g. owning magic8 and magic9 but not magic10,
        // with isNoMoreOpenableSlot false, gives available.
        if (!(haveAllArrowMagic() || isNoMoreOpenableSlot()))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    
    bool haveAllArrowMagic()
    {
        bool result = true;
        for (int i = 0; i < magicSpearPrefName.Length; i++)
        {
            // &= keeps result true only while every key is owned; a single unowned key makes it
            // false.
            result &= isOwnMagic(magicSpearPrefName[i]);
        }

        if (result)
        {
            return true;
        }


        return false;
    }

    /// <summary>
    /// Counts keys slot1 to slot8 whose value is -2. It returns false when at least two such slots
    /// exist and true otherwise, so with zero or one -2 slot the package is reported unavailable.
    /// </summary>
    bool isNoMoreOpenableSlot()
    {
        int totalCannotOpenedSlot = 0;
        for (int i = 1; i <= 8; i++)
        {
            if (PrefManager.instance.getIntValue("slot" + i).Equals(-2))
            {
                totalCannotOpenedSlot++;
            }
        }

        if (totalCannotOpenedSlot >= 2)
        {
            return false;   
        }

        return true;
    }

    public void showInappItemDialog()
    {
        if (!isAvailablePackageExist())
        {
            return;
        }
        // Fills the shared dialog with this package's icon, texts, price and reward callback
        // before showing it. The price is copied from inappLabel.
        packageDialog.setIconSpriteSize(432, 428);
        packageDialog.icon.spriteName = "ui_store_starter";
        packageDialog.indexOfIap = indexOfIap;
        packageDialog.packageName.text = LanguageManager.instance.translate("starterDes");
        packageDialog.packageName.trueTypeFont = LanguageManager.instance.getLanguageFont();
        packageDialog.packageTag.text = "FOR STARTER!";
        packageDialog.inappPrice.text = inappLabel.text;
        packageDialog.onReward = new EventDelegate (this, "doRewardPackage");
        packageDialog.show();
    }

    bool isOwnMagic(string prefName)
    {
        return PrefManager.instance.getIntValue (prefName) > 0 ? true : false;
    }

    public void buyItem()
    {
        if (isAvailablePackageExist())
        {
            IapManager.Instance.buy(indexOfIap, new EventDelegate (this, "doRewardPackage"));
        }
    }

    public void doRewardPackage()
    {
        // Adds rewardSoul to the stored total. Each package magic is then set to 1 only while it
        // is still 0, so a magic already at a higher value keeps that value.
        int currentSoul = PrefManager.instance.getIntValue ("soul");
        
        int rewardedSoul = currentSoul + rewardSoul;
        PrefManager.instance.setIntValue ("soul", rewardedSoul);
        
        if (PrefManager.instance.getIntValue (magicSpearPrefName [0]).Equals (0))
        {
            PrefManager.instance.setIntValue (magicSpearPrefName [0], 1);
        }
        
        if (PrefManager.instance.getIntValue (magicSpearPrefName [1]).Equals (0))
        {
            PrefManager.instance.setIntValue (magicSpearPrefName [1], 1);
        }
        
        if (PrefManager.instance.getIntValue (magicSpearPrefName [2]).Equals (0))
        {
            PrefManager.instance.setIntValue (magicSpearPrefName [2], 1);
        }
        
        // The slots are written before syncData, so the sync runs after every reward preference is
        // set.
        openSlot();
        
        GameDataManager.instance.syncData();

        ToastMessenger.instance.toast("Complete purchase..", "upgrade");
        
        // isLegendThreeUnlocked and isAllMagicUnlocked both return true. As a result, every reward
        // sets magic22 to 1 and reports progress 100 for achievements 6 and 8.
        ifGetAllLegendThenUnleashedEternalBlade();
        
        if (isAllMagicUnlocked())
        {
            SocialPlatformManager.Instance.ReportAchievementProgress(8, 100);
        }
        
        // Refreshing here greys out the entry at once if the reward made the package unavailable.
        updateUI();
    }
    
    /// <summary>
    /// Changes at most two slots from -2 to -1, scanning upward from slot1. E.g. with slot3, slot5
    /// and slot7 at -2, only slot3 and slot5 change.
    /// </summary>
    void openSlot()
    {
        int totalOpendSlot = 0;
        
        for (int i = 1; i <= 8; i++)
        {
            if (PrefManager.instance.getIntValue("slot" + i).Equals(-2))
            {
                PrefManager.instance.setIntValue("slot" + i, -1);
                totalOpendSlot++;
                
                if (totalOpendSlot.Equals(2))
                {
                    return;
                }
            }
        }
    }
    
    void ifGetAllLegendThenUnleashedEternalBlade()
    {
        if (isLegendThreeUnlocked())
        {
            SocialPlatformManager.Instance.ReportAchievementProgress(6, 100f);
            PrefManager.instance.setIntValue("magic22", 1);
            // The unleash toast is delayed one second, so it follows the purchase toast shown
            // earlier in doRewardPackage.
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
}
