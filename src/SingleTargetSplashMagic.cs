/*
 * Aimed like a single-target spell, but firing hands damagePerTick and stunnigTime to a
 * SplashDamager that hits every enemy in its area.
 */
using UnityEngine;

public class SingleTargetSplashMagic : OneTargetSwitchingMagic
{
	public SplashDamager splashDamager;


	public override void fireMagic()
	{
		// Target and onHittedTarget are not used here; the splash area decides who is hit.
		splashDamager.fireMagic(damagePerTick, stunnigTime);

		enemyTraversal.stopWithOutPosInit();

		effect.SetActive(true);
		
		isMagicFired = true;
		
		currentCharge = 0;
		
		Invoke(FUNC_QUIT_MAGIC, duration);
		
		stopTargetingAnim();

        if (!cameraShakeSec.Equals(0f))
        {
            Invoke(FUNC_SHAKE_CAMERA, cameraShakeSec);
        }
	}
}
