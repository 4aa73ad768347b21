/*
 * Sells a package of one legend magic and one util magic plus souls. setReward must run first: it
 * stores the two indices and the soul amount, and points onReward at doRewardPackage. buyMagic
 * then maps the indices to a purchase item number, passes onReward to the purchase call and closes
 * the dialog. doRewardPackage credits souls and marks both magics owned. It then checks for the
 * full legend set and for all magics before refreshing the store.
 */
using UnityEngine;
using System;

public class AporiaPackageDialogManager : PackageDialogManager {

	public PackageStoreItem packageStoreItem;
	public TabEventHandler tabEventHandler;
	private int legendIndex;
	private int utilIndex;
	private int rewardSoul;

	private string[] magicLegendPrefName = new string[3] {"magic19", "magic17", "magic18"}; 
	private string[] magicUtilPrefName = new string[3] {"magic20", "magic15", "magic21"};

	/// <summary>
	/// Row is legendIndex and column is utilIndex, so legend 1 with util 2 gives item 16; indices
	/// outside 0–2 throw.
	/// </summary>
	private int[ , ] iapIndexMap = new int[ , ] {
		{11, 12, 13},
		{14, 15, 16},
		{17, 18, 19}
	};

	public override void buyMagic()
	{
		//iap resource call
		int buyItemNumber = iapIndexMap[legendIndex, utilIndex];
		// Souls and magics are granted only through onReward; cancel() runs straight after the buy
		// request.
		IapManager.Instance.buy( buyItemNumber, onReward );
		cancel();
	}

	///only use in here
	public void setReward( int legendIndex , int utilIndex , int rewardSoul ){
		// The delegate finds its target by the method name string, so it must match
		// doRewardPackage.
		onReward = new EventDelegate( this, "doRewardPackage" );
		this.legendIndex = legendIndex;
		this.utilIndex = utilIndex;
		this.rewardSoul = rewardSoul;
	}

	public void doRewardPackage(){
		int soul = PrefManager.instance.getIntValue("soul");
		PrefManager.instance.setIntValue( "soul", soul + rewardSoul );
		
		// legendIndex picks from magic19/17/18 and utilIndex from magic20/15/21; the value 1 marks
		// the magic as owned.
		PrefManager.instance.setIntValue( magicLegendPrefName[legendIndex], 1 );
		PrefManager.instance.setIntValue( magicUtilPrefName[utilIndex], 1 );
		GameDataManager.instance.syncData();
		
		ToastMessenger.instance.toast("Complete purchase..", "upgrade");
		// Runs after the legend pref is set, so a package that completes the trio unlocks magic22
		// here, before the all-magic check.
		ifGetAllLegendThenUnleashedEternalBlade();
		
		if ( isAllMagicUnlocked() ) {
			SocialPlatformManager.Instance.ReportAchievementProgress(GPGSIds.achievement_unbounded, 100.0);
		}

		packageStoreItem.refreshItem();//in iap shop , disable this package
		tabEventHandler.showStoreTab();
	}

	bool isOwnMagic( string prefName ){
		return PrefManager.instance.getIntValue(prefName) > 0 ? true : false;
	}

	void ifGetAllLegendThenUnleashedEternalBlade(){
		if( isLegendThreeUnlocked() ){
			SocialPlatformManager.Instance.ReportAchievementProgress(GPGSIds.achievement_legends_forge_trilogy, 100.0);
			PrefManager.instance.setIntValue("magic22", 1);
			// The unleash toast is scheduled by method name one second later.
			Invoke("delayToast", 1.0f);
		}
	}

	void delayToast(){
		ToastMessenger.instance.toastOnce("Eternal Blade has been unleashed..", "upgrade");
	}

	bool isLegendThreeUnlocked(){
		int unlockedLegendCount = 0;
		PrefManager pref = PrefManager.instance;
		if( pref.getIntValue("magic17") > 0 ) unlockedLegendCount ++;
		if( pref.getIntValue("magic18") > 0 ) unlockedLegendCount ++;
		if( pref.getIntValue("magic19") > 0 ) unlockedLegendCount ++;
		// All three legend prefs must be above zero.
		return unlockedLegendCount.Equals( 3 );
	}

	bool isAllMagicUnlocked(){
		int unlockedMagicCount = 0;
		PrefManager pref = PrefManager.instance;

		// Counts magic1 to magic22, and any nonzero value counts, so all 22 must be set for the
		// achievement.
		for( int i = 1; i <= 22; i ++ )
		{
			unlockedMagicCount += pref.getIntValue( "magic"+i ).Equals(0) ? 0 : 1;
		}
		return unlockedMagicCount.Equals(22);
	}
}
