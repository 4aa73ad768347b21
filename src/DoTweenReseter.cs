/*
 * Restarts a set of DOTween animations each time the object is enabled and pauses them when it is
 * disabled, with a flag for each behaviour. playForward runs onPlayForward before restarting the
 * tweens.
 */
using UnityEngine;
using DG.Tweening;


public class DoTweenReseter : MonoBehaviour
{
    public DOTweenAnimation[] tweens;
    public EventDelegate onPlayForward;

    public bool playForwardOnEnable = true;
    public bool pauseOnDisable = true;

    void OnEnable()
    {
        if(playForwardOnEnable)
        {
            playForward();
        }

    }

    public void playForward()
    {

        if(onPlayForward != null)
        {
            onPlayForward.Execute();
        }
        for (int i = 0; i < tweens.Length; i++)
        {
            DOTweenAnimation tween = tweens[i];
            // DORestart plays from the beginning instead of resuming, so every enable starts the
            // animation fresh.
            tween.DORestart();
        }
    }


    void OnDisable()
    {
        if (pauseOnDisable)
            pause();
    }

    public void pause()
    {
        for (int i = 0; i < tweens.Length; i++)
        {
            DOTweenAnimation tween = tweens[i];
            tween.DOPause();

        }
    }
}
