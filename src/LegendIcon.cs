/*
 * Shows ownSpriteName when the PrefTo base reports a match for its pref, otherwise
 * notOwnSpriteName.
 */
using UnityEngine;

public class LegendIcon : PrefTo {

    public UISprite icon;
    public string notOwnSpriteName;
    public string ownSpriteName;

    public override void onTargetPrefMatchValue() {
        icon.spriteName = ownSpriteName;
    }

    public override void onTargetPrefNOTMatchValue() {
        icon.spriteName = notOwnSpriteName;
    }

}
