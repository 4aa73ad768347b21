/*
 * Store entry for one magic. When the magic is owned, the entry greys itself out and shows sold
 * out. Otherwise it opens the shared StoreMagicDialog with its magic index, IAP index and price.
 * Ownership is read from PrefManager each time, on Start and on every OnEnable.
 */
using UnityEngine;

public class StoreItem : MonoBehaviour
{
    public int indexOfIap;
    public int index;
    public UISprite icon;
    public GameObject soldOut;
    public UILabel inappLabel;
    public UILabel magicName;
    public StoreMagicDialog storeDialog;
    public float itemPrice;
    // Use this for initialization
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
        if (isOwnMagic())
        {
            icon.color = new Color(0.3f, 0.3f, 0.3f);
            inappLabel.color = new Color(0.3f, 0.3f, 0.3f, 0.3f);
            magicName.alpha = 0.3f;
            soldOut.SetActive(true);    
        }
        else
        {
            icon.color = new Color(1f, 1f, 1f);
            inappLabel.color = new Color(1f, 1f, 1f, 1f);
            magicName.alpha = 1f;
            soldOut.SetActive(false); 
        }
    }
    
    public void showInappItemDialog()
    {
        // An owned magic opens no dialog.
        if (isOwnMagic())
        {
            return;
        }
        
        storeDialog.indexOfMagic = index;
        storeDialog.indexOfIap = indexOfIap;
        storeDialog.setInappPrice(itemPrice);
        storeDialog.show();
    }
    
    bool isOwnMagic()
    {
        // Preference keys are 1-based while index is 0-based, so index 7 reads "magic8"; any value
        // above 0 counts as owned.
        return PrefManager.instance.getIntValue ("magic" + (index + 1)) > 0 ? true : false;
    }
}
