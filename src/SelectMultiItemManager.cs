using UnityEngine;

/// <summary>
/// Base for fixed-size selection lists. Subclasses fill the list in onPreviousSelectedItemLoad and
/// persist it in saveSeletedItemToPref.
/// </summary>
public class SelectMultiItemManager : MonoBehaviour {

	public static SelectMultiItemManager instance {set;get;}

	private string[] nameOfSelectedItems;

	public int maxSelection;
	public string selectionPrefName;


	void Awake(){
		// create singleton object
		if(instance == null){
			instance =  this.GetComponent<SelectMultiItemManager>();
		}
		// The length is fixed here. Changing maxSelection after Awake does not resize the array.
		nameOfSelectedItems =  new string[maxSelection];
		// assign empty string variable of 'nameOfSelectedItems'
		loadSelectedItemFromPref ();
	}

	private void loadSelectedItemFromPref(){
		// Blanking every entry first keeps the Equals calls in selectItem from hitting null
		// entries.
		for(int i = 0 ; i < nameOfSelectedItems.Length ; i++){
			nameOfSelectedItems[i] =  string.Empty;
		}
		onPreviousSelectedItemLoad (nameOfSelectedItems);
	}

	public virtual void onPreviousSelectedItemLoad(string[] nameOfSelectedItems){
	}

	// this method is executed when the game element selection screen showing is finished
	void OnDestroy () {
		saveSeletedItemToPref ();
	}

	// the child class has to implement this since it will be difference by which form or data type it has for selection.
	public virtual void saveSeletedItemToPref(){

	}

	// erase one from seleted battle, piece, magic
	public void eraseItem(string itemName){
		// itemName must be present. Otherwise IndexOf returns -1 and the indexer throws.
		nameOfSelectedItems[System.Array.IndexOf(nameOfSelectedItems, itemName)] = string.Empty;
	}

	public void eraseItem(int itemIndex){
		 nameOfSelectedItems[itemIndex] = string.Empty;
	}

	// select one from battle/magic/piece selection
	public void selectItem(string itemName){
		// An item that is already selected is ignored. If no entry is empty, nothing changes.
		for(int i = 0 ; i < nameOfSelectedItems.Length ; i++){
			if(nameOfSelectedItems[i].Equals(itemName)){
				return;
			}
		}

		for(int i = 0 ; i < nameOfSelectedItems.Length ; i++){
			if(nameOfSelectedItems[i].Equals(string.Empty)){
				nameOfSelectedItems[i] =  itemName;
				break;
			}
		}
	}


	/// <summary>
	/// Returns the live array, so changes by the caller alter the selection itself.
	/// </summary>
	public string[] getNameOfSelectedItems(){
		return nameOfSelectedItems;
	}
	
}
