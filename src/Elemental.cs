/*
 * Defines an enemy that takes no damage from magic of its own elementType (ICE counts as WATER for
 * a water elemental) and instead plays a defence animation and nearly stops for defenceAnimSec.
 * Any other magic damages it through the per-magic-id check and kills it at zero health. A water
 * elemental also ignores icing and slowing; other elementals apply a slow by scaling move speed,
 * or their attack interval while attacking the crystal, by the combined slow, fast and almost-stop
 * rates.
 */
using UnityEngine;

public class Elemental : Enemy {
    private const string FUNC_END_PLAY_DEFENCE_ANIM = "endPlayDefenceAnim";

    public MagicType elementType;
    /// <summary>
    /// True from a same-element hit until endPlayDefenceAnim runs; while true, a damaging hit stuns
    /// through stunOnWithOutAnimSpeedDown instead of stunOn.
    /// </summary>
    private bool isDefenceAnimStart = false;
    /// <summary>
    /// With the default 1.0 the end animation starts after 0.4s and movement restarts after 1.0s.
    /// </summary>
    public float defenceAnimSec = 1.0f;

    private string animStateStartDefence = "_defence_start";
    private string animStateEndDefence = "_defence_end";

    protected override void Awake() {
        base.Awake();
        this.animStateStartDefence = this.animPrefix + this.animStateStartDefence;
        this.animStateEndDefence = this.animPrefix + this.animStateEndDefence;

    }

    protected override void OnEnable() {
        base.OnEnable();
        // Reset so a re-enabled elemental does not begin inside a defence window.
        this.isDefenceAnimStart = false;
    }

    protected override void setDamageAndLife() {
        this.damage = (int)((LevelManager.enemyPrimaryDamage + LevelManager.enemyPrimaryDamageAddtionAmount * StageManager.instance.CurrentStage) * LevelManager.elementalDamageRate);
        this.originDamage = this.damage;
        this.health = (int) ((LevelManager.enemyPrimaryHealth + GameDataManager.instance.getCascadeEnemyStageHealthAmount()) * LevelManager.elementalHealthRate);
    }

    //데미지 받음
    public override void attacked(int damage, int magicInstanceID = -1, float stunningSec = 0, MagicType magicType = MagicType.DARK) {
        //자기 타입과 같을 경우
        if (this.elementType.Equals(MagicType.WATER) && magicType.Equals(MagicType.ICE)) {
            magicType = MagicType.WATER;
        }

        if (this.elementType.Equals(magicType)) {
            // Only the first hit of a defence window plays the start animation and sound; later
            // same-element hits only extend the window.
            if (!this.isDefenceAnimStart) {
                this.animator.Play(this.animStateStartDefence, 0, 0);
                SoundManager.instance.playEffect("elementalDefence", false, false);
            }
            this.isDefenceAnimStart = true;

            // Cancelling and rescheduling both timers makes each same-element hit restart the
            // defence window from that moment.
            if (IsInvoking(FUNC_END_PLAY_DEFENCE_ANIM)) {
                CancelInvoke(FUNC_END_PLAY_DEFENCE_ANIM);
            }
            // Delay is 0.6s shorter than defenceAnimSec, so the end animation finishes as movement
            // resumes.
            Invoke(FUNC_END_PLAY_DEFENCE_ANIM, this.defenceAnimSec - 0.6f);

            //defence
            this.almostStopRate = 0.001f;
            // The 0.001 almost-stop factor nearly halts movement: origin speed 2 with slow and
            // fast rates of 1 gives 0.002.
            this.move.speed = this.move.originSpeed * slowDeBuffRate * fastBuffRate * this.almostStopRate;
            if (IsInvoking(FUNC_RESTART_MOVE)) {
                CancelInvoke(FUNC_RESTART_MOVE);
            }
            Invoke(FUNC_RESTART_MOVE, this.defenceAnimSec);
        } else {
            // Only non-matching magic reaches the damage path.
            if (this.isDamagable(magicInstanceID) || magicInstanceID.Equals(-1)) {
                this.attackingMagicList.Add(magicInstanceID);
                if (this.currentHealth - damage <= 0) {
                    this.currentHealth = 0;
                    this.gameObject.layer = defaultLayer;

                    this.updateUI();
                    this.move.stopMove();
                    this.dead();
                } else {
                    this.currentHealth -= damage;
                    if (!this.IsInvoking(FUNC_SET_DAMAGABLE)) {
                        this.Invoke(FUNC_SET_DAMAGABLE, 0.1f);
                    }
                    updateUI();

                    if (isDefenceAnimStart) {
                        stunOnWithOutAnimSpeedDown(stunningSec);
                    } else {
                        stunOn(stunningSec);
                    }
                }
            }
        }

    }

    private void endPlayDefenceAnim() {
        // When defence ends during a crystal attack, the attack animation resumes instead of the
        // defence end animation.
        if (this.isAttackingCrystal) {
            this.animator.Play(this.animStateAttack, 0, 0f);
        } else {
            this.animator.Play(this.animStateEndDefence, 0, 0f);
        }
        this.isDefenceAnimStart = false;
    }

    public override void statusToIced(float stunSec) {
        // Water elementals skip icing entirely; others store stunSec and change to the iced color
        // 0.6s later.
        if (!this.elementType.Equals(MagicType.WATER)) {
            this.icedStunSec = stunSec;
            this.Invoke(FUNC_CHANGE_SPRITE_COLOR_TO_ICED, 0.6f);
        }
    }

    public override void statusToSlowed(float slowRate, float afterSecToNormal) {
        // A slow is ignored for water elementals and for dead or stunned ones.
        if (!this.elementType.Equals(MagicType.WATER) && !this.state.Equals(State.DEAD) && !this.state.Equals(State.STUN)) {
            this.slowDeBuffRate = slowRate;
            if (!this.isAttackingCrystal) {
                this.move.speed = this.move.originSpeed * this.slowDeBuffRate * this.fastBuffRate * this.almostStopRate;
            } else {
                // The interval is coolTime / (slow × fast × almost-stop): coolTime 2 with slow 0.5
                // and both other rates 1 gives 4, and a new WaitForSeconds is built only when that
                // value changes.
                float slowedAttackInterval = this.coolTime * (1 / (this.slowDeBuffRate * this.fastBuffRate * this.almostStopRate));
                if (!this.attackAnimInterval.Equals(slowedAttackInterval)) {
                    this.waitNextAttck = new WaitForSeconds(this.coolTime * (1 / (this.slowDeBuffRate * this.fastBuffRate * this.almostStopRate)));
                    this.attackAnimInterval = slowedAttackInterval;
                }
            }

            // Rescheduling means the most recent slow decides when normal speed returns.
            if (IsInvoking(FUNC_RESTART_MOVE_AFTER_SLOW_BUFF)) {
                CancelInvoke(FUNC_RESTART_MOVE_AFTER_SLOW_BUFF);
            }
            this.Invoke(FUNC_RESTART_MOVE_AFTER_SLOW_BUFF, afterSecToNormal);
            this.state = State.SLOW;
            // Animation speed uses the same combined product, so a 0.5 slow plays animations at
            // half speed.
            this.animator.speed = slowDeBuffRate * fastBuffRate * almostStopRate;
        }
    }
}
