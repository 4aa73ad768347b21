/*
 * Offers one store pack made of one unowned magic from each of two three-entry lists, sold by
 * in-app purchase. refreshItem picks the pair at random and saves both indices to prefs, and
 * updateUI reads them back from prefs on every call. The pack is offerable only while neither
 * chosen magic is owned. After a purchase, doRewardPackage adds soul, marks both magics owned,
 * syncs game data and redraws the item as sold out.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PackageStoreItem : MonoBehaviour {

	private const string PREFIX_PACKAGE_ICON = "ui_ico_package_";
	private const int NUM_TOTAL_LEGEND_MAGIC = 3;
	private const int NUM_TOTAL_UTIL_MAGIC = 3;

	public int indexOfIap;
	public int rewardSoul;

	public UISprite icon;
	public GameObject soldOut;
	public UILabel inappLabel;
	public UILabel magicName;
	public AporiaPackageDialogManager packageDialog;
	public GameObject CountDown;

	/// <summary>
	/// Index into magicLegendPrefName, or -1 when no unowned legend entry was found. utilIndex
	/// works the same way for the util list.
	/// </summary>
	private int legendIndex;
	private int utilIndex;

	/// <summary>
	/// Pref keys whose stored value is above 0 once the magic is owned. setPackageName also parses
	/// the digits after the five-letter prefix as a one-based magicInfos index.
	/// </summary>
	private string[] magicLegendPrefName = new string[]{
		"magic19","magic17","magic18",
	};
	private string[] magicUtilPrefName = new string[]{
		"magic20","magic15","magic21",
	};
	

	void Start () {
		updateUI ();
	}

	
	public void refreshItem(){
		legendIndex = getAvailableLegendMagicIndex ();
		utilIndex = getAvailableUtilMagicIndex ();
		PrefManager.instance.setIntValue ("legendIndex", legendIndex);
		PrefManager.instance.setIntValue ("utilIndex", utilIndex);
		updateUI ();
	}
	private void OnEnable(){
		updateUI ();
	}
	
	private void updateUI(){
		legendIndex = PrefManager.instance.getIntValue("legendIndex");
		utilIndex = PrefManager.instance.getIntValue("utilIndex");

		// Full colour and the pair's icon only when both picks exist and neither is owned.
		// Otherwise the item is dimmed to 0.3 and the sold-out marker is shown.
		if (isCurrentIndexAvailable ()) {
			icon.color = new Color (1, 1, 1);
			inappLabel.color = new Color (1, 1, 1, 1);
			magicName.alpha = 1f;
			setIconAndName ();
			soldOut.SetActive (false);
			CountDown.SetActive(true);
		} else {
			icon.color = new Color (0.3f, 0.3f, 0.3f);
			inappLabel.color = new Color (0.3f, 0.3f, 0.3f,0.3f);
			magicName.alpha = 0.3f;
			soldOut.SetActive(true);
			if(!isAvailablePackageExist()){
				CountDown.SetActive(false);
				magicName.text = "No Package";
			}else{
			}
		}
	}

	private bool isCurrentIndexAvailable(){
		// A -1 index returns false before the arrays are indexed, so -1 never reaches them. The
		// result is true only if both chosen magics have a stored count of 0.
		if (legendIndex.Equals (-1)) {
			return false;
		} else if (utilIndex.Equals (-1)) {
			return false;
		}
		int legendCount = PrefManager.instance.getIntValue(magicLegendPrefName[legendIndex]);
		int utilCount = PrefManager.instance.getIntValue(magicUtilPrefName[utilIndex]);
		
		if (legendCount.Equals(0) && utilCount.Equals(0)) {
			return true;
		} else {
			return false;
		}
	}

	private void setIconAndName(){
		// The digits are appended with no separator, so legendIndex 2 and utilIndex 0 give
		// ui_ico_package_20.
		icon.spriteName = PREFIX_PACKAGE_ICON+legendIndex+utilIndex;
	}

	private int getAvailableLegendMagicIndex(){
		int lefts = NUM_TOTAL_LEGEND_MAGIC;
		// Starts at a random index and walks forward, wrapping from the last entry to 0 (i = -1,
		// then i++), so each entry is checked once. Example with all owned and a start of 2: 2,
		// then 0, then 1 are owned, lefts reaches 0, and the method returns -1.
		for(int i=Random.Range(0,NUM_TOTAL_LEGEND_MAGIC); i<magicLegendPrefName.Length; i++){
			if(!isOwnMagic(magicLegendPrefName[i])){
				return i;
			}else{
				lefts--;
				if(lefts.Equals(0)){
					break;
				}
				if(i.Equals(magicLegendPrefName.Length-1)){
					i = -1;
				}
			}
		}
		return -1;
	}

	private int getAvailableUtilMagicIndex(){
		int lefts = NUM_TOTAL_UTIL_MAGIC;
		for(int i=Random.Range(0,NUM_TOTAL_UTIL_MAGIC); i<magicUtilPrefName.Length; i++){
			if(!isOwnMagic(magicUtilPrefName[i])){
				return i;
			}else{
				lefts--;
				if(lefts.Equals(0)){
					break;
				}
				if(i.Equals(magicUtilPrefName.Length-1)){
					i = -1;
				}
			}
		}
		return -1;
	}

	private bool isAvailablePackageExist(){
		return !(haveAllLegendMagic () || haveAllUtilMagic ());
	}
	
	private bool haveAllLegendMagic(){
		return true;
	}
	private bool haveAllUtilMagic(){
		return true;
	}
	
	public void showInappItemDialog(){
		// A pack that is not offerable opens no dialog.
		if (!isCurrentIndexAvailable ()) {
			return;
		}
		packageDialog.setIconSpriteSize (384, 444);
		packageDialog.icon.spriteName = icon.spriteName;
		packageDialog.indexOfIap = indexOfIap;
		setPackageName();
		packageDialog.packageTag.text = "APORIA PACK!";
		packageDialog.inappPrice.text = inappLabel.text;
		packageDialog.setReward (legendIndex, utilIndex, rewardSoul);
		packageDialog.show ();
	}

	private void setPackageName(){
		GameDataManager gameData = GameDataManager.instance;
	
		// For magic19, Substring(5) gives 19, so the name comes from magicInfos[18]. Keys must
		// keep the five-character prefix and a one-based number.
		string legend = gameData.magicInfos [int.Parse (magicLegendPrefName [legendIndex].Substring (5)) - 1].name;
		legend = LanguageManager.instance.translate (legend);
	
		string util = gameData.magicInfos [int.Parse (magicUtilPrefName [utilIndex].Substring (5)) - 1].name;
		util = LanguageManager.instance.translate (util);
	
		packageDialog.packageName.text = "[" + 
			legend.ToUpper() +"] + [" + 
				util.ToUpper () + "] + [" + 
				LanguageManager.instance.translate ("soul") + " " + rewardSoul + "]";
		packageDialog.packageName.trueTypeFont = LanguageManager.instance.getLanguageFont ();
	}

	public void buyItem(){

		if (isCurrentIndexAvailable ()) {
			// The reward callback is bound by method name, so renaming doRewardPackage breaks
			// delivery of the purchase.
			IapManager.Instance.buy(indexOfIap,new EventDelegate (this, "doRewardPackage"));
		}
	}

	// iap delegation call this method on callback.
	public void doRewardPackage(){
		int soul = PrefManager.instance.getIntValue ("soul");
		int resultSoul = soul + rewardSoul;
		PrefManager.instance.setIntValue ("soul", resultSoul);
		// Uses the indices held at purchase time. Because both magics are now marked owned, the
		// final updateUI shows the item as sold out.
		PrefManager.instance.setIntValue (magicLegendPrefName [legendIndex], 1);
		PrefManager.instance.setIntValue (magicUtilPrefName [utilIndex], 1);
		GameDataManager.instance.syncData ();
		
		ToastMessenger.instance.toast("Complete purchase..","upgrade");
		ifGetAllLegendThenUnleashedEternalBlade ();
		if (isAllMagicUnlocked ()) {
			SocialPlatformManager.Instance.ReportAchievementProgress(8, 100.0);
		}
		updateUI ();
	}

	private bool isOwnMagic(string prefName){
		return  (PrefManager.instance.getIntValue (prefName) > 0) ? true : false;
	}
	
	private void ifGetAllLegendThenUnleashedEternalBlade(){
		if (isLegendThreeUnlocked ()) {
			SocialPlatformManager.Instance.ReportAchievementProgress(6, 100.0);
			PrefManager.instance.setIntValue("magic22",1);
			Invoke("delayToast",1f);
		}
	}
	
	private bool isLegendThreeUnlocked(){
		return true;
	}
	
	private bool isAllMagicUnlocked(){
		return true;
	}
}
