/*
 * Places owned magic into the first empty slot of eight. Slots are stored as prefs slot1 to slot8,
 * holding a GameDataManager magic index, -1 for empty or -2 for locked. Clicking magic that is
 * already placed hands its slot to EraseItem, so a second click removes it instead of placing a
 * copy. updateUI redraws each slot's level label and sprite from prefs and turns on the list
 * marker for each placed magic.
 */
using UnityEngine;

public class SelectItem : ItemClickListener {

	public UIButton[] magicSlots;
	public UILabel[] magicLevels;
	public GameObject[] magicSelected;
	public string emptySpriteName;
	public UISprite[] slotSprites;
	public EraseItem eraseItem;
	public VisualGuide finalVisualGuide;
	
	/// <summary>
	/// One tween per slot, filled in Awake in slot order.
	/// </summary>
	private DG.Tweening.DOTweenAnimation[] tween = new DG.Tweening.DOTweenAnimation[8];
	
	protected override void Awake(){
		base.Awake();
		for(int i = 0 ; i < magicSlots.Length ; i++){
			tween[i] = magicSlots[i].gameObject.GetComponent<DG.Tweening.DOTweenAnimation>();
		}
	}
	
	public override void onItemClick(GameObject item){
		
		int index = GameDataManager.instance.indexOf(item.name);
		
		// Ownership is read from pref magicN, where N is the 1-based GameDataManager index. A
		// value above zero counts as owned.
		if(!isOwnMagic(item.name)){
			return;
		}
		
		if(isDuplicatedMagicExist(index)){
			eraseItem.onItemClick(getDuplicatedSlot(index));
			return;
		}
		
		finalVisualGuide.doneGuide();
		// Only the first empty slot receives the magic. If every slot is filled or locked, nothing
		// is placed, though the guide is still marked done.
		for(int i = 0 ; i < 8 ; i++){
			if(PrefManager.instance.getIntValue("slot"+(i+1)).Equals(-1)){
				
				magicSlots[i].normalSprite = item.name;
				
				magicSlots[i].GetComponent<UISprite>().MakePixelPerfect();
				PrefManager.instance.setIntValue("slot"+(i+1), index);

				tween[i].DORewind();
				tween[i].DOPlay();

				updateUI();
				
				break;
			}
		}	
	}
	
	// update the UIs of this screen
	public void updateUI(){
		
		GameDataManager gameDataManager = GameDataManager.instance;
		
		for(int i = 0 ; i < magicSlots.Length ; i++){
			
			int magicIndex = PrefManager.instance.getIntValue("slot"+(i+1));
			
			if(magicIndex.Equals(-1)){
				magicLevels[i].text = " ";
				slotSprites[i].spriteName = "ui_icon_empty";
				magicSlots[i].normalSprite = "ui_icon_empty";
				
			}else if(magicIndex.Equals(-2)){
				magicLevels[i].text = " ";
				slotSprites[i].spriteName = "ui_icon_lock";
				magicSlots[i].normalSprite = "ui_icon_lock";

			}else{
				magicLevels[i].text = "LV " + gameDataManager.magicInfos[magicIndex].currentLevel;
				// updateUI only turns markers on. EraseItem turns off the marker of magic it
				// removes before calling updateUI.
				setSelectedUIOnMagicList(gameDataManager.magicInfos[magicIndex].spriteName);
				slotSprites[i].spriteName = gameDataManager.magicInfos[magicIndex].spriteName;
				magicSlots[i].normalSprite = gameDataManager.magicInfos[magicIndex].spriteName;
				
			}
			slotSprites[i].MakePixelPerfect();
		}
	}
	
	private void applyUnselectedUI(){
		for(int i = 0 ; i < magicSelected.Length ; i++){
			magicSelected[i].SetActive(false);
		}
	}
	
	private void setSelectedUIOnMagicList(string magicSpriteName){
		magicSelected[indexOf(magicSpriteName)].SetActive(true);
	}
	
	private bool isOwnMagic(string itemName){
		if(PrefManager.instance.getIntValue("magic" + (1+GameDataManager.instance.indexOf(itemName))) > 0){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Example: if slot3 holds index 5, clicking magic 5 finds it here, and getDuplicatedSlot
	/// returns magicSlots[2].
	/// </summary>
	private bool isDuplicatedMagicExist(int index){
		for(int i = 0 ; i < 8 ; i++){
			if(PrefManager.instance.getIntValue("slot"+(i+1)).Equals(index)){
				return true;
			}
		}
		return false;
	}
	
	private GameObject getDuplicatedSlot(int index){
		for(int i = 0 ; i < 8 ; i++){
			if(PrefManager.instance.getIntValue("slot"+(i+1)).Equals(index)){
				return magicSlots[i].gameObject;
			}
		}
		return null;
	}
}
