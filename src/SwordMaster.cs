/*
 * Companion that strikes the current enemy. Awake disables its parent when the sword master level
 * is 0 or less and reads its damage. attack moves it 2.3 units below the enemy from enemyTraversal
 * and applies damage. It then plays the attack animation, schedules the sound after 0.3 s and
 * returns to initPos after 1 s.
 */
using UnityEngine;

public class SwordMaster : MonoBehaviour {

    private const string FUNC_REBASE = "rebase";
    private const string FUNC_PLAY_ATTACK_SOUND = "playAttackSound";
    private const string SOUND_SWORDMATSTER_ATTACK = "swordmaster";

    public Animator animator;
    public ObjectListTraversal enemyTraversal;
    public int damage;
    public Vector2 initPos;
    public GameObject parentObj;

    Transform thisTrans; 
    string animStateAttack = "swordmaster_attack";
    string animStateRebase = "swordmaster_rebase";
    string animStateIdle = "swordmaster_idle";

    void Awake()
    {
        if (GameDataManager.instance.swordMasteLevel <= 0)
        {
            parentObj.SetActive(false);    
        }

        damage = GameDataManager.instance.swordMasterDamage;
        thisTrans = transform;
    }

    void Start()
    {
        animator.Play(animStateRebase, 0);
    }

    public void attack()
    {
        GameObject enemy = enemyTraversal.getCurrentObj();
        // attack reads the transform of getCurrentObj's result right away, so enemyTraversal must
        // have a current object when attack is called.
        thisTrans.position = enemy.transform.position - new Vector3(0, 2.3f, 0);
        Enemy script = enemy.GetComponent<Enemy>();
        script.attacked(damage, -1, 1.3f, MagicType.DARK);

        animator.Play(animStateAttack, 0);
        // Both delays run from the same call, so the sound plays 0.3 s into the 1 s attack.
        Invoke(FUNC_REBASE, 1f);
        Invoke(FUNC_PLAY_ATTACK_SOUND, 0.3f);
    }

    void playAttackSound()
    {
        SoundManager.instance.playEffect(SOUND_SWORDMATSTER_ATTACK, false, false);
    }

    void rebase()
    {
        animator.Play(animStateRebase, 0);
        // initPos is a Vector2, so assigning it sets the z coordinate to 0.
        thisTrans.position = initPos;
    }
}
