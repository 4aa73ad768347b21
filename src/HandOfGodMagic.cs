/*
 * Charged lightning magic: while holding, the hitbox follows the sprite's scale. fireMagic turns
 * on extra effects by holdCount, arms its own hit flag after 1 s for colliderDuration and quits
 * after duration. OnEnable restores the default hitbox and hides the extra effects for the next
 * use.
 */
using UnityEngine;

public class HandOfGodMagic : HoldAndShotMagic {
	public int minDamage;
	public int maxDamage;
	public BoxCollider2D hitBox;
	public SpriteRenderer hitBoxSprite;
	public float colliderDuration;
	public GameObject subEffectOne;
	public GameObject subEffectTwo;
	public GameObject subEffectThree;

	public const string FUNC_COLLIDER_ON = "colliderOn";
	public const string FUNC_COLLIDER_OFF = "colliderOff";

	[HideInInspector]
	public bool isColliderOn;

	void OnEnable() {  
		hitBox.size = new Vector2(8.2f, 4f);
		startTargetingAnim();
		holdCount = 0;
		subEffectOne.SetActive(false);
		subEffectTwo.SetActive(false);
		subEffectThree.SetActive(false);
	}

	public override void initMagicSpec() {
		MagicInfo info = GameDataManager.instance.magicInfos[17];
		minDamage = info.minDamage;
		maxDamage = info.maxDamage;
		coolTime = info.coolTime;
		currentCharge = coolTime;
	}

	public override void fireMagic() {
		// Thresholds add up, e.g. holdCount 5 shows the first and second effects but not the
		// third.
		if(holdCount > 1.2) {
			subEffectOne.SetActive(true);
		}

		if(holdCount > 4) {
			subEffectTwo.SetActive(true);
		}

		if(holdCount > 6) {
			subEffectThree.SetActive(true);
		}

		effect.SetActive(true);
		isMagicFired = true;	
		currentCharge = 0;
		Invoke (FUNC_COLLIDER_ON, 1f);
		Invoke (FUNC_QUIT_MAGIC, duration);
		stopTargetingAnim();
		playEffectSound();
	}


	void playEffectSound() {
		SoundManager.instance.playEffect("handOfGod", true);
	}

	void colliderOn() {
		isColliderOn = true;
		Invoke (FUNC_COLLIDER_OFF, colliderDuration);
	}

	void colliderOff() {
		isColliderOn = false;
	}

	public override void quitMagic() {
		isMagicFired = false;
		effect.SetActive(false);
		this.gameObject.SetActive(false);
	}

	public override void onHitted (Collider2D enemy) {
    if(isColliderOn) {
      // Rolled per hit; the int Random.Range excludes maxDamage, so min 100 and max 200 give 10 to
      // 19 after integer division.
      damagePerTick = Random.Range(minDamage, maxDamage)/10;
		  enemy.GetComponent<Enemy>().attacked(damagePerTick, this.GetInstanceID(), stunnigTime, MagicType.LIGHTNING);
    }
	}

	public override void playHoldEffect () {
		if(!isMagicFired) {
			// E.g. a sprite scale of 1.2 by 1 gives an 8.4 by 3.3 hitbox; the size stops following
			// once fired.
			hitBox.size = new Vector2(hitBoxSprite.transform.localScale.x*7f, hitBoxSprite.transform.localScale.y*3.3f);
		}
	}

}
