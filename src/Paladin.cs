/*
 * Enemy variant that blocks magic while walking. A hit carrying a magic instance ID plays a
 * defence animation, nearly halts movement, and deals only 30 percent damage, once per spell.
 * While iced or attacking the crystal, hits follow the full-damage path. Poison while walking only
 * triggers the defence, and slows never change its animation speed.
 */
using UnityEngine;

public class Paladin : Enemy {

    private const string FUNC_END_PLAY_DEFENCE_ANIM = "endPlayDefenceAnim";

    public float defenceAnimSec;
    private bool isDefenceAnimStart = false;

    string animStateStartDefence = "_defence_start";
    string animStateEndDefence = "_defence_end";

    public Paladin() {

    }

    protected override void Awake() {
        base.Awake();
        // Builds the full animator state names from the base prefix after base.Awake has run.
        animStateStartDefence = animPrefix + animStateStartDefence;
        animStateEndDefence = animPrefix + animStateEndDefence;
    }

    protected override void OnEnable() {
        base.OnEnable();
        // Clears the flag so a paladin reused from the pool starts without a defence in progress.
        isDefenceAnimStart = false;
    }

    protected override void setDamageAndLife() {
        // Damage is (base + addition × stage) × paladin rate, truncated: base 10, addition 2,
        // stage 5 and rate 1.5 give 30.
        this.damage = (int)((LevelManager.enemyPrimaryDamage + (LevelManager.enemyPrimaryDamageAddtionAmount * StageManager.instance.CurrentStage)) * LevelManager.paladinDamageRate);
        this.originDamage = this.damage;
        this.health = (int)((LevelManager.enemyPrimaryHealth + (GameDataManager.instance.getCascadeEnemyStageHealthAmount())) * LevelManager.paladinHealthRate);
    }

    public override void attacked(int damage, int magicInstanceID = -1, float stunningSec = 0f, MagicType magicType = MagicType.DARK) {

        // The defence needs all three conditions: not iced, a real spell ID, and not at the
        // crystal. Every such hit refreshes the defence timers, even when that spell was already
        // counted.
        if (isIced == false && magicInstanceID.Equals(-1) == false && isAttackingCrystal == false) {
            doDefence();
            // Recursion with the default ID of -1, so this second call skips the guard branch; the
            // spell's own ID is recorded first, so it lands once until setDamagable clears the list.
            if (isDamagable(magicInstanceID)) {
                attackingMagicList.Add(magicInstanceID);
                // Example: 100 damage lands as 30. stunningSec is not passed, so it falls back to
                // its default of 0.
                attacked((int)(damage * 0.3f));
            }

            return;
        }


        // ID -1 skips the once-per-spell check, so direct hits always apply.
        if (isDamagable(magicInstanceID) || magicInstanceID.Equals(-1)) {
            attackingMagicList.Add(magicInstanceID);
            if ((currentHealth - damage) <= 0) {
                currentHealth = 0;
                // Moves the object to defaultLayer, off the collision layer assigned at spawn.
                this.gameObject.layer = defaultLayer;
                updateUI();
                move.stopMove();
                dead();

            } else {
                //damaged
                currentHealth -= damage;

                // Keeps only one pending call, so repeated hits within 0.1 seconds don't stack
                // timers.
                if (IsInvoking(FUNC_SET_DAMAGABLE) == false) {
                    Invoke(FUNC_SET_DAMAGABLE, 0.1f);
                }
                updateUI();

                // While the defence animation runs, the stun variant that leaves animation speed
                // alone is used.
                if (isDefenceAnimStart) {
                    stunOnWithOutAnimSpeedDown(stunningSec);
                } else {
                    stunOn(stunningSec);
                }

            }
        }
    }

    /// <summary>
    /// The start animation and sound play once per defence; later hits only push back both timers.
    /// The end animation is scheduled 0.6 seconds before movement resumes: defenceAnimSec 2 ends it
    /// at 1.4 seconds and restarts movement at 2. almostStopRate 0.001 cuts speed to a thousandth.
    /// </summary>
    void doDefence() {

        if (isDefenceAnimStart == false) {
            animator.Play(animStateStartDefence, 0, 0f);
            SoundManager.instance.playEffect("paladinDefence");
        }
        isDefenceAnimStart = true;

        if (IsInvoking(FUNC_END_PLAY_DEFENCE_ANIM)) {
            CancelInvoke(FUNC_END_PLAY_DEFENCE_ANIM);
        }
        Invoke(FUNC_END_PLAY_DEFENCE_ANIM, defenceAnimSec - 0.6f);

        almostStopRate = 0.001f;
        move.speed = move.originSpeed * slowDeBuffRate * fastBuffRate * almostStopRate;
        if (IsInvoking(FUNC_RESTART_MOVE)) {
            CancelInvoke(FUNC_RESTART_MOVE);
        }
        Invoke(FUNC_RESTART_MOVE, defenceAnimSec);

    }

    void endPlayDefenceAnim() {

        // If the paladin reached the crystal in the meantime, it returns to the attack animation
        // instead of the defence end.
        if (isAttackingCrystal) {
            animator.Play(animStateAttack, 0, 0f);
        } else {
            animator.Play(animStateEndDefence, 0, 0f);
        }

        isDefenceAnimStart = false;
    }

    public override void statusToSlowed(float slowRate, float afterSecToNormal) {
        statusToSlowedWithOutAnimationSpeedAdjust(slowRate, afterSecToNormal);
    }

    /// <summary>
    /// Skipped while dead or stunned. When walking, speed is scaled. At the crystal, the wait
    /// between attacks becomes coolTime divided by the combined rates: coolTime 2 at slow 0.5 gives
    /// 4 seconds. A new WaitForSeconds is only made when that value changes.
    /// </summary>
    void statusToSlowedWithOutAnimationSpeedAdjust(float slowRate, float afterSecToNormal) {
        if (this.state.Equals(State.DEAD) == false && this.state.Equals(State.STUN) == false) {
            this.slowDeBuffRate = slowRate;

            if (isAttackingCrystal == false) {
                move.speed = this.move.originSpeed * slowDeBuffRate * fastBuffRate * this.almostStopRate;
            } else {
                float newAnimationInterval = coolTime * (1 / (slowDeBuffRate * fastBuffRate * this.almostStopRate));
                if (attackAnimInterval.Equals(newAnimationInterval) == false) {
                    waitNextAttck = new WaitForSeconds(coolTime * (1 / (slowDeBuffRate * fastBuffRate * this.almostStopRate)));
                    attackAnimInterval = newAnimationInterval;
                }
            }

            if (IsInvoking(FUNC_RESTART_MOVE_AFTER_SLOW_BUFF)) {
                CancelInvoke(FUNC_RESTART_MOVE_AFTER_SLOW_BUFF);
            }
            Invoke(FUNC_RESTART_MOVE_AFTER_SLOW_BUFF, afterSecToNormal);
            this.state = State.SLOW;


        }
    }

    /// <summary>
    /// When walking, poison only triggers the defence and deals no damage. At the crystal, it tints
    /// the sprite and starts poisoning unless that is already running; the coroutine receives
    /// POISON_MAGIC rather than magicInstanceID.
    /// </summary>
    public override void statusToPoisoned(int poisoningTime, int damage, int magicInstanceID) {

        if (isAttackingCrystal == false) {
            doDefence();
        } else {
            this.sprite.color = poisoned;
            if (isPoisonCoroutineStart == false) {
                StartCoroutine(poisoning(poisoningTime, damage, POISON_MAGIC));
            }
        }
    }

}
