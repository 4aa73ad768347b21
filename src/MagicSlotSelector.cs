/*
 * Refreshes selectItem's UI when saved selections load, ignoring the names, and saves nothing.
 */
using UnityEngine;

public class MagicSlotSelector : SelectMultiItemManager {
	public UISprite[] slotSprites;
	public SelectItem selectItem;
	
	public override void onPreviousSelectedItemLoad(string[] nameOfSelectedItems) {
		selectItem.updateUI();
	}

	public override void saveSeletedItemToPref() {
		//nothing
	}	
}
