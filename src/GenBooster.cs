/*
 * Each goNextLevel call raises the target's sleepPerTick by 0.4 (0.8, then 1.2, and so on) and
 * then stops and restarts the ticker.
 */
using UnityEngine;

public class GenBooster : MonoBehaviour {

    public TimeTicker target;
    float startValue = 0.4f;
    float increaseValue = 0.4f;
	
    public void goNextLevel() {
        startValue += increaseValue;
        target.sleepPerTick = startValue;
        target.stop();
        target.start();
    }


}
