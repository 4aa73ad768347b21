/*
 * Shape spell that follows a path tween while aiming, in place of the targeting tweens. Each hit
 * during the collider window deals damage and applies poison, both read from the magic table.
 */
using UnityEngine;
using DG.Tweening;

public class PoisonStrikeMagic : ShapeMagic
{
    public DOTweenVisualManager pathTween;      // 패스에따른 이동 트위너

	public int poisoningTime;           // 독 지속 시간
	public int poisonDamage;            // 독 데미지


	public override void initMagicSpec()
	{
		MagicInfo info = GameDataManager.instance.magicInfos[2];

        // Spreads maxDamage over the collider window: maxDamage 120, colliderDuration 2 and
        // tickUnit 30 give 2 per hit.
        damagePerTick = (int)(info.maxDamage / colliderDuration / LevelManager.tickUnit);
		poisonDamage = info.typeEffectDamage;
		poisoningTime = info.typeEffectDuration;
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

    /// <summary>
    /// 마법진 가리키는 모션을 대체
    /// </summary>
    public override void startTargetingAnim()
    {
        for (int i = 0; i < shape.Length; i++)
        {
            shape[i].enabled = true;
        }

        // The path tween keeps running until stopTargetingAnim, which fireMagic calls.
        pathTween.enabled = true;
    }

    /// <summary>
    /// 마법진 가리키는 모션을 대체
    /// </summary>
    public override void stopTargetingAnim()
    {
        for (int i = 0; i < shape.Length; i++)
        {
            shape[i].enabled = false;
        }

        pathTween.enabled = false;
    }
}
