/*
 * Charged beam magic: while holding, playHoldEffect shakes the camera and sets the beam's
 * maxLineWidth by holdCount. Each hit computes damage from holdCount at that moment.
 */
using UnityEngine;

public class DragonSlaveMagic : HoldAndShotMagic {
	public DragonSlaveEffect dragonSlaveEffect;
	public BoxCollider2D hitBox;
	int effectCounter;
	int effectPer = 4;

	void OnEnable() {  
		dragonSlaveEffect.maxLineWidth = 1f;
    hitBox.size = new Vector2(1f, 30);
    holdEffect.SetActive(true);
    startTargetingAnim();
    holdCount = 0;
	}

	public override void initMagicSpec() {
		MagicInfo info = GameDataManager.instance.magicInfos[16];
    damagePerTick = info.minDamage / LevelManager.tickUnit;
		coolTime = info.coolTime;
		currentCharge = coolTime;
	}

  public override void calculateDamageByHoldCount() {
    // Holds under 1 count as 1 and others are truncated, e.g. damagePerTick 10 with holdCount 3.7
    // gives 10 × 3 / 5 = 6 by integer division.
    int fixedHoldCount = holdCount<1 ? 1 : (int)holdCount;
    damagePerTickByHolding = damagePerTick*fixedHoldCount/5;
  }

  public override void playHoldEffect () {
		effectCounter++;
		// Acts only on every fourth call and only before firing; a holdCount of 3 or less changes
		// nothing, and e.g. 8 takes the second branch.
		if(!isMagicFired && effectCounter >= effectPer) {                      
			effectCounter = 0;
			if(holdCount > 9) {
				EZCameraShake.CameraShaker.Instance.ShakeOnce(2.3f, 20, 1, 2);
				dragonSlaveEffect.maxLineWidth = 5f;
			} else if(holdCount > 7) {
				EZCameraShake.CameraShaker.Instance.ShakeOnce(1.5f, 20, 1, 2);     
				dragonSlaveEffect.maxLineWidth = 3f;
			} else if(holdCount > 6) {
				EZCameraShake.CameraShaker.Instance.ShakeOnce(1.4f, 20, 1, 2);    
				dragonSlaveEffect.maxLineWidth = 3f;
			} else if(holdCount > 5) {
				EZCameraShake.CameraShaker.Instance.ShakeOnce(1.3f, 20, 1, 2);
				dragonSlaveEffect.maxLineWidth = 1f;
			} else if(holdCount > 3) {
				EZCameraShake.CameraShaker.Instance.ShakeOnce(1.1f, 20, 1, 2);	
				dragonSlaveEffect.maxLineWidth = 1f;
			}
		}
	}

	public override void onHitted (Collider2D enemy) {
		calculateDamageByHoldCount();
    enemy.GetComponent<Enemy>().attacked(damagePerTickByHolding, this.GetInstanceID(), 0, MagicType.FIRE);
	}

}
