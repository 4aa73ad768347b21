/*
 * Defines a boss enemy that, instead of periodic attacks, charges a breath while attacking the
 * crystal: a coroutine adds one tick per waitASec while not stunned or slowed, and after
 * breathGatheringSec ticks plays the breath end animation, then 0.3 seconds later shows the breath
 * object and damages the crystal. A non-lethal hit while attacking resets the count, stops the
 * coroutine and schedules a restart two seconds later. Every enable after the first runs a timed
 * appear sequence that ends with a camera shake and a switch to the "Collision" layer. Knockback,
 * black-hole drag and attack are overridden to do nothing.
 */
using UnityEngine;
using System.Collections;

public class Dragon : Enemy {

    private const string ANIM_BREATH = "playBreathAnimAndAttackCrystal";
    private const string FUNC_GATHERING_BREATH = "gatherBreathing";
    private const string FUNC_START_GATHERING_BREATH = "startGatherBreathing";

    private const string SOUND_ATTACKED = "dragonAttacked";
    private const string SOUND_COME = "dragonCome";
    private const string SOUND_BREATH = "dragonBreath";
    private const string FUNC_ATTACKED_SOUND_PLAYABLE = "setAttackedSoundPlayable";

    public int breathGatheringSec;
    public GameObject breath;

    /// <summary>
    /// Keeps changeStateToAttack from starting a second gatherBreathing loop; set when the loop
    /// starts and cleared in OnDisable.
    /// </summary>
    private bool isBreathingCoroutineStart = false;

    private string animStateBreathStart = "_breath_start";
    private string animStateBreathIdle = "_breath_idle";
    private string animStateBreathEnd = "_breath_end";
    private string animStateAppear = "_appear";

    /// <summary>
    /// Counts gathering ticks toward breathGatheringSec; reset on enable, when the loop starts,
    /// when a breath fires and on a non-lethal hit while attacking.
    /// </summary>
    private int gatherBreathingCount = -1;
    /// <summary>
    /// The first OnEnable skips the appear sequence; every later enable runs it.
    /// </summary>
    private bool isFirst = true;
    private bool isAttackedSoundPlayable = true;

    protected override void Awake() {
        base.Awake();
        // The dragon stays off the "Collision" layer until appearCameraShaking runs.
        this.gameObject.layer = defaultLayer;

        animStateBreathStart = animPrefix + animStateBreathStart;
        animStateBreathIdle = animPrefix + animStateBreathIdle;
        animStateBreathEnd = animPrefix + animStateBreathEnd;
        animStateAppear = animPrefix + animStateAppear;
    }

    protected override void Start() {
        base.Start();
    }

    protected override void OnEnable() {
        // Counter and breath object are reset before base.OnEnable runs.
        this.gatherBreathingCount = 0;
        this.breath.SetActive(false);

        base.OnEnable();

        if (this.isFirst) {
            this.isFirst = false;
        } else {
            this.isAttackedSoundPlayable = true;
            this.animator.Play(animStateWalk, 0, 0f);

            // CancelInvoke with no arguments drops every pending Invoke on this component,
            // including a leftover breath restart or sound reset, before the appear steps are
            // scheduled at 1s and 1.4s.
            this.CancelInvoke();
            this.Invoke("playComeAnim", 1f);
            SoundManager.instance.playEffect(SOUND_COME, false, false);
            this.Invoke("startAppearAnimation", 1.4f);
        }
    }

    private void playComeAnim() {
        this.animator.Play(animStateAppear, 0, 0f);
    }

    private void startAppearAnimation() {
        this.animator.Play(animStateBreathIdle, 0, 0f);
        this.appearCameraShaking();
    }

    private void appearCameraShaking() {
        EZCameraShake.CameraShaker.Instance.ShakeOnce(7f, 20f, .7f, 2f);
        this.gameObject.layer = LayerMask.NameToLayer("Collision");
    }

    protected override void setDamageAndLife() {
        this.damage = (int)((LevelManager.enemyPrimaryDamage + LevelManager.enemyPrimaryDamageAddtionAmount * StageManager.instance.CurrentStage) * LevelManager.dragonDamageRate);
        this.originDamage = this.damage;
        this.health = (int)((LevelManager.enemyPrimaryHealth + GameDataManager.instance.getCascadeEnemyStageHealthAmount()) * LevelManager.dragonHealthRate);
    }

    public override void changeStateToAttack() {
        // Only the first call while not yet attacking stops movement and may start the loop; later
        // calls just reassert the ATTACK state.
        if (!this.isAttackingCrystal) {
            this.state = State.ATTACK;
            this.move.stopMove();
            this.isAttackingCrystal = true;
            if (!this.isBreathingCoroutineStart) {
                StartCoroutine(FUNC_GATHERING_BREATH);
            }
        } else {
            this.state = State.ATTACK;
        }
    }

