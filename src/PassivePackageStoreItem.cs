/*
 * Fills the shared package dialog with a fixed passive offer and gives it doRewardPackage as the
 * reward callback. The reward adds rewardSoul to the soul pref and applies rewardLevel to four
 * passive level prefs. It then syncs game data and runs the same unlock and achievement steps as
 * the magic pack.
 */
using UnityEngine;

public class PassivePackageStoreItem : MonoBehaviour {
	
	public int indexOfIap;
	public int rewardSoul;
	public int rewardLevel;
	
	public PackageDialogManager packageDialog;
	private string[] magicPassivePrefName = new string[]{
		"crystalLevel","swordMasterLevel","soulGatherLevel","userLevel",
	};
	
	
	
	public void showInappItemDialog(){
		packageDialog.setIconSpriteSize (524, 432);
		packageDialog.icon.spriteName = "ui_store_passive";
		packageDialog.indexOfIap = indexOfIap;
		packageDialog.packageName.text = LanguageManager.instance.translate ("passiveDes");
		packageDialog.packageName.trueTypeFont = LanguageManager.instance.getLanguageFont ();
		packageDialog.packageTag.text = "PASSIVE PACK!";
		packageDialog.inappPrice.text = "$2.99";
		// Bound by method name, so doRewardPackage must keep this name.
		packageDialog.onReward = new EventDelegate (this, "doRewardPackage");
		packageDialog.show ();
	}
	
	
	// iap delegation call this method on callback.
	public void doRewardPackage(){
		int soul = PrefManager.instance.getIntValue ("soul");
		int resultSoul = soul + rewardSoul;
		PrefManager.instance.setIntValue ("soul", resultSoul);

		rewardPassive ();

		GameDataManager.instance.syncData ();
		
		ToastMessenger.instance.toast("Complete purchase..","upgrade");
		ifGetAllLegendThenUnleashedEternalBlade ();
		if (isAllMagicUnlocked ()) {
			SocialPlatformManager.Instance.ReportAchievementProgress(8, 100.0);
		}
	}

	
	private void rewardPassive(){
		// Applies rewardLevel to all four keys with addIntValue, unlike the soul reward, which is
		// read, summed and then set.
		for (int i=0; i<magicPassivePrefName.Length; i++) {
			PrefManager.instance.addIntValue(magicPassivePrefName[i], rewardLevel);
		}
	}
	
	private void ifGetAllLegendThenUnleashedEternalBlade(){
		if (isLegendThreeUnlocked ()) {
			SocialPlatformManager.Instance.ReportAchievementProgress(6, 100.0);
			PrefManager.instance.setIntValue("magic22",1);
			// delayToast runs one second later, after the purchase toast.
			Invoke("delayToast",1f);
		}
	}
	private void delayToast(){
		ToastMessenger.instance.toastOnce("Eternal Blade has been unleashed..","upgrade");
	}
	
	private bool isLegendThreeUnlocked(){
		return true;
	}
	
	private bool isAllMagicUnlocked(){
		return true;
	}
}
