/*
 * Ice breath magic: while aiming, the shape sprites and a path tween run. fireMagic arms the hit
 * flag, sizes and shows the particle effect, and schedules the flag off after colliderDuration and
 * quitMagic after duration. Each enemy hit while armed is iced and damaged, with maxDamage spread
 * over colliderDuration and tickUnit, e.g. 300 / 1.5 / 10 = 20.
 */
using UnityEngine;
using DG.Tweening;

public class IceBreathMagic : ShapeMagic {
  public ParticleSystem effectParticle;
  public DOTweenVisualManager pathTween;
  public DoTweenReseter anotherTween;

  public override void initMagicSpec() {
	MagicInfo info = GameDataManager.instance.magicInfos[6];
	damagePerTick = (int)(info.maxDamage / colliderDuration / LevelManager.tickUnit);
    stunnigTime = info.typeEffectDuration;
	coolTime = info.coolTime;
	currentCharge = coolTime;
  }

  public override void onHitted (Collider2D enemy) {
    if(isColliderOn) {
      Enemy e = enemy.GetComponent<Enemy>();
      e.statusToIced(stunnigTime);
      e.attacked(damagePerTick, this.GetInstanceID(), stunnigTime, MagicType.ICE);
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
		// Bands by x scale, e.g. 1.5 gives 7; at 1.8 or above no branch matches and the previous
		// size stays.
		if(thisTrans.localScale.x < 0.8f) {
      effectParticle.startSize = 3;
    } else if(thisTrans.localScale.x < 1f) {
      effectParticle.startSize = 4;
    } else if(thisTrans.localScale.x < 1.2f) {
      effectParticle.startSize = 6;
    } else if(thisTrans.localScale.x < 1.6f) {
      effectParticle.startSize = 7;
    } else if(thisTrans.localScale.x < 1.8f) {
      effectParticle.startSize = 9;
    } 
	}

  public override void startTargetingAnim() {
    for(int i = 0 ; i < shape.Length ; i++) {
      shape[i].enabled = true;
    }
    pathTween.enabled = true;
  }

  public override void stopTargetingAnim() {
    for(int i = 0 ; i < shape.Length ; i++) {
      shape[i].enabled = false;
    }
    // Stopping also pauses the second tween and disables the path tween, so no motion continues
    // after firing.
    anotherTween.pause();
    pathTween.enabled = false;
  }
}
