/*
 * Wind spell that knocks back and damages enemies. It follows ShapeMagic's firing sequence but
 * first scales its particle effect from the object's vertical scale. Its onHitted has no
 * collider-window check, so hits go on for as long as the spell stays fired.
 */
using UnityEngine;

public class WindForceMagic : ShapeMagic
{
    public override void initMagicSpec()
    {
        MagicInfo info = GameDataManager.instance.magicInfos[19];

        // tickUnit is an int here, so the division is integer.
        damagePerTick = info.maxDamage / LevelManager.tickUnit;
        coolTime = info.coolTime;
        currentCharge = coolTime;
    }


	public override void fireMagic()
    {
        if (!string.IsNullOrEmpty(effectSound))
        {
            SoundManager.instance.playEffect(effectSound, false, false);
        }


		isColliderOn = true;

        // The effect is sized before it is shown.
        setEffectParticleSizeByColliderSize();

		effect.SetActive(true);
		
        isMagicFired = true;
		currentCharge = 0;
		
		Invoke(FUNC_COLLIDER_OFF, colliderDuration);
		Invoke(FUNC_QUIT_MAGIC, duration);
		
		stopTargetingAnim();

        if (!cameraShakeSec.Equals(0f))
        {
            Invoke(FUNC_SHAKE_CAMERA, cameraShakeSec);
        }
	}

    // 바람 느낌의 파티클 크기 조절
    private void setEffectParticleSizeByColliderSize()
    {
        // Turns the scale into a band number: a localScale.y of 0.4 gives 0, and each further 0.06
        // adds one.
        float size = (thisTrans.localScale.y - 0.4f) / 0.06f;

        float resultSize;

        // Each band adds 0.2, from 3.0 up to a cap of 5.0. A y scale of 0.55 gives size 2.5 and
        // resultSize 3.4, and 1.06 gives 11, which hits the 5.0 cap. Anything below 0.46 gives
        // 3.0.
        if (size < 1f)
            resultSize = 3.0f;
        else if (size < 2f)
            resultSize = 3.2f;
        else if (size < 3f)
            resultSize = 3.4f;
        else if (size < 4f)
            resultSize = 3.6f;
        else if (size < 5f)
            resultSize = 3.8f;
        else if (size < 6f)
            resultSize = 4.0f;
        else if (size < 7f)
            resultSize = 4.2f;
        else if (size < 8f)
            resultSize = 4.4f;
        else if (size < 9f)
            resultSize = 4.6f;
        else if (size < 10f)
            resultSize = 4.8f;
        else
            resultSize = 5.0f;

        effect.transform.localScale = resultSize * Vector3.one;
    }

	public override void quitMagic()
    {
		// Also stops the targeting look, which ShapeMagic's quit does not do.
		stopTargetingAnim();
		
		isMagicFired = false;
		
		effect.SetActive(false);

        gameObject.SetActive(false);
    }
	
	public override void onHitted(Collider2D enemy)
    {
		Enemy cachedEnemy = enemy.GetComponent<Enemy>();
		
        // Knockback is applied before the damage on each hit.
        cachedEnemy.doKnockback(7, 0.3f);
        cachedEnemy.attacked(damagePerTick, GetInstanceID(), 0, MagicType.WIND);
    }
}
