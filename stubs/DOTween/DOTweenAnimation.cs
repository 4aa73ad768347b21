// Replacement for DOTween's animation components (DOTweenAnimation, DOTweenVisualManager): keep play state only.
using UnityEngine;

namespace DG.Tweening {
    /// <summary>
    /// Only records a state word, while DOTween's real methods play tweens.
    /// </summary>
    public class DOTweenAnimation : MonoBehaviour {
        public string state = "rewound";
        public void DORestart(bool fromHere = false) { state = "playing"; }
        public void DOPlay() { state = "playing"; }
        public void DOPause() { state = "paused"; }
        public void DORewind() { state = "rewound"; }
        public void DOPlayBackwards() { state = "backwards"; }
    }

    public class DOTweenVisualManager : MonoBehaviour { }
}
