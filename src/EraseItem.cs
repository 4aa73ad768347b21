/*
 * Handles clicks on the eight magic slots, stored as prefs slot1 to slot8. A value of zero or more
 * there is a magic index, -1 an empty slot and -2 a locked slot. Clicking a filled slot clears its
 * list marker, empties the slot, replays its tween and refreshes SelectItem. Clicking a locked
 * slot prices the unlock by how many slots are already open and shows the unlock dialog.
 */
using UnityEngine;

public class EraseItem : ItemClickListener {

	public string emptySpriteName;
	public UILabel[] magicLevels;
	public UIButton[] magicSlots;
	public SelectItem selectItem;
	
	public UnlockMagicSlotDialog unlockSlotDialog;
	public VisualGuide slotVisualGuide;
	

	public override void onItemClick(GameObject item){
		
		// indexOf is 0-based while the pref names start at slot1, hence the +1.
		string prefName = "slot"+(indexOf(item)+1);
		
		int magicInfoIndex = PrefManager.instance.getIntValue(prefName);
		
		if(magicInfoIndex >= 0){
			
			// erase data of the item
			int magicIndex = PrefManager.instance.getIntValue(prefName);
			string spriteName = GameDataManager.instance.magicInfos[magicIndex].spriteName;
			
			int i = selectItem.indexOf(spriteName);
			
			if(!i.Equals(-1)){
				selectItem.magicSelected[i].SetActive(false);
			}
			
			// change data and UI of item
			DG.Tweening.DOTweenAnimation tween = item.GetComponent<DG.Tweening.DOTweenAnimation>();
			tween.DORewind();
			tween.DOPlay();
			
			item.GetComponent<UIButton>().normalSprite = "ui_icon_empty";
			item.GetComponent<UISprite>().MakePixelPerfect();
			PrefManager.instance.setIntValue(prefName, -1);
			
			selectItem.updateUI();
			
		}else if(magicInfoIndex.Equals(-2)){
			slotVisualGuide.doneGuide();
			
			int diaPrice = 100;
			// Example: with slots 1 to 3 open and the rest locked, the count is 3 and the price is
			// 600. Any count outside 1 to 7 keeps the default of 100.
			switch(getNumberOfOpenedSlot()){
			case 1:
				diaPrice = 100;
				break;
			case 2:
				diaPrice = 200;
				break;
			case 3:
				diaPrice = 600;
				break;
			case 4:
				diaPrice = 1200;
				break;
			case 5:
				diaPrice = 3600;
				break;
			case 6:
				diaPrice = 7200;
				break;
			case 7:
				diaPrice = 15000;
				break;	
			}
			
			unlockSlotDialog.setData(diaPrice, indexOf(item)+1);
			unlockSlotDialog.show();
		}
	}
	
	private int getNumberOfOpenedSlot(){
		
		int count = 0;
		for(int i = 1 ; i <= 8 ; i++){
			// Counts every slot that is not locked, whether empty or filled.
			if(!PrefManager.instance.getIntValue("slot"+i).Equals(-2)){
				count++;
			}
		}
		
		return count;
	}
}
