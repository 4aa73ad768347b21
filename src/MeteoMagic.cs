using UnityEngine;
using DG.Tweening;

public class MeteoMagic : ShapeMagic
{
    public DOTweenVisualManager pathTween;      // 패스에따른 이동 트위너
    public DoTweenReseter anotherTween;         // 마법진 상태 넘어가면서 비활성화 시켜준다.

    public override void initMagicSpec()
    {
        MagicInfo info = GameDataManager.instance.magicInfos[10];
        // Spreads maxDamage over the collider time in ticks, then takes a third. For example
        // maxDamage 600, colliderDuration 2 and tickUnit 10 give 600/2/10/3 = 10 per tick.
        damagePerTick = (int)(info.maxDamage / colliderDuration / LevelManager.tickUnit) / 3;
        coolTime = info.coolTime;
        currentCharge = coolTime;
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


        // 마법진내 오브젝트 비활성화
        anotherTween.pause();


        pathTween.enabled = false;
    }

    /// <summary>
    /// Has no isColliderOn check, so it keeps hitting for the whole time isMagicFired is set.
    /// </summary>
    public override void onHitted(Collider2D enemy)
    {
        enemy.GetComponent<Enemy>().attacked(damagePerTick, GetInstanceID(), stunnigTime, MagicType.FIRE);
    }
}
