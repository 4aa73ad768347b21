/*
 * Targeted area magic: fireMagic picks a target, points thisTrans at it and enables the hit
 * collider. Each enemy passed to onHitted is then damaged until OnEnable turns the collider off
 * again.
 */
using UnityEngine;
using DG.Tweening;

public class AbyssalVoid : OneTargetSwitchingMagic {
	public BoxCollider2D collider;

	void OnEnable() {
		startTargetingAnim();
		collider.enabled = false;
	}

	public override void initMagicSpec() {
		MagicInfo info = GameDataManager.instance.magicInfos[18];
		damagePerTick = info.typeEffectDamage / LevelManager.tickUnit;
		coolTime = info.coolTime;
		currentCharge = coolTime;
	}

	public override void fireMagic() {
		targetOn();
		if(target != null) {
			thisTrans = target.transform;
      onHittedTarget(target.GetComponent<Enemy>());
			effect.SetActive(true);
			isMagicFired = true;
			Invoke(FUNC_QUIT_MAGIC, duration);
			if(!cameraShakeSec.Equals(0)) {
				Invoke(FUNC_SHAKE_CAMERA, cameraShakeSec);
			}
			SoundManager.instance.playEffect("abyssalVoid", true);
		}
		// Runs even when no target was found, so a miss still halts traversal and spends the
		// charge.
		enemyTraversal.stopWithOutPosInit ();
		currentCharge = 0;
		stopTargetingAnim();
	}

  public override void onHittedTarget(Enemy enemy) {
    collider.enabled = true;
  }

	public override void onHitted (Collider2D enemy) {
		Enemy e = enemy.gameObject.GetComponent<Enemy>();

    // Bosses take only the tick damage with no stun; other enemies take a huge flat hit plus
    // stunnigTime.
    if(e.areYouBoss()) {
      e.attacked(damagePerTick, this.GetInstanceID(), 0);
    } else {
      e.attacked(999999999, this.GetInstanceID(), stunnigTime);
    }
	}

}
