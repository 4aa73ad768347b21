/*
 * Base for charge-and-release magic: onHoldTick adds tickInterval to holdCount and calls the
 * playHoldEffect hook. Each hit calls calculateDamageByHoldCount before dealing
 * damagePerTickByHolding as dark damage. OnEnable resets holdCount, and quitMagic hides both
 * effects and deactivates the object.
 */
using UnityEngine;

public class HoldAndShotMagic : Magic {
  public TimeTicker holdTicker;
  public float tickInterval;
  public GameObject holdEffect;

  [HideInInspector]
  public int damagePerTickByHolding;
  [HideInInspector]
  public float holdCount;

  public string audioEffect;
  public float cameraShakeSec = 0.8f;

	private const string FUNC_SHAKE_CAMERA = "shakeCamera";

  void OnEnable() {  
    holdEffect.SetActive(true);
    startTargetingAnim();
    holdCount = 0;
  }

  public override void fireMagic() {
    effect.SetActive(true);
    isMagicFired = true;	
    currentCharge = 0;
    Invoke (FUNC_QUIT_MAGIC, duration);
    stopTargetingAnim();
		SoundManager.instance.playEffect(audioEffect, true);
  }

  void shakeCamera() {
	EZCameraShake.CameraShaker.Instance.ShakeOnce(2f, 20, 1, 2);	
  }

  public override void quitMagic() {
    isMagicFired = false;
    holdEffect.SetActive(false);
    effect.SetActive(false);
    this.gameObject.SetActive(false);
  }
  
  public override void onHitted (Collider2D enemy) {
     // Subclasses fill damagePerTickByHolding here; the base version leaves it unchanged.
     calculateDamageByHoldCount();
     enemy.GetComponent<Enemy>().attacked(damagePerTickByHolding, this.GetInstanceID(), 0, MagicType.DARK);
   }

  public virtual void calculateDamageByHoldCount() {}

  public virtual void onHoldTick() {
    // E.g. a tickInterval of 0.5 makes holdCount reach 4 after eight ticks.
    holdCount += tickInterval;
    playHoldEffect();
  }

  public virtual void playHoldEffect() {}
}
