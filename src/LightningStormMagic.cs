/*
 * Area spell whose damage is rolled at random for each hit, between a minimum and maximum read
 * from the magic table. An Icon marks its circle while aiming and is hidden once the spell fires
 * or quits. Firing follows the ShapeMagic sequence: the hit window and effect turn on, the charge
 * resets, and collider-off and quit are scheduled.
 */
using UnityEngine;

public class LightningStormMagic : ShapeMagic
{
	public int minDamage;
	public int maxDamage;
	
	public GameObject Icon;				// 인터페이스상 해당 스킬의 마법진 위치를 가리키는 아이콘


	// Magic 클래스 참조
    public override void initMagicSpec()
	{
		MagicInfo info = GameDataManager.instance.magicInfos[3];
		minDamage = info.minDamage;
		maxDamage = info.maxDamage;
		coolTime = info.coolTime;
		// Starting at full charge lets the spell be cast at once.
		currentCharge = coolTime;
	}

    private void OnEnable()
    {
        startTargetingAnim();
		Icon.SetActive(true);
    }

    public override void fireMagic()
    {
        if (!string.IsNullOrEmpty(effectSound))
        {
            SoundManager.instance.playEffect(effectSound, false, false);
        }
						
		isColliderOn = true;
		
		effect.SetActive(true);
		
		Icon.SetActive(false);
		
        isMagicFired = true;
        currentCharge = 0;
		
        Invoke(FUNC_COLLIDER_OFF, colliderDuration);
        Invoke(FUNC_QUIT_MAGIC, duration);
        
		stopTargetingAnim();

		if(!cameraShakeSec.Equals(0f))
		{
			Invoke(FUNC_SHAKE_CAMERA, cameraShakeSec);
		}
    }

	public override void quitMagic()
    {
		stopTargetingAnim();
		
		Icon.SetActive(false);
		
		isMagicFired = false;
		
		effect.SetActive(false);

        gameObject.SetActive(false);
    }

	public override void onHitted(Collider2D enemy)
    {
		if (isColliderOn)
		{
			// The int overload of Random.Range leaves out its upper bound, so each hit rolls from
			// minDamage to maxDamage - 1.
			damagePerTick = Random.Range(minDamage, maxDamage);
			enemy.GetComponent<Enemy>().attacked(damagePerTick, GetInstanceID(), stunnigTime, MagicType.LIGHTNING);
		}
    }
}
