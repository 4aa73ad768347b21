using UnityEngine;

public class WaterShowerMagic : ShapeMagic
{
	public float slowRate = 0.5f;
	
	public float during = 2;
	
	public override void initMagicSpec()
	{
		MagicInfo info = GameDataManager.instance.magicInfos[1];
		
		// Integer division runs left to right: 250/10 = 25, /10 = 2, *2 = 4.
		damagePerTick = info.typeEffectDamage / LevelManager.tickUnit / 10 * 2; // 마법진 가로, 세로 비율 * 나누기 2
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
		
		cachedEnemy.attacked(damagePerTick, GetInstanceID(), 0, MagicType.WATER);
		// The slow duration stays at the field value; initMagicSpec does not set it.
		cachedEnemy.statusToSlowed(slowRate, during);
	}
}
