/*
 * Area magic that pulls enemies toward a fixed point: each enemy passed to onHitted is handed
 * blackHolePos and the during time, and no damage is dealt here. fireMagic sizes the particle
 * effect from the transform's x scale, shows it and schedules quitMagic after duration, which
 * hides the shape sprites and deactivates the object.
 */
using UnityEngine;

public class BlackHoleMagic : ShapeMagic {
	public Vector3 blackHolePos;
	public float during;

  public ParticleSystem effectParticle;

	public override void initMagicSpec() {
		MagicInfo info = GameDataManager.instance.magicInfos[14];
		coolTime = info.coolTime;
		currentCharge = coolTime;
	}
	
	/// <summary>
	/// There is no hit-window check here, so any call drags the enemy.
	/// </summary>
	public override void onHitted (Collider2D enemy) {
		enemy.GetComponent<Enemy>().draggedByBlackHole(blackHolePos, during);
	}

	public override void fireMagic() {
		if(!string.IsNullOrEmpty(effectSound)) {
			SoundManager.instance.playEffect(effectSound);
		}
    setEffectParticleSizeByColliderSize();
		effect.SetActive(true);
		isMagicFired = true;	
		currentCharge = 0;
		Invoke (FUNC_QUIT_MAGIC, duration);
		stopTargetingAnim();
	}

  public override void startTargetingAnim() {
    for(int i = 0 ; i < shape.Length ; i++) {
      shape[i].enabled = true;
    }
  }

  public override void stopTargetingAnim() {
    for(int i = 0 ; i < shape.Length ; i++) {
      shape[i].enabled = false;
    }
  }

	public override void quitMagic() {
    foreach(SpriteRenderer s in shape) {
      s.enabled = false;
    }
		isMagicFired = false;
		effect.SetActive(false);
		this.gameObject.SetActive(false);
	}

  /// <summary>
  /// Bands by x scale, e.g. 2.0 falls under 2.5 and gives size 9; above 4.3 no branch matches and
  /// the previous size stays.
  /// </summary>
  void setEffectParticleSizeByColliderSize() {
    if(thisTrans.localScale.x < 0.5f) {
      effectParticle.startSize = 4f;
    } else if(thisTrans.localScale.x < 1.5f) {
      effectParticle.startSize = 6f;
    } else if(thisTrans.localScale.x < 2.5f) {
      effectParticle.startSize = 9f;
    } else if(thisTrans.localScale.x < 3.5f) {
      effectParticle.startSize = 13f;
    } else if(thisTrans.localScale.x <= 4.3f) {
      effectParticle.startSize = 14f;
    }
  }
}
