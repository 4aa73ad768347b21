/*
 * Sets only the spec: full maxDamage per tick, typeEffectDuration as stun, and the cooldown;
 * hitting comes from SingleTargetSplashMagic.
 */
using UnityEngine;

public class FrozenSpikeMagic : SingleTargetSplashMagic {
	public override void initMagicSpec() {
		MagicInfo info = GameDataManager.instance.magicInfos[13];
		damagePerTick = info.maxDamage;
    stunnigTime = info.typeEffectDuration;
		coolTime = info.coolTime;
		currentCharge = coolTime;
	}
}
