/*
 * Holds inspector references to two scale tweens, one alpha tween and one position tween.
 */
using UnityEngine;

public class AnimationSeq : MonoBehaviour {

	public TweenScale tween1;
	public TweenAlpha tween12;
	public TweenPosition tween2;
	public TweenScale tween3;

	void Awake(){
	}
}
