/*
 * When the hidden item is found, shows a dialog and adds rewardSoul to the stored soul count.
 */
using UnityEngine;

public class AporiaHiddenSoul : HiddenItemManager
{
    public DialogManager getHiddenDialog;
    public int rewardSoul = 1111;

    protected override void onGetHiddenItem()
    {
        getHiddenDialog.show();
        int soul = PrefManager.instance.getIntValue("soul");
        PrefManager.instance.setIntValue( "soul", soul + rewardSoul);
    }
}
