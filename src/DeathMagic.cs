/*
 * Single-target magic that deals all its damage once at fire time through onHittedTarget rather
 * than through a collider. It then stops traversal and spends the charge even if no target was
 * found.
 */
using UnityEngine;
using DG.Tweening;

public class DeathMagic : OneTargetSwitchingMagic {
	public override void initMagicSpec () {
    MagicInfo info = GameDataManager.instance.magicInfos[5];
    damagePerTick = info.maxDamage / LevelManager.tickUnit;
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
			Invoke (FUNC_QUIT_MAGIC, duration);
			if(!cameraShakeSec.Equals(0)) {
				Invoke (FUNC_SHAKE_CAMERA, cameraShakeSec);
			}
			SoundManager.instance.playEffect("death");
		}
		enemyTraversal.stopWithOutPosInit ();
		currentCharge = 0;
		stopTargetingAnim();
	}

	public override void onHittedTarget (Enemy enemy) {
    if(enemy.areYouBoss()) {
      // Bosses lose a twentieth of their health value by integer division, e.g. 1000 gives 50;
      // others take a huge flat hit.
      int bossDamage = enemy.health/20;
      enemy.attacked(bossDamage, this.GetInstanceID(), stunnigTime);
    } else {
      enemy.attacked(999999999, this.GetInstanceID(), stunnigTime);
    }
	}

	
}
