/*
 * Arrow spell that deals direct damage and poison on each hit while its collider window is on.
 * Enabling it restarts the targeting look and puts the effect back at its parent's origin.
 */
using UnityEngine;
using DG.Tweening;

public class PoisonSpearMagic : ArrowMagic
{
	public Transform effectTrans;

    private int poisonDamage;
    private int poisoningTime;

    private void OnEnable()
    {
        startTargetingAnim();
        effectTrans.localPosition = Vector3.zero;
    }

    public override void startMove()
    {
        move.ResetToBeginning();
        move.enabled = true;
    }

    // 초당 2.3 틱으로 표시
    public override void initMagicSpec()
    {
        MagicInfo info = GameDataManager.instance.magicInfos[7];

        // Example: maxDamage 300 and tickUnit 60 give 5 × 2.3 = 11.5, which truncates to 11.
        damagePerTick = (int)(info.maxDamage / (float)LevelManager.tickUnit * 2.3f);
        poisoningTime = info.typeEffectDuration;
        // Integer division, so typeEffectDuration must not be zero; 50 over 4 gives 12.
        poisonDamage = info.typeEffectDamage / poisoningTime;
		coolTime = info.coolTime;
		currentCharge = coolTime;
    }
	
	public override void onHitted(Collider2D enemy)
    {
		if (isColliderOn)
		{
			Enemy cachedEnemy = enemy.GetComponent<Enemy>();

            cachedEnemy.attacked(damagePerTick, GetInstanceID(), stunnigTime, MagicType.POISON);
			cachedEnemy.statusToPoisoned(poisoningTime, poisonDamage, GetInstanceID());
		}
    }
}
