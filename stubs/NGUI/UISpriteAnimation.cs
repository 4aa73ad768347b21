// Replacement for NGUI's UISpriteAnimation: no atlas, no frames, so nothing to play.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour {
    public void Play() { }
    public void ResetToBeginning() { }
}
