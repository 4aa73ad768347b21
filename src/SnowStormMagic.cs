/*
 * Shape spell whose hits deal ice damage and slow the enemy by slowRate, for a time read from the
 * magic table.
 */
using UnityEngine;

public class SnowStormMagic : ShapeMagic
{
    public float slowRate = 0.5f;

    public float during = 2;

	public override void initMagicSpec()
	{
		MagicInfo info = GameDataManager.instance.magicInfos[4];

        // Spreads typeEffectDamage over the collider window: 90 over 1.5 seconds with tickUnit 30
        // gives 2 per hit.
        damagePerTick = (int)(info.typeEffectDamage / colliderDuration / LevelManager.tickUnit);
        // Replaces the default of 2 set above.
        during = info.typeEffectDuration;
		coolTime = info.coolTime;
		currentCharge = coolTime;
	}

    public override void onHitted(Collider2D enemy)
    {
        // Like every ShapeMagic, it hits only while the collider window is on.
        if (!isColliderOn)
        {
            return;
        }
        Enemy cachedEnemy = enemy.GetComponent<Enemy>();

        cachedEnemy.attacked(damagePerTick, GetInstanceID(), 0, MagicType.ICE);
		cachedEnemy.statusToSlowed(slowRate, during);
    }
}
