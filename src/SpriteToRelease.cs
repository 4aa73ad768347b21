/*
 * Swaps a cursor sprite in two steps. onMoveComplete shows beforeSpriteName, and one second later
 * onPressComplete shows afterSpriteName and replays moveTween from its start.
 */
using UnityEngine;

public class SpriteToRelease : MonoBehaviour 
{
    public UISprite cursorSprite;
    public TweenPosition moveTween;

    public string beforeSpriteName = "ui_press_and_hold";
    public string afterSpriteName = "ui_click";

    public void onMoveComplete()
    {
        cursorSprite.spriteName = beforeSpriteName;
        cursorSprite.MakePixelPerfect();
        Invoke("onPressComplete", 1f);
    }

    public void onPressComplete()
    {
        cursorSprite.spriteName = afterSpriteName;
        cursorSprite.MakePixelPerfect();
        moveTween.ResetToBeginning();
        moveTween.PlayForward();
    }
}
