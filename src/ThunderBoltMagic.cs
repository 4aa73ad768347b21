/*
 * Single-target lightning spell that rolls the chosen target's damage from a min/max range and
 * plays its sound on each hit.
 */
using UnityEngine;

public class ThunderBoltMagic : OneTargetSwitchingMagic
{
    public int minDamage;
    public int maxDamage;

    public override void initMagicSpec()
    {
        MagicInfo info = GameDataManager.instance.magicInfos[12];
        minDamage = info.minDamage;
        maxDamage = info.maxDamage;
        coolTime = info.coolTime;
        currentCharge = coolTime;
    }

    public override void onHittedTarget(Enemy enemy)
    {
		// Random.Range with ints leaves out maxDamage, so rolls run up to maxDamage - 1.
		damagePerTick = Random.Range(minDamage, maxDamage);
		enemy.attacked(damagePerTick, GetInstanceID(), stunnigTime, MagicType.LIGHTNING);

        SoundManager.instance.playEffect("thunderBolt", false, false);
    }
}
