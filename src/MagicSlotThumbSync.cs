/*
 * Fills eight slot icons from saved ints: -2 shows the lock icon, -1 the empty icon, and any other
 * value indexes magicInfos.
 */
using UnityEngine;

public class MagicSlotThumbSync : MonoBehaviour {
	public UISprite[] slotSprites;

  public void updateUI() {
    for(int i = 0 ; i < 8 ; i++) {
      // Keys run slot1 to slot8, so slotSprites needs at least eight entries.
      int magicIndex = PrefManager.instance.getIntValue("slot"+(i+1));
      if(magicIndex.Equals(-2)){
        slotSprites[i].spriteName = "ui_icon_lock";
      } else if(magicIndex.Equals(-1)){
        slotSprites[i].spriteName = "ui_icon_empty";
      } else {
        slotSprites[i].spriteName = GameDataManager.instance.magicInfos[magicIndex].spriteName;
      }

    }
  }
}
