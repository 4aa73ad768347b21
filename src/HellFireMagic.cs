/*
 * Fire area magic with no stun, damaging only while isColliderOn is set; tick damage is halved,
 * e.g. 100 / 10 / 2 = 5.
 */
using UnityEngine;

public class HellFireMagic : ShapeMagic {
	public override void initMagicSpec() {
		MagicInfo info = GameDataManager.instance.magicInfos[15];
    damagePerTick = (int)((float)info.typeEffectDamage / (float)LevelManager.tickUnit / 2f);
		coolTime = info.coolTime;
		currentCharge = coolTime;
	}

	public override void onHitted (Collider2D enemy) {
    if(isColliderOn) {
		  enemy.GetComponent<Enemy>().attacked(damagePerTick, this.GetInstanceID(), 0, MagicType.FIRE);
    }
	}
}
