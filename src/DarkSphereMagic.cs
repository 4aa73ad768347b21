/*
 * An ArrowMagic with no tail objects, whose tick damage is maxDamage over tickUnit scaled by 3.2
 * and truncated, e.g. 100 / 10 × 3.2 = 32.
 */
using UnityEngine;

public class DarkSphereMagic : ArrowMagic {
	public override void initMagicSpec() {
		MagicInfo info = GameDataManager.instance.magicInfos[9];
		damagePerTick = (int)(((float)info.maxDamage / (float)LevelManager.tickUnit)*3.2f);
		coolTime = info.coolTime;
		currentCharge = coolTime;
	}

	public override void onHitted (Collider2D enemy) {
    if(isColliderOn) {
      enemy.GetComponent<Enemy>().attacked(damagePerTick, this.GetInstanceID(), stunnigTime);
    }
	}

	public override void drawTail() {
	}

	public override void eraseTail() {
	}
}
