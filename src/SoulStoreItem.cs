/*
 * Buys a soul pack through IapManager; when the purchase callback runs doRewardSoul, it adds
 * rewardSoul to the stored soul count, syncs game data and shows a toast.
 */
using UnityEngine;

public class SoulStoreItem : MonoBehaviour
{
    public int indexOfIap;
    public int rewardSoul;

	public void buyItem()
    {      
        // The callback is bound by the method name doRewardSoul.
        IapManager.Instance.buy(indexOfIap, new EventDelegate (this, "doRewardSoul"));
    }

    public void doRewardSoul()
    {
        int currentSoul = PrefManager.instance.getIntValue ("soul");
        
        int rewardedSoul = currentSoul + rewardSoul;
        PrefManager.instance.setIntValue ("soul", rewardedSoul);
        GameDataManager.instance.syncData ();
        ToastMessenger.instance.toast ("Complete soul purchase..", "upgrade");
    }
}
