/*
 * Performs the player's basic attack on the enemy the crystal picks. fire() runs only when no
 * spell is in progress and a live target exists; it plays the attack animation, moves the shared
 * effect object to the target and deals damage at once. Damage is read once in Start from
 * GameDataManager. playEffects runs 0.1 s after the hit and deactivateEffect runs `during` seconds
 * later; both are reached through Invoke by method name.
 */
using UnityEngine;


public class PrimaryMagic : MonoBehaviour
{
    /// <summary>
    /// Invoke finds methods by these names, so they must match the method names below for the
    /// delayed calls to reach them.
    /// </summary>
    private const string FUNC_DEACTIVATE_EFFECT = "deactivateEffect";
    private const string FUNC_PLAY_EFFECT = "playEffects";
    public Crystal crystal;
    public Player player;
    public GameObject effectGo;
    public ParticleSystem[] effects;
    int damage;
    
    Transform effectTrans;
    /// <summary>
    /// Seconds the effect stays visible before deactivateEffect hides it.
    /// </summary>
    public float during = 0.7f;

    void Awake()
    {
        effectTrans = effectGo.transform;
    }

    void Start()
    {
        calculateDamageByUserLevel();
    }

    void calculateDamageByUserLevel()
    {
        damage = GameDataManager.instance.primaryAttackDamage;
    }

    public void fire()
    {
        if (!player.isSpellStart)
        {
            if (!crystal.attachingEnemies.Count.Equals(0)){
                GameObject targetEnemy = crystal.getTargetEnemy();
                if (targetEnemy != null)
                {
                    if (targetEnemy.gameObject.activeInHierarchy.Equals(true))
                    {
                        player.playPrimaryAttackAnim();
                        // The effect starts at the target, is moved 2 units lower and set to z =
                        // 1; e.g. a target at (3, 5, 0) puts it at (3, 3, 1).
                        effectTrans.position = targetEnemy.transform.position;
                        TanUtil.setVector3PositionY(effectTrans, effectTrans.position.y - 2);
                        TanUtil.setVector3PositionZ(effectTrans, 1f);
                        targetEnemy.GetComponent<Enemy>().attacked(damage, -1, 0, MagicType.DARK);
                        Invoke(FUNC_PLAY_EFFECT, 0.1f);
                        SoundManager.instance.playEffect("primaryAttack", false, false);
                     }
                }
            }
        }
    }

    void playEffects()
    {
        for (int i = 0; i < effects.Length; i++)
        {
            // Clearing each system and rewinding it to time 0 restarts it from empty, so firing
            // again before deactivation shows a fresh effect.
            effects[i].Clear();
            effects[i].time = 0;
            effects[i].Play();
        }

        Invoke(FUNC_DEACTIVATE_EFFECT, during);
        effectGo.SetActive(true);
    }

    public void deactivateEffect()
    {
        for (int i = 0; i < effects.Length; i++)
        {
            effects[i].Stop();
        }

        effectGo.SetActive(false);
    }
}
