/*
 * Moves a button icon by a fixed offset while a finger is down and puts it back on release, in
 * world or local coordinates as posType selects. Start records the starting position, so fingerUp
 * always returns the icon to where it sat at Start. Two presses without a release add the offset
 * twice.
 */
using UnityEngine;

public class ButtonIconPositionUpdater : MonoBehaviour {

	private Transform thisTrans;

	public PosType posType;

	public float posXDelta;
	public float posYDelta;
	private Vector2 originPos;

	void Start(){
		switch(posType){
		case PosType.World:
			thisTrans = transform;
			originPos = thisTrans.position;
			break;
		case PosType.Local:
			thisTrans = transform;
			originPos = thisTrans.localPosition;
			break;
		}
	}

	public void fingerDown () {
		switch(posType){
		case PosType.World:
			// Assigning a Vector2 to a Transform position sets z to 0.
			thisTrans.position = new Vector2(thisTrans.position.x + posXDelta, thisTrans.position.y + posYDelta);
			break;
		case PosType.Local:
			thisTrans.localPosition = new Vector2(thisTrans.localPosition.x + posXDelta, thisTrans.localPosition.y + posYDelta);
			break;
		}
	}

	public void fingerUp () {
		switch(posType){
		case PosType.World:
			thisTrans.position = originPos;
			break;
		case PosType.Local:
			thisTrans.localPosition = originPos;
			break;
		}
	}

}
