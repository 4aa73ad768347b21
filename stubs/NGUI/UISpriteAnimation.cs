// Replacement for NGUI's UISpriteAnimation: records that the frame animation plays (no atlas, no frames).
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour {
    public bool isPlaying;
    public int frameIndex;
    public void Play() { isPlaying = true; }
    public void ResetToBeginning() { isPlaying = true; frameIndex = 0; }
}
