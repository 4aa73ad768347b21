/*
 * Area magic dealing earth damage with stun on every hit call, where maxDamage is spread over
 * colliderDuration and tickUnit, e.g. 300 / 1.5 / 10 = 20 per tick.
 */
using UnityEngine;

public class EarthQuakeMagic : ShapeMagic {
	public override void initMagicSpec() {
		MagicInfo info = GameDataManager.instance.magicInfos[20];
    damagePerTick = (int)(info.maxDamage / colliderDuration / LevelManager.tickUnit);
		coolTime = info.coolTime;
		currentCharge = coolTime;
	}

	public override void shakeCamera() {
		EZCameraShake.CameraShaker.Instance.ShakeOnce(7f, 20, 11, 10);
	}

	public override void onHitted (Collider2D enemy) {
		enemy.GetComponent<Enemy>().attacked(damagePerTick, this.GetInstanceID(), stunnigTime, MagicType.EARTH);
	}
}
