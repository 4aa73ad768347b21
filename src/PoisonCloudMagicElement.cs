/*
 * One part of the poison cloud: its contact damage is zero, and each hit instead applies poison
 * whose strength and length come from the magic table.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 독구름 디시전 마법진
/// </summary>
public class PoisonCloudMagicElement : ShapeMagic
{
    public int poisoningTime;           // 독 지속 시간
	public int poisonDamage;            // 독 데미지


    public override void initMagicSpec()
	{
		MagicInfo info = GameDataManager.instance.magicInfos[11];
        damagePerTick = 0;
		// Integer division: a typeEffectDamage of 45 gives 4.
		poisonDamage = info.typeEffectDamage / 10;
		poisoningTime = info.typeEffectDuration;
		coolTime = info.coolTime;
		currentCharge = coolTime;
	}

    /// <summary>
    /// Has no isColliderOn check, so poison is applied again on every stay callback while the spell
    /// is fired.
    /// </summary>
    public override void onHitted(Collider2D enemy)
    {
		Enemy cachedEnemy = enemy.GetComponent<Enemy>();

        cachedEnemy.attacked(damagePerTick, GetInstanceID(), 0, MagicType.POISON);
		cachedEnemy.statusToPoisoned(poisoningTime, poisonDamage, GetInstanceID());
    }
}
