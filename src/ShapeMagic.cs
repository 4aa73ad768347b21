/*
 * Area spell with a timed hit window. Firing turns on the hit flag, the effect and the fired
 * state, and resets the charge. It then schedules by name: collider-off after colliderDuration,
 * quit after duration, and a camera shake after cameraShakeSec unless that is zero. Hits during
 * the window deal damagePerTick.
 */
using UnityEngine;

public class ShapeMagic : Magic
{
    public const string FUNC_SHAKE_CAMERA = "shakeCamera";
    /// <summary>
    /// These strings must match the method names, because Invoke looks methods up by name.
    /// </summary>
    public const string FUNC_COLLIDER_OFF = "colliderOff";

    public float colliderDuration;					// 콜라이더 기능을 비활성화 할 시간
    public string effectSound;
	
	[HideInInspector]
	public bool isColliderOn;

    /// <summary>
    /// This is a delay before the shake, not its length; 0 skips the shake.
    /// </summary>
    public float cameraShakeSec = 0.8f;

		
	public override void fireMagic()
    {
        if (!string.IsNullOrEmpty(effectSound))
        {
            SoundManager.instance.playEffect(effectSound, false, false);
        }


		isColliderOn = true;
		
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

    public virtual void shakeCamera()
    {
        EZCameraShake.CameraShaker.Instance.ShakeOnce(3f, 20, 1f, 2f);
    }

    void colliderOff()
	{
		isColliderOn = false;
	}

	public override void quitMagic()
    {
		isMagicFired = false;

        effect.SetActive(false);

        gameObject.SetActive(false);
    }
	
	public override void onHitted(Collider2D enemy)
    {
		if (isColliderOn)
		{
            enemy.GetComponent<Enemy>().attacked(damagePerTick, GetInstanceID(), 0, MagicType.DARK);
		}
    }
}
