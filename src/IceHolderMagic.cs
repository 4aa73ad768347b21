/*
 * Splash spell with an ice effect: on firing it freezes and damages every enemy in its trigger,
 * empties the list, and plays its sound after a delay.
 */
using UnityEngine;

public class IceHolderMagic : SplashDamager
{
    private const string FUNC_PLAY_EFFECT_SOUND = "playEffectSound";

	public override void fireMagic(int damage, float stunSec)
	{
        // The sound method is called by name 0.6 seconds after the hits, so the constant must keep
        // matching the method name.
        Invoke(FUNC_PLAY_EFFECT_SOUND, 0.6f);

		for(int i=0; i<targets.Count; ++i)
		{
			Enemy enemy = targets[i].GetComponent<Enemy>();

			enemy.statusToIced(stunSec);
			enemy.attacked(damage, GetInstanceID(), stunSec, MagicType.ICE);
		}

		targets.Clear();
	}

    private void playEffectSound()
    {
        SoundManager.instance.playEffect("iceHolder", false, false);
    }
}
