/*
 * Defines an enemy that, when addBuffToEnemy is called, plays a buff animation, pauses its own
 * movement for buffSpellTime, and grants either a damage-up or a move-speed-up status to every
 * entry in enemyMatchUI except itself. Its damage and health scale the shared stage-based base
 * values by commander-specific rates.
 */
using UnityEngine;

public class Commander : Enemy {
    public float buffSpellTime;
    public float buffDuration;
    public float buffFastRate;
    public float buffDamageUpRate;

    public BuffType buffType;

    private string animStateBuff = "_buff";

    /// <summary>
    /// Awake does not call base.Awake and only builds prefixed state names, so with a prefix "x"
    /// the buff state becomes "x_buff".
    /// </summary>
    protected override void Awake() {
        animStateAttack = animPrefix + animStateAttack;
        animStateWalk = animPrefix + animStateWalk;
        animStateDead = animPrefix + animStateDead;
        animStateBuff = animPrefix + animStateBuff;
    }

    protected override void setDamageAndLife() {
        // Damage is (base + per-stage addition × current stage) × rate, truncated by the int cast:
        // base 10, addition 2, stage 3 and rate 1.5 give (10 + 6) × 1.5 = 24, which originDamage
        // keeps as the unbuffed value.
        this.damage = (int) ((LevelManager.enemyPrimaryDamage + LevelManager.enemyPrimaryDamageAddtionAmount * StageManager.instance.CurrentStage) * LevelManager.commanderDamageRate);
        this.originDamage = this.damage;
        this.health = (int) ((LevelManager.enemyPrimaryHealth + GameDataManager.instance.getCascadeEnemyStageHealthAmount()) * LevelManager.commanderHealthRate);
    }

	public void addBuffToEnemy() {
        switch (buffType) {
            case BuffType.DAMAGE_UP: {
                    this.setBuffDamageUp();
                    break;
                }
            case BuffType.MOVE_UP: {
                    this.setBuffMoveSpeedUp();
                    break;
                }
            case BuffType.DAMAGE_MOVE_UP: {
                    // With int arguments Random.Range(0, 2) returns 0 or 1, so each buff is chosen
                    // with equal odds.
                    if (Random.Range(0, 2).Equals(0)) {
                        this.setBuffMoveSpeedUp();
                    } else {
                        this.setBuffDamageUp();
                    }
                    break;
                }
        }
    }

    private void setBuffDamageUp() {
        // A stunned commander casts nothing: no color change, sound, animation, pause or buff to
        // others.
        if (!this.state.Equals(State.STUN)) {
            this.buffSprite.color = this.damageUpBuffColor;

            SoundManager.instance.playEffect("enemyBuffHeist", false, false);
            this.animator.Play(this.animStateBuff, 0, 0f);
            this.stopMove(this.buffSpellTime);

            // Entries are matched by transform instance ID so the commander skips its own entry
            // and buffs only the other enemies.
            int myInstanceId = this.transform.GetInstanceID();
            for (int i = 0; i < this.enemyMatchUI.Count; i++) {
                if (enemyMatchUI[i].enemyID != myInstanceId) {
                    this.enemyMatchUI[i].enemy.statusToDamageUpBuff(this.buffDamageUpRate, this.buffDuration);
                }
            }
        }
    }

    private void setBuffMoveSpeedUp() {
        if (!this.state.Equals(State.STUN)) {
            this.buffSprite.color = this.heistBuffColor;

            SoundManager.instance.playEffect("enemyBuffHeist", false, false);
            this.animator.Play(this.animStateBuff, 0, 0f);
            this.stopMove(this.buffSpellTime);

            int myInstanceId = this.transform.GetInstanceID();
            for (int i = 0; i < this.enemyMatchUI.Count; i++) {
                if (enemyMatchUI[i].enemyID != myInstanceId) {
                    this.enemyMatchUI[i].enemy.statusToFastMoveBuff(this.buffFastRate, this.buffDuration);
                }
            }
        }
    }
}
