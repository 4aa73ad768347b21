/*
 * Detail dialog for the magic at indexOfMagic. updateUI and buyMagic have empty bodies, so
 * enabling it changes no labels; cancel hides it through DialogManager.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class MagicInfoDialog : MonoBehaviour {

    public int indexOfMagic;
    public UISprite desImg;
    public UILabel magicName;
    public UILabel damage;
    public UILabel upgradeDamage;
    public UILabel coolTime;
    public UILabel magicType;
    public UILabel description;

    public DialogManager dialogManager;
    
    void OnEnable() {
        updateUI();
    }

    void updateUI() {
         
    }

    public void buyMagic() {

    }

    public void cancel() {
        dialogManager.hide();
    }
}
