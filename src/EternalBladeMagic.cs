/*
 * fireMagic checks the crystal's life, hits every enemy in the generator's match list with zero
 * damage and a 6 s stun value, damages the crystal by half its current life and plays a spell
 * animation. fireMagicAfterAnim then opens the hit window. Non-boss enemies hit while isColliderOn
 * is set take a huge flat hit, and quitMagic clears the player's spelling flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class EternalBladeMagic : ShapeMagic {
	public UISpriteAnimation spellAnimator;
	public UISpriteAnimation fireAnimator;
	public GameObject blinkAnim;
	public Player player;
	public Crystal crystal;
	public List<EnemyGenerator.EnemyMatchUI> enemyMatchUI;

	public override void initMagicSpec() {
		// Keeps the generator's list object itself, found once by tag, so later changes to that
		// list show up here.
		enemyMatchUI = GameObject.FindGameObjectWithTag("EnemyGenerator").GetComponent<EnemyGenerator>().enemyMatchUI;
		MagicInfo info = GameDataManager.instance.magicInfos[21];
		damagePerTick = info.maxDamage / LevelManager.tickUnit;
		coolTime = info.coolTime;
		currentCharge = coolTime;
	}

	public override void onHitted (Collider2D enemy) {
		if(isColliderOn) {
			Enemy e = enemy.GetComponent<Enemy>();
			if(!e.areYouBoss()) {
				e.attacked(999999999, this.GetInstanceID(), stunnigTime);
			}
		}
	}

	public override void shakeCamera() {
		EZCameraShake.CameraShaker.Instance.ShakeOnce(10f, 20, 1, 2);
	}

	public override void fireMagic() {
		// Needs more than 14 percent crystal life; otherwise the charge is spent and the magic
		// quits after 0.1 s.
		if(crystal.getLifePercentage() > 14f) {
			for(int i = 0 ; i < enemyMatchUI.Count ; i++) {
				enemyMatchUI[i].enemy.attacked(0, this.GetInstanceID(), 6f);
			}
			crystal.attackedByEnemy(crystal.currentLife / 2);
			player.isEternalBladeSpelling = true;
			spellAnimator.gameObject.SetActive(true);
			spellAnimator.Play();
			if(!string.IsNullOrEmpty(effectSound)) {
				SoundManager.instance.playEffect(effectSound, true);
			}
			Invoke("fireMagicAfterAnim", 1.4f);
		} else {
			ToastMessenger.instance.toast("Not enough crystal..", "upgrade");
			currentCharge = 0;
			Invoke(FUNC_QUIT_MAGIC, 0.1f);
		}
	}

	void fireMagicAfterAnim() {
		SoundManager.instance.playEffect("eternalBladeFire");
		// Timeline from the press: the animation ends at 1.4 s, and the hit window opens at 2.7 s
		// and closes colliderDuration later.
		Invoke("colliderOn", 1.3f);
		Invoke("effectOn", 1.3f);
		isMagicFired = true;
		currentCharge = 0;
		Invoke(FUNC_QUIT_MAGIC, duration);
		if(!cameraShakeSec.Equals(0)) {
			Invoke(FUNC_SHAKE_CAMERA, cameraShakeSec);
		}
		fireAnimator.gameObject.SetActive(true);
		fireAnimator.Play();
	}

	void effectOn() {
		effect.SetActive(true);
	}

	void colliderOn() {
		blinkAnim.SetActive(true);
		isColliderOn = true;
		Invoke(FUNC_COLLIDER_OFF, colliderDuration);
	}

	public override void quitMagic() {
		spellAnimator.gameObject.SetActive(false);
		fireAnimator.gameObject.SetActive(false);
		isMagicFired = false;
		effect.SetActive(false);
		this.gameObject.SetActive(false);
		player.isEternalBladeSpelling = false;
	}
}
