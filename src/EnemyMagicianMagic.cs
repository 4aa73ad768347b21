/*
 * Pooled magic effect that caches its transform on enable. setRandomPositionNearCrystal moves it
 * to a random point with x from -6 to 6 and y between -3.2 and -2.6.
 */
using UnityEngine;

public class EnemyMagicianMagic : SelfDeactivater {

    public Animator animator;
    private Transform thisTrans;

    protected override void OnEnable() {
        base.OnEnable();
        if(thisTrans == null) {
            thisTrans = transform;
        }
        
    }

    public void setRandomPositionNearCrystal() {
        // Also caches here, in case this runs before OnEnable.
        if (thisTrans == null) {
            thisTrans = transform;
        }
        thisTrans.position = new Vector3(Random.Range(-6f, 6f), Random.Range(-2.6f, -3.2f), 0f);
    }
}
