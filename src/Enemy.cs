/*
 * Runs one pooled enemy from activation to death. OnEnable resets health, rate multipliers,
 * colors, scale and flags each time the object is reactivated. The enemy then walks until
 * changeStateToAttack starts a coroutine that hits the crystal every coolTime seconds. Hits,
 * stuns, slows, buffs, poison and healing all change the shared fields currentHealth, state,
 * isAttackingCrystal and the three speed multipliers, and each effect schedules its own undo
 * through Invoke by method name. When health reaches zero, dead removes the enemy from the
 * generator's and orderer's lists, plays the death animation and deactivates the object after
 * deadAnimPlayTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy : MonoBehaviour
{
	/// <summary>
	/// These strings are method names passed to Invoke, IsInvoking, CancelInvoke, StartCoroutine
	/// and StopCoroutine, so renaming a method also requires changing its constant.
	/// </summary>
	private const string FUNC_RETURN_TO_POOL 					= "returnToPool";
	protected const string FUNC_SET_DAMAGABLE 					= "setDamagable";
	private const string FUNC_SET_KNOCKBACKABLE 				= "setKnockbackable";
	protected const string FUNC_RESTART_MOVE 					= "restartMove";
	private const string FUNC_STATE_TO_ATTACK 					= "changeStateToAttack";
	private const string FUNC_RESTART_MOVE_AFTER_FAST_BUFF 	= "restartMoveAfterFastBuff";
	protected const string FUNC_RESTART_MOVE_AFTER_SLOW_BUFF 	= "restartMoveAfterSlowBuff";
	private const string FUNC_RETURN_NORMAL_COLOR 				= "returnNormalColor";
	private const string FUNC_RETURN_NORMAL_COLOR_FROM_ICED 	= "returnNormalColorFromIced";
	private const string FUNC_RETURN_NONE_BUFF 					= "returnToNoneBuff";
	private const string FUNC_RETURN_DAMAGE_TO_ORIGIN 			= "returnDamageToOrigin";
	protected const string FUNC_CHANGE_SPRITE_COLOR_TO_ICED 	= "changeSpriteColorToIced";
	private const string FUNC_ATTACK_CRYSTAL 					= "attackCrystal";
	private const string FUNC_CHANGE_HITBOX_COLOR_ON_TARGET 	= "changeHitBoxColorOnTarget";

	private const string ANIM_BUFFED		= "buffed";
	private const string ANIM_NONE_BUFFED 	= "none";
	private const string ANIM_DEAD_PARTICLE = "dead_particle";

	public EnemyType 						enemyType;
	public int 								health;
	public float 							deadAnimPlayTime;
	public List<EnemyGenerator.EnemyMatchUI> enemyMatchUI;
	public List<Orderer.EnemyOrder> 		enemyOrderList;
	public SpriteRenderer 					sprite;
	public Move 							move;
	public State							state;
	public int								damage;
	public float 							coolTime;
	public Color							iced;
	public Color							poisoned;
	public SpriteRenderer					hitBoxSprite;
	public Animator							animator;
	public Animator							buffAnimator;
	public Animator							deadParticleAnimator;
	public string							animPrefix;
	public SpriteRenderer					buffSprite;
	public BuffManager						buffManager;

	[HideInInspector]
	public Crystal						crystal;
	[HideInInspector]
	public string						animStateAttack = "_attack";
	[HideInInspector]
	public string						animStateWalk = "_walk";
	[HideInInspector]
	public string						animStateDead = "_dead";

	protected ThumbGenerator 			thumbGen;
	protected MagicianResult 			magicianResult;
	protected Transform					thisTrans;
	protected int						currentHealth;
	protected int						defaultLayer;
	/// <summary>
	/// Holds the instance IDs of magics that have hit since the last clear, so one magic instance
	/// damages at most once per 0.1 s window.
	/// </summary>
	protected List<int>					attackingMagicList = new List<int>();
	private float						normalSpeed;
	protected float						attackAnimInterval;
	/// <summary>
	/// This is the wait currently yielded between crystal attacks. The cached copy keeps the
	/// unslowed coolTime wait so a slow can be undone.
	/// </summary>
	protected WaitForSeconds			waitNextAttck;
	private WaitForSeconds				cacheWaitNextAttck;
	protected WaitForSeconds			waitASec = new WaitForSeconds(1);
	protected float						icedStunSec;
	protected bool						isPoisonCoroutineStart;
	private bool						isHealingCoroutineStart;
	protected bool						isIced;
	protected bool						isAttackingCrystal;
	private WaitForSeconds				waitQuatSec = new WaitForSeconds(0.25f);
	private Color						normalColor 					= new Color(1.0f, 1.0f, 1.0f, 1.0f);
	private	bool						isKnockbackable 				= true;
	/// <summary>
	/// These three multipliers are neutral at 1.0. Speed and animator speed are their product times
	/// the base value, and a stun sets almostStopRate to 0.001.
	/// </summary>
	protected float						slowDeBuffRate					= 1.0f;
	protected float						fastBuffRate					= 1.0f;
	protected float						almostStopRate					= 1.0f;
	private Color						normalHitBoxColor				= new Color(0.74f, 0.77f, 1.0f, 0.66f);
	private Color						onTargetingHitBoxColor			= new Color(0.36f, 1.0f, 0.0f, 0.66f);
	private Color						deadColor = new Color(0.76f, 0.9f, 1.0f, 0.29f);
	protected Color						heistBuffColor = new Color(0.23f, 0.18f, 0.88f, 0.82f);
	protected Color						damageUpBuffColor = new Color(0.89f, 0.21f, 0.09f, 0.82f);
	private Color						healBuffColor = new Color(0.9f, 1.0f, 0.47f, 0.82f);

	private float 						currentScale;
	/// <summary>
	/// scaleUp grows the scale from 0.9 by 0.02 per call, so ten calls reach the 1.1 cap.
	/// </summary>
	private const float SCALE_UP_UNIT	= 0.02f;
	private const float SCALE_UP_INIT	= 0.9f;
	private const float SCALE_UP_MAX	= 1.1f;
	/// <summary>
	/// A PRIMARY_MAGIC hit bypasses the duplicate check. POISON_MAGIC is the id that poison ticks
	/// are sent with.
	/// </summary>
	protected const int					PRIMARY_MAGIC = -1;
	protected int						originDamage;
	protected const int 				POISON_MAGIC = -2;
	/// <summary>
	/// This is the heal added on each quarter-second tick of the healing coroutine.
	/// </summary>
	private int 						dotedAmount;
	private float						healingTime;
	private const string 				FUNC_HEALING = "healing";
	private const string 				FUNC_ATTACK_CRYSTAL_AFTER = "attackCrystalAfter";

	protected bool isDead;

	/// <summary>
	/// Awake runs once per object, so the prefix is added only once even though the pool
	/// reactivates the object many times.
	/// </summary>
	protected virtual void Awake()
	{
		animStateAttack = animPrefix+animStateAttack;
		animStateWalk = animPrefix+animStateWalk;
		animStateDead = animPrefix+animStateDead;
	}

	protected virtual void Start () 
	{
		initRef();
		defaultLayer = LayerMask.NameToLayer("Default");
		state = State.NORMAL;
		// In Unity, OnEnable runs before Start, so on first activation these waits are built here.
		// On later reuse, OnEnable restores waitNextAttck from the cache.
		waitNextAttck = new WaitForSeconds(coolTime);
		cacheWaitNextAttck = waitNextAttck;
	}

	/// <summary>
	/// Finds the scene objects by tag. The two list fields share the generator's and orderer's List
	/// instances, so removals in deadPlayer change those lists directly.
	/// </summary>
	public void initRef()
	{
		this.enemyMatchUI = GameObject.FindGameObjectWithTag("EnemyGenerator").GetComponent<EnemyGenerator>().enemyMatchUI;
		this.enemyOrderList = GameObject.FindGameObjectWithTag("Orderer").GetComponent<Orderer>().enemyOrderList;
		this.crystal = GameObject.FindGameObjectWithTag("Crystal").GetComponent<Crystal>();
		this.magicianResult = GameObject.FindGameObjectWithTag("ResultCollector").GetComponent<MagicianResult>();

		thumbGen =  GameObject.FindGameObjectWithTag("ThumbGenerator").GetComponent<ThumbGenerator>();
	}

	protected virtual void OnEnable()
	{
		// This must come before currentHealth = health so the new life uses the health recomputed
		// for the current stage.
		setDamageAndLife();

		this.isIced = false;
		this.isDead = false;
		slowDeBuffRate = 1.0f;
		fastBuffRate = 1.0f;
		almostStopRate	= 1.0f;
		waitNextAttck = cacheWaitNextAttck;
		attackAnimInterval = 0.0f;
		currentHealth = health;

		returnNormalColor();
		
		this.hitBoxSprite.color = this.normalHitBoxColor;

		setDamagable();

		state = State.NORMAL;

		move.startMoveWithInitialSpeed();

		attackingMagicList.Clear();
		isPoisonCoroutineStart = false;
		isHealingCoroutineStart = false;
		isAttackingCrystal = false;
		isKnockbackable = true;

		// Stops any attack loop left running by name before the enemy starts walking again.
		StopCoroutine(FUNC_ATTACK_CRYSTAL);

		if(this.thisTrans == null)
		{
			this.thisTrans = this.transform;
		}
		thisTrans.localScale = new Vector2(SCALE_UP_INIT, SCALE_UP_INIT);
		currentScale = SCALE_UP_INIT;

		if(buffAnimator != null)
		{
			buffAnimator.Play(ANIM_NONE_BUFFED,0);
		}
	}

	/// <summary>
	/// Example: base damage 10, addition 2 and stage 5 give 20; a tanker rate of 1.5 gives 30,
	/// truncated by the int cast. Health is (base health + cascade stage amount) × rate. For any
	/// other type, damage keeps its current value and health uses rate 0.
	/// </summary>
	protected virtual void setDamageAndLife()
	{
		float healthRate = 0.0f;
		switch(enemyType)
		{
			case(EnemyType.PRIMARY):
				damage = (int)(LevelManager.enemyPrimaryDamage + LevelManager.enemyPrimaryDamageAddtionAmount * StageManager.instance.CurrentStage);
				healthRate = 1.0f;
				break;
			case(EnemyType.TANKER):
				damage = (int)((LevelManager.enemyPrimaryDamage + LevelManager.enemyPrimaryDamageAddtionAmount * StageManager.instance.CurrentStage) * LevelManager.tankerDamageRate);
				healthRate = LevelManager.tankerHealthRate;
				break;
			case(EnemyType.SPEED):
				damage = (int)((LevelManager.enemyPrimaryDamage + LevelManager.enemyPrimaryDamageAddtionAmount * StageManager.instance.CurrentStage) * LevelManager.speedDamageRate);
				healthRate  = LevelManager.speedHealthRate;
				break;
		}
		this.originDamage = damage;
		health = (int)((LevelManager.enemyPrimaryHealth + GameDataManager.instance.getCascadeEnemyStageHealthAmount()) * healthRate);
	}

	/// <summary>
	/// Non-primary hits count only if their magic id is not yet in attackingMagicList. The id is
	/// recorded before the zero-health check, so even hits on a dead enemy are recorded.
	/// </summary>
	public virtual void attacked(int damage, int magicInstanceID = PRIMARY_MAGIC, float stunningSec = 0.0f, MagicType magicType = MagicType.DARK)
	{	
		if(isDamagable(magicInstanceID) || magicInstanceID.Equals(PRIMARY_MAGIC))
		{
			attackingMagicList.Add(magicInstanceID);

			// Zero health means the lethal hit has already been processed, so later hits do
			// nothing.
			if(currentHealth.Equals(0))
			{
				return;
			}

			// Example: 5 health hit for 8 is clamped to 0, moved to the Default layer, and the bar
			// is shown empty before dead runs.
			if(currentHealth - damage <= 0)
			{
				currentHealth = 0;
				gameObject.layer = defaultLayer;
				updateUI();
				move.stopMove();
				dead(0.0f);
			}
			else
			{
				currentHealth -= damage;

				// Only the first hit in a window schedules the clear, so later hits do not push
				// the 0.1 s window back.
				if(!IsInvoking(FUNC_SET_DAMAGABLE))
				{
					Invoke(FUNC_SET_DAMAGABLE, 0.1f);
				}

				updateUI();
				stunOn(stunningSec);
			}
		}
	}

	protected bool isDamagable(int instanceID)
	{
		if(!attackingMagicList.Contains(instanceID))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	private void setDamagable()
	{
		attackingMagicList.Clear();
	}

	public virtual void changeStateToAttack()
	{
		state = State.ATTACK;
		move.stopMove();
		isAttackingCrystal = true;

		// StartCoroutine cannot run on an inactive object, so the attack loop is only started
		// while active.
		if(gameObject.activeSelf)
			{StartCoroutine(FUNC_ATTACK_CRYSTAL);}
	}

	/// <summary>
	/// Called after knockback. It cancels a pending resume of attacking, stops the loop and
	/// detaches from the crystal. If stunned, the stun's pending restartMove resumes walking
	/// instead of this call.
	/// </summary>
	public void changeStateToMoveAfterKnockBack()
	{
		if(IsInvoking(FUNC_STATE_TO_ATTACK))
		{
			CancelInvoke(FUNC_STATE_TO_ATTACK);
		}
		isAttackingCrystal = false;

		if(!state.Equals(State.STUN))
		{
			restartMove();
		}

		StopCoroutine(FUNC_ATTACK_CRYSTAL);
		crystal.detachEnemy(this.gameObject);
	}

	/// <summary>
	/// At the crystal, this stops the attack loop and re-invokes changeStateToAttack after sec.
	/// While walking, it cuts speed to 0.1% and freezes the animation until restartMove. A new stun
	/// replaces the pending timer, so the latest duration counts from now. Example: originSpeed 2
	/// with slow 0.5 gives 2 × 0.5 × 1 × 0.001 = 0.001.
	/// </summary>
	protected void stunOn(float sec)
	{
		if(sec.Equals(0.0f))
		{
			return;
		}

		if(isAttackingCrystal)
		{
			move.stopMove();
			StopCoroutine(FUNC_ATTACK_CRYSTAL);
			if(IsInvoking(FUNC_STATE_TO_ATTACK))
			{
				CancelInvoke(FUNC_STATE_TO_ATTACK);
			}
			Invoke(FUNC_STATE_TO_ATTACK, sec);
		}
		else
		{
			almostStopRate = 0.001f;
			move.speed = move.originSpeed * slowDeBuffRate * fastBuffRate 	* almostStopRate;

			animator.speed = 0.0f;

			if(IsInvoking(FUNC_RESTART_MOVE))
			{
				CancelInvoke(FUNC_RESTART_MOVE);
			}
			Invoke(FUNC_RESTART_MOVE, sec);
		}
		state = State.STUN;
	}

	/// <summary>
	/// Behaves the same as stunOn, but the animator keeps playing during the stun.
	/// </summary>
	protected void stunOnWithOutAnimSpeedDown(float sec)
	{
		if(sec.Equals(0.0f))
		{
			return;
		}

		if(isAttackingCrystal)
		{
			move.stopMove();
			StopCoroutine(FUNC_ATTACK_CRYSTAL);
			if(IsInvoking(FUNC_STATE_TO_ATTACK))
			{
				CancelInvoke(FUNC_STATE_TO_ATTACK);
			}
			Invoke(FUNC_STATE_TO_ATTACK, sec);
		}
		else
		{
			almostStopRate = 0.001f;
			move.speed = move.originSpeed * slowDeBuffRate * fastBuffRate 	* almostStopRate;

			if(IsInvoking(FUNC_RESTART_MOVE))
			{
				CancelInvoke(FUNC_RESTART_MOVE);
			}
			Invoke(FUNC_RESTART_MOVE, sec);
		}
		state = State.STUN;
	}

	/// <summary>
	/// Has no crystal branch and leaves the animator running. Healer uses it to pause while
	/// casting.
	/// </summary>
	public void stopMove(float sec)
	{
		almostStopRate = 0.001f;
		move.speed = move.originSpeed * slowDeBuffRate * fastBuffRate 	* almostStopRate;

		if(IsInvoking(FUNC_RESTART_MOVE))
		{
			CancelInvoke(FUNC_RESTART_MOVE);
		}
		Invoke(FUNC_RESTART_MOVE, sec);
		state = State.STUN;
	}

	/// <summary>
	/// Halts through Move but leaves state NORMAL and schedules no restart.
	/// </summary>
	public void stopMoveAndAttack()
	{
		move.stopMove();
		state = State.NORMAL;
	}

	/// <summary>
	/// Animator speed is restored even at the crystal so the attack animation resumes. Walking
	/// speed and the walk animation are only restored away from it.
	/// </summary>
	protected void restartMove()
	{
		state = State.NORMAL;
		almostStopRate = 1.0f;
		if(!isAttackingCrystal)
		{
			move.speed =  move.originSpeed * slowDeBuffRate * fastBuffRate 	* almostStopRate;
			animator.Play(animStateWalk,0,0.0f);
		}
		animator.speed = slowDeBuffRate * fastBuffRate * almostStopRate;
	}

	/// <summary>
	/// Only fastBuffRate is reset here; a slow or stun still active keeps its factor in the
	/// product.
	/// </summary>
	private void restartMoveAfterFastBuff()
	{
		state = State.NORMAL;

		fastBuffRate = 1.0f;
		if(!isAttackingCrystal)
		{
			move.speed =  move.originSpeed * slowDeBuffRate * fastBuffRate 	* almostStopRate;
			animator.Play(animStateWalk,0,0.0f);
		}
		animator.speed = slowDeBuffRate * fastBuffRate 	* almostStopRate;
		buffAnimator.Play(ANIM_NONE_BUFFED,0);
	}

	private void returnToNoneBuff()
	{
		buffAnimator.Play(ANIM_NONE_BUFFED,0);
	}

	private void restartMoveAfterSlowBuff()
	{
		state = State.NORMAL;

		if(!isAttackingCrystal)
		{
			slowDeBuffRate = 1.0f;
			move.speed =  move.originSpeed * slowDeBuffRate * fastBuffRate 	* almostStopRate;
		}
		else
		{
			slowDeBuffRate = 1.0f;
			// Restarting the loop is needed because the running coroutine still yields the slowed
			// WaitForSeconds it holds; while stunned, the stun's end restarts it instead.
			waitNextAttck = cacheWaitNextAttck;
			attackAnimInterval = 0.0f;
			StopCoroutine(FUNC_ATTACK_CRYSTAL);
			if(gameObject.activeSelf && !IsInvoking(FUNC_STATE_TO_ATTACK))
			{
				StartCoroutine(FUNC_ATTACK_CRYSTAL);
			}
			animator.Play(animStateAttack,0,0.0f);
		}
		animator.speed = slowDeBuffRate * fastBuffRate 	* almostStopRate;
	}

	/// <summary>
	/// Damage lands 0.4 s after the animation starts and reads damage at that moment, so a
	/// damage-up buff ending in between lowers the hit.
	/// </summary>
	public virtual void attack()
	{
		playAttackAnim();
		Invoke(FUNC_ATTACK_CRYSTAL_AFTER, 0.4f);
	}

	private void attackCrystalAfter()
	{
		crystal.attackedByEnemy(damage);
	}

	public void playAttackAnim()
	{
		animator.speed = slowDeBuffRate * fastBuffRate 	* almostStopRate;
		animator.Play(animStateAttack,0,0.0f);
	}

	private void playAttackedAnim()
	{
	}

	/// <summary>
	/// Returns silently when this enemy has no UI entry. A bar with alpha 0 is revealed on the
	/// first hit. Example: 30 of 120 health sets value 0.25.
	/// </summary>
	protected void updateUI()
	{
		int index  = getMatchedIndex();
		if(index.Equals(-1))
		{
			return;
		}

		bool isFirstAttacked = enemyMatchUI[index].healthBar.alpha.Equals(0.0f) ? true : false;
		if(isFirstAttacked)
		{
			enemyMatchUI[index].healthBar.alpha = 1.0f;
		}
		enemyMatchUI[index].healthBar.value =  (float)currentHealth / (float)health;
	}

	/// <summary>
	/// Used by healing so that healing updates the bar without revealing a hidden one.
	/// </summary>
	private void updateUIWithOutHealthBarAppear()
	{
		int index  = getMatchedIndex();
		if(index.Equals(-1))
		{
			return;
		}

		enemyMatchUI[index].healthBar.value =  (float)currentHealth / (float)health;
	}

	/// <summary>
	/// Matches by the transform's instance ID and returns -1 when absent.
	/// </summary>
	private int getMatchedIndex()
	{
		for(int i = 0 ; i < enemyMatchUI.Count ; i++)
		{
			EnemyGenerator.EnemyMatchUI matchedUI = enemyMatchUI[i];
			if(this.gameObject.transform.GetInstanceID().Equals(matchedUI.enemyID))
			{
				return i;
			}
		}
		return -1;
	}

	private int getMathcedIndexOfOrderer()
	{
		for(int i = 0 ; i < enemyOrderList.Count ; i++)
		{
			Orderer.EnemyOrder matchedOrder = enemyOrderList[i];
			if(this.gameObject.transform.GetInstanceID().Equals(matchedOrder.enemyID))
			{
				return i;
			}
		}
		return -1;
	}

	private void playDeadAnim()
	{
		// Speed is forced to 1 so that a stun or slow in effect does not freeze or slow the death
		// animation.
		animator.speed = 1.0f;
		animator.Play(animStateDead,0,0.0f);
		deadParticleAnimator.Play(ANIM_DEAD_PARTICLE,0,0.0f);
	}

	// 죽음과 관련된 처리를 한다.
	public virtual void dead(float startDelay = 0)
	{
		// Guards against a second death in the same activation; OnEnable clears the flag.
		if(isDead)
		{
			return;
		}

		isDead = true;
		deadPlayer();

		SoundManager.instance.playEffect("enemyDead", false, false);
		rewardSoul();
		magicianResult.earnScore("kill",1);
		// The thumb is spawned 0.6 units below the enemy.
		thumbGen.gen(thisTrans.position + new Vector3(0.0f,-0.6f,0.0f));
	}

	/// <summary>
	/// The stage number becomes the reward passed to the particle. Example: stage 4 with
	/// rewardBossRate 3 gives 24 for the dragon tag, 12 for BOSS and 4 otherwise. The tag check
	/// comes first.
	/// </summary>
	protected void rewardSoul()
	{
		int stage = StageManager.instance.CurrentStage;

		if(gameObject.tag.Equals("EnemyDRAGON"))
		{
			stage = stage * LevelManager.rewardBossRate * 2;
		}
		else if(enemyType.Equals(EnemyType.BOSS))
		{
			stage *= LevelManager.rewardBossRate;
		}

		DeadParticleManager.instance.drawParticle(thisTrans.position, stage);
	}

	/// <summary>
	/// Runs only while the enemy still has a UI entry. StopAllCoroutines ends the attack, poison
	/// and healing loops. CancelInvoke drops every pending timer, so returnToPool must be scheduled
	/// after it.
	/// </summary>
	protected void deadPlayer()
	{
		int index = getMatchedIndex();
		if(!index.Equals(-1))
		{
			state = State.DEAD;
			crystal.detachEnemy(this.gameObject);

			enemyMatchUI[index].healthBar.gameObject.SetActive(false);
			enemyMatchUI.RemoveAt(index);

			int orderIndex = getMathcedIndexOfOrderer();
			enemyOrderList.RemoveAt(orderIndex);

			StopAllCoroutines();

			playDeadAnim();
			CancelInvoke();
			Invoke(FUNC_RETURN_TO_POOL, deadAnimPlayTime);
		}
	}

	/// <summary>
	/// The first attack happens immediately. Each loop yields whatever waitNextAttck holds at that
	/// moment, so a replaced wait takes effect from the next cycle.
	/// </summary>
	private IEnumerator attackCrystal()
	{
		while(true)
		{
			attack();
			yield return waitNextAttck;
		}
	}

	//크기를 조금씩 키운다.
	public void scaleUp()
	{
		// Example: from 1.08, one call gives 1.10, and further calls stay at 1.1.
		currentScale += SCALE_UP_UNIT;
		if(currentScale >= SCALE_UP_MAX)
		{
			currentScale = SCALE_UP_MAX;
		}
		thisTrans.localScale = new Vector2(currentScale,currentScale);
	}

	/// <summary>
	/// Each physics step inside a Magic trigger refreshes the highlight, so it reverts 0.02 s after
	/// the last overlap.
	/// </summary>
	private void OnTriggerStay2D(Collider2D other)
    {
		if(other.tag.Equals("Magic"))
		{
            inTargetShape();
		}
    }

	public void inTargetShape(float toNormalAfterSec = 0.02f)
	{
		hitBoxSprite.color = onTargetingHitBoxColor;
		if(IsInvoking(FUNC_CHANGE_HITBOX_COLOR_ON_TARGET))
		{
			CancelInvoke(FUNC_CHANGE_HITBOX_COLOR_ON_TARGET);
		}
        Invoke(FUNC_CHANGE_HITBOX_COLOR_ON_TARGET, toNormalAfterSec);
	}

    public void changeHitBoxColorOnTarget()
    {
        hitBoxSprite.color = normalHitBoxColor;
    }

	/// <summary>
	/// Any tag outside these four, untagged included, counts as a boss.
	/// </summary>
	public bool areYouBoss()
	{
		string tag = gameObject.tag;
		bool isNormalEnemy = false;

		isNormalEnemy |= tag.Equals("EnemyPrimary");
		isNormalEnemy |= tag.Equals("EnemySpeed");
		isNormalEnemy |= tag.Equals("EnemyTanker");
		isNormalEnemy |= tag.Equals("EnemyMagician");

		return !isNormalEnemy;
	}

	// 지정된 sec만큼 이동 속도를 느리게 한다.
	public virtual void statusToSlowed(float slowRate, float afterSecToNormal)
	{
		// Has no effect while dead or stunned.
		if(state.Equals(State.DEAD) || state.Equals(State.STUN))
		{
			return;
		}

		slowDeBuffRate = slowRate;
		if(!isAttackingCrystal)
		{
			move.speed =  move.originSpeed * slowDeBuffRate * fastBuffRate * almostStopRate;
		}
		else
		{
			// Example: coolTime 2 with slow 0.5 gives a 4 s interval. A new wait is only allocated
			// when the interval changes, and restartMoveAfterSlowBuff restarts the loop so it
			// takes effect.
			float slowedAttackInterval = this.coolTime * (1.0f/(slowDeBuffRate * fastBuffRate * almostStopRate));
			if(!attackAnimInterval.Equals(slowedAttackInterval))
			{
				waitNextAttck = new WaitForSeconds(this.coolTime * (1.0f/(slowDeBuffRate * fastBuffRate * almostStopRate)));
				attackAnimInterval = slowedAttackInterval;
			}
		}

		if(IsInvoking(FUNC_RESTART_MOVE_AFTER_SLOW_BUFF))
		{
			CancelInvoke(FUNC_RESTART_MOVE_AFTER_SLOW_BUFF);
		}

		// A new slow replaces the pending restore, so the latest duration counts from now.
		Invoke(FUNC_RESTART_MOVE_AFTER_SLOW_BUFF, afterSecToNormal);
		state = State.SLOW;
		animator.speed = slowDeBuffRate * fastBuffRate * almostStopRate;
	}

	//냉기 스펠에 명중할 경우
	public virtual void statusToIced(float stunSec)
	{
		// Sets no stun itself. The iced color appears after 0.6 s and lasts icedStunSec.
		isIced = true;
		icedStunSec = stunSec;
		Invoke(FUNC_CHANGE_SPRITE_COLOR_TO_ICED, 0.6f);
	}

	private void changeSpriteColorToIced()
	{
		sprite.color = iced;
		if(IsInvoking(FUNC_RETURN_NORMAL_COLOR_FROM_ICED))
		{
			CancelInvoke(FUNC_RETURN_NORMAL_COLOR_FROM_ICED);
		}
		Invoke(FUNC_RETURN_NORMAL_COLOR_FROM_ICED, icedStunSec);
	}

	// 지정된 sec에 걸쳐 지정된 위치로 이동한다.
	public virtual void draggedByBlackHole(Vector3 blackHolePos, float during)
	{
		move.moveInstantTarget(blackHolePos , during, 4.0f);
	}

	//지정된 sec에 걸쳐 지정된 위치로 이동한다.
	public virtual void doKnockback(float amount, float during)
	{
		if(isKnockbackable)
		{
			// For y at or above -6 the target is y + 20 − (y + 6) = 14, clamped to 12.5. At y = -8
			// the target is -8 + 18 = 10. Knockback is then blocked for 2 s.
			Vector3 knockbackablePos = thisTrans.position;
			float moveAbleMaxUnit = Mathf.Abs(-6.0f - thisTrans.position.y);
			amount = 20.0f - moveAbleMaxUnit;
			
			knockbackablePos.y += amount;
			if(knockbackablePos.y > 12.5f)
			{
				knockbackablePos.y = 12.5f;
			}
			move.moveInstantTarget(knockbackablePos , during, 24.0f);
			changeStateToMoveAfterKnockBack();
			isKnockbackable = false;
			Invoke(FUNC_SET_KNOCKBACKABLE, 2.0f);
		}
	}

	private void setKnockbackable()
	{
		isKnockbackable = true;
	}

	public void returnToPool()
	{
		// The object is moved far away before deactivation, and OnDisable then cancels all pending
		// timers.
		thisTrans.position = new Vector2(1000.0f,1000.0f); 
		gameObject.SetActive(false);
	}

	private void returnNormalColor()
	{
		sprite.color = normalColor;
	}

	private void returnNormalColorFromIced()
	{
		isIced = false;
		sprite.color = normalColor;
	}

	public virtual void statusToPoisoned(int poisoningTime, int damage, int magicInstanceID)
	{
		sprite.color = poisoned;
		// While a poison run is active, a new poison only recolors; it does not extend or restart
		// the run.
		if(!isPoisonCoroutineStart)
		{
			StartCoroutine(poisoning(poisoningTime, damage, POISON_MAGIC));
		}
	}

	/// <summary>
	/// Example: poisoningTime 3 deals three ticks at about 0, 1 and 2 s, then restores the color.
	/// </summary>
	protected IEnumerator poisoning(int poisoningTime, int damage, int magicInstanceID)
	{
		isPoisonCoroutineStart = true;

		int elipsedTime = 0;
		while(elipsedTime < poisoningTime)
		{
			elipsedTime++;
			attacked(damage, magicInstanceID, 0.0f, MagicType.DARK);
			yield return waitASec;
		}

		returnNormalColor();
		isPoisonCoroutineStart = false;
	}

	public void statusToFastMoveBuff(float fastRate, float afterSecToNormal)
	{
		// Ignored while at the crystal. Otherwise a repeat buff replaces the rate and restarts its
		// timer.
		if(!isAttackingCrystal)
		{
			buffSprite.color = heistBuffColor;
			fastBuffRate = fastRate;
			buffAnimator.Play(ANIM_BUFFED,0);
			move.speed =  move.originSpeed * slowDeBuffRate * fastBuffRate * almostStopRate;
			buffManager.turnOn(BuffManager.HEIST, afterSecToNormal);
			if(IsInvoking(FUNC_RESTART_MOVE_AFTER_FAST_BUFF))
			{
				CancelInvoke(FUNC_RESTART_MOVE_AFTER_FAST_BUFF);
			}
			Invoke(FUNC_RESTART_MOVE_AFTER_FAST_BUFF, afterSecToNormal);
			state = State.FAST;
		}
	}

	public void statusToDamageUpBuff(float upRate, float afterSecToNormal)
	{
		buffSprite.color = damageUpBuffColor;
		// Always computed from originDamage, so buffs do not stack. Example: 1.5 × 20 gives 30,
		// truncated by the int cast.
		damage = (int)(upRate * originDamage);
		buffAnimator.Play(ANIM_BUFFED,0);
		buffManager.turnOn(BuffManager.ATTACK, afterSecToNormal);

		if(IsInvoking(FUNC_RETURN_NONE_BUFF))
		{
			CancelInvoke(FUNC_RETURN_NONE_BUFF);
		}
		Invoke(FUNC_RETURN_NONE_BUFF, afterSecToNormal);


		if(IsInvoking(FUNC_RETURN_DAMAGE_TO_ORIGIN))
		{
			CancelInvoke(FUNC_RETURN_DAMAGE_TO_ORIGIN);
		}
		Invoke(FUNC_RETURN_DAMAGE_TO_ORIGIN, afterSecToNormal);
	}

	private void returnDamageToOrigin()
	{
		damage = originDamage;
	}

	public void healingBuff(int healAmount, float afterSecToNormal)
	{
		// Four ticks per second: 70 over 2 s gives 70 / 8 = 8.75, truncated to 8. A running loop
		// picks up new dotedAmount and healingTime without resetting its elapsed time.
		this.dotedAmount = (int)(healAmount /  (afterSecToNormal * 4));
		this.healingTime = afterSecToNormal;

		buffSprite.color = healBuffColor;
		buffAnimator.Play(ANIM_BUFFED,0);

		if(IsInvoking(FUNC_RETURN_NONE_BUFF))
		{
			CancelInvoke(FUNC_RETURN_NONE_BUFF);
		}
		Invoke(FUNC_RETURN_NONE_BUFF, afterSecToNormal);

		buffManager.turnOn(BuffManager.HEAL, afterSecToNormal);

		if(!isHealingCoroutineStart)
		{
			StartCoroutine(FUNC_HEALING);
		}
	}	

	private IEnumerator healing()
	{
		isHealingCoroutineStart = true;

		float elipsedTime = 0;
		// Health is capped at health on each tick.
		while(elipsedTime < healingTime)
		{
			this.currentHealth += this.dotedAmount;
			if(currentHealth > this.health)
			{
				this.currentHealth = this.health;
			}
	
			elipsedTime += 0.25f;

			updateUIWithOutHealthBarAppear();
			yield return waitQuatSec;
		}

		isHealingCoroutineStart = false;
	}

	public void updateStatus(int stageLevel)
	{
	}

	private void OnDisable()
	{
		// Drops timers from the previous life; Unity already stops coroutines when the object is
		// deactivated.
		CancelInvoke();
	}
}
