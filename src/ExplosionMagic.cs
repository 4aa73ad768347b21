/*
 * Area fire magic: fireMagic arms the hit flag immediately, sizes and shows the particle effect,
 * and schedules the flag off after colliderDuration and quitMagic after duration. maxDamage is
 * split over tickUnit and colliderDuration, e.g. 300 / 10 / 1.5 = 20 per hit.
 */
using UnityEngine;

public class ExplosionMagic : ShapeMagic {
	public ParticleSystem effectParticle;
	public override void initMagicSpec() {
		MagicInfo info = GameDataManager.instance.magicInfos[0];
    damagePerTick = (int)(info.maxDamage / LevelManager.tickUnit / colliderDuration);
		coolTime = info.coolTime;
		currentCharge = coolTime;
	}

	public override void onHitted (Collider2D enemy) {
    if(isColliderOn) {
      // Objects tagged DummyEnemy are damaged through their DummyEnemy component instead of Enemy.
      if(enemy.tag.Equals("DummyEnemy")){
        enemy.GetComponent<DummyEnemy>().attacked(damagePerTick, this.GetInstanceID(), stunnigTime, MagicType.FIRE);
      } else {
		    enemy.GetComponent<Enemy>().attacked(damagePerTick, this.GetInstanceID(), stunnigTime, MagicType.FIRE);
      }
    }
	}

	public override void fireMagic() {
		if(!string.IsNullOrEmpty(effectSound)) {
			SoundManager.instance.playEffect(effectSound);
		}
    isColliderOn = true;
    setEffectParticleSizeByColliderSize();
		effect.SetActive(true);
		isMagicFired = true;	
		currentCharge = 0;
		Invoke (FUNC_COLLIDER_OFF, colliderDuration);
		Invoke (FUNC_QUIT_MAGIC, duration);
		stopTargetingAnim();
		if(!cameraShakeSec.Equals(0)) {
			Invoke (FUNC_SHAKE_CAMERA, cameraShakeSec);
		}
	}

  void setEffectParticleSizeByColliderSize() {
		// Size bands by x scale, e.g. 1.1 gives 12; at 1.8 or above no branch matches and the last
		// size stays.
		if(thisTrans.localScale.x < 0.8f) {
      effectParticle.startSize = 6;
    } else if(thisTrans.localScale.x < 1f) {
      effectParticle.startSize = 9;
    } else if(thisTrans.localScale.x < 1.2f) {
      effectParticle.startSize = 12;
    } else if(thisTrans.localScale.x < 1.6f) {
      effectParticle.startSize = 18;
    } else if(thisTrans.localScale.x < 1.8f) {
      effectParticle.startSize = 20;
    } 
	}
}