    private IEnumerator gatherBreathing() {
        this.gatherBreathingCount = 0;
        this.isBreathingCoroutineStart = true;
        this.animator.Play(animStateBreathStart, 0, 0f);

        while (true) {
            // Stunned or slowed waits add no tick and so delay the breath: with breathGatheringSec
            // 5 and two slowed waits in between, the breath fires after seven waits.
            if (!state.Equals(State.STUN) && !state.Equals(State.SLOW)) {
                this.gatherBreathingCount++;
                if (this.gatherBreathingCount >= this.breathGatheringSec) {
                    // Resetting here makes each further breath need a full breathGatheringSec
                    // ticks, since the loop keeps running after firing.
                    this.gatherBreathingCount = 0;
                    this.animator.Play(animStateBreathEnd, 0, 0f);
                    Invoke(ANIM_BREATH, 0.3f);
                }
            }
            yield return waitASec;
        }

    }

    private void playBreathAnimAndAttackCrystal() {
        this.animator.Play(animStateBreathStart, 0, 0f);
        // Turning the breath off before on makes it re-enable even if it is still active from the
        // previous breath.
        this.breath.SetActive(false);
        this.breath.SetActive(true);

        this.crystal.attackedByEnemy(this.damage);
        EZCameraShake.CameraShaker.Instance.ShakeOnce(6f, 20f, .5f, 1f);
        SoundManager.instance.playEffect(SOUND_BREATH, false, false);
    }

    private void startGatherBreathing() {
        this.animator.Play(animStateBreathStart, 0, 0f);
        StartCoroutine(FUNC_GATHERING_BREATH);
    }

    //데미지 받음
    public override void attacked(int damage, int magicInstanceID = -1, float stunningSec = 0, MagicType magicType = MagicType.DARK) {
        // An id of -1 means no magic instance, so the per-magic hit check is bypassed.
        if (this.isDamagable(magicInstanceID) || magicInstanceID.Equals(-1)) {
            if (this.isAttackingCrystal && this.currentHealth - damage > 0) {
                this.gatherBreathingCount = 0;
                // Stopping by name works because the loop was started with the string overload of
                // StartCoroutine.
                StopCoroutine(FUNC_GATHERING_BREATH);

                // Cancelling first means repeated hits keep pushing the restart back, so gathering
                // resumes 2s after the last non-lethal hit.
                if (IsInvoking(FUNC_START_GATHERING_BREATH)) {
                    CancelInvoke(FUNC_START_GATHERING_BREATH);
                }
                // Restart is scheduled only when this hit leaves the dragon alive.
                Invoke(FUNC_START_GATHERING_BREATH, 2f);
                animator.Play(animStateWalk, 0, 0f);
            }

            this.attackingMagicList.Add(magicInstanceID);
            // A hit equal to the remaining health is lethal: health 30 and damage 30 sets health
            // to 0 instead of going negative.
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
                stunOn(stunningSec);

                // The hit sound plays at most once every two seconds, however many hits land.
                if (this.isAttackedSoundPlayable) {
                    this.isAttackedSoundPlayable = false;
                    SoundManager.instance.playEffect(SOUND_ATTACKED, false, false);
                    this.Invoke(FUNC_ATTACKED_SOUND_PLAYABLE, 2f);
                }
            }
        }
    }

    private void setAttackedSoundPlayable() {
        this.isAttackedSoundPlayable = true;
    }

    public override void dead(float startDelay = 0) {
        // The isDead guard makes repeated calls no-ops, so the reward, score and achievement
        // report happen once while isDead stays set; startDelay is not used.
        if (this.isDead) {
            return;
        }

        this.isDead = true;
        this.deadPlayer();

        SoundManager.instance.playEffect("enemyDead", false, false);
        this.rewardSoul();
        this.magicianResult.earnScore("kill", 1);
        this.thumbGen.gen(thisTrans.position + new Vector3(0, -0.6f, 0));
        SocialPlatformManager.Instance.ReportAchievementProgress(7, 100);
    }

    public override void draggedByBlackHole(Vector3 blackHolePos, float during) {

    }

    public override void doKnockback(float amount, float during) {

    }

    public override void attack() {

    }

    private void OnDisable() {
        // Clearing both flags lets the next changeStateToAttack after re-enabling start a fresh
        // loop, which StopAllCoroutines ends here.
        this.isAttackingCrystal = false;
        this.isBreathingCoroutineStart = false;

        this.StopAllCoroutines();
    }
}
