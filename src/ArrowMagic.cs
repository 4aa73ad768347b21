/*
 * Shoots a projectile straight upward. fireMagic arms the hit flag at once or after
 * colliderOnAfter seconds, shows the tail objects and starts a position tween; quitMagic runs
 * after duration, undoes all of it and deactivates the object. onHitted damages enemies only while
 * isColliderOn is set.
 */
using UnityEngine;

public class ArrowMagic : Magic {
	public GameObject[] tailRender;
	public TweenPosition move;

	public const string FUNC_COLLIDER_ON = "colliderOn";
	public const string FUNC_COLLIDER_OFF = "colliderOff"; 

	//if don't need any delay to call collider func, set 0
	public float colliderOnAfter;
	public string effectSound;

	[HideInInspector]
	public bool isColliderOn;

	void Awake() {
		initOnAwake();
	}

	public override void fireMagic() {
		if(!string.IsNullOrEmpty(effectSound)) {
			SoundManager.instance.playEffect(effectSound);
		}

		isMagicFired = true;	
		currentCharge = 0;
		if(colliderOnAfter.Equals(0)) {
			colliderOn();
		} else {
			// Invoke finds the method by the name in FUNC_COLLIDER_ON, so renaming colliderOn
			// would silently drop the delayed call.
			Invoke (FUNC_COLLIDER_ON, colliderOnAfter);	
		}
		Invoke (FUNC_QUIT_MAGIC, duration);
		stopTargetingAnim();
		drawTail();
		startMove();

	}

	public virtual void drawTail() {
		foreach(GameObject t in tailRender) {
			t.SetActive(true);
		}
	}

	void colliderOn() {
		isColliderOn = true;
	}

	void colliderOff() {
		isColliderOn = false;
	}

	public virtual void startMove() {
		float posX = thisTrans.position.x;

		// Rewinds the tween first so each shot starts from the bottom; only y changes, from -2.24
		// to 40, at the caster's current x.
		move.ResetToBeginning();
		move.@from = new Vector3(posX, -2.24f, 0);
		move.to = new Vector3(posX, 40, 0);
		move.enabled = true;
	}

	public override void quitMagic() {
		colliderOff();
		isMagicFired = false;
		eraseTail();
		stopMove();
		this.gameObject.SetActive(false);
	}

	public virtual void eraseTail() {
		foreach(GameObject t in tailRender) {
			t.SetActive(false);
		}
	}

	void stopMove() {
		move.enabled = false;
	}
	
	public override void onHitted (Collider2D enemy) {
    if(isColliderOn) {
      enemy.GetComponent<Enemy>().attacked(damagePerTick, this.GetInstanceID(), stunnigTime);
    }
	}

}
