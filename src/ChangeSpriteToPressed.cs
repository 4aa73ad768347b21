/*
 * Drives a guide cursor: after a move it shows the press sprite, four seconds later the click
 * sprite, then replays the move tween from its start; quit ends the guide.
 */
using UnityEngine;

public class ChangeSpriteToPressed : MonoBehaviour {

	public VisualGuide visualGuide;
	public UISprite cursorSprite;
	public TweenPosition moveTween;
	public string beforeSpriteName = "ui_press_and_hold";
	public string afterSpriteName = "ui_click";

	public void onMoveComplete()
	{
		cursorSprite.spriteName = beforeSpriteName;
		cursorSprite.MakePixelPerfect();

		Invoke ("onPressComplete", 4.0f);
	}

	public void onPressComplete()
	{
		cursorSprite.spriteName = afterSpriteName;
		cursorSprite.MakePixelPerfect();

		moveTween.ResetToBeginning();
		moveTween.PlayForward();
	}

	public void quit()
	{
		visualGuide.doneGuide();
	}

}
