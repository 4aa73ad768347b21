// Replacement for NGUI's tweens (UITweener, TweenAlpha, TweenScale, TweenPosition): advance over duration in Update and sample from/to.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
    public float duration = 1f;
    public float tweenFactor;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    [SerializeField] bool mForward = true;

    public void PlayForward() { mForward = true; enabled = true; }
    public void PlayReverse() { mForward = false; enabled = true; }

    public void ResetToBeginning() {
        tweenFactor = mForward ? 0f : 1f;
        Sample(tweenFactor);
    }

    protected void Update() {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        // Always linear and played once, unlike NGUI, whose tweener also applies its animation
        // curve and its loop or ping-pong style.
        tweenFactor = System.Math.Clamp(tweenFactor + (mForward ? step : -step), 0f, 1f);
        Sample(tweenFactor);
        if (mForward ? tweenFactor < 1f : tweenFactor > 0f) return;
        enabled = false;
        foreach (EventDelegate d in onFinished.ToArray()) d.Execute();
    }

    protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener {
    public float from = 1f, to = 1f;
    protected override void Sample(float f) {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = from + (to - from) * f;
    }
}

public class TweenScale : UITweener {
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float f) { transform.localScale = from + (to - from) * f; }
}

public class TweenPosition : UITweener {
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localPosition = from + (to - from) * f; }
}
