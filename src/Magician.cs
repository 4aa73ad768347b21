/*
 * Ranged variant of the base enemy: stats use the magician rates, and each attack plays the attack
 * animation. After 0.4 s it takes a missile from the pool, placing it 0.9 units below the enemy
 * and giving it the enemy's current damage.
 */
using UnityEngine;

public class Magician : Enemy 
{
	private const string FUNC_MAKE_MAGIC_PARTICLE = "makeMagicParticle";
    /// <summary>
    /// The pool is located by tag once in Awake.
    /// </summary>
    private EZObjectPools.EZObjectPool	magicParticlePool;
    
    protected override void Awake()
    {
        base.Awake();
        magicParticlePool = GameObject.FindGameObjectWithTag("EnemyMagicParticlePool").GetComponent<EZObjectPools.EZObjectPool>();
    }

    protected override void setDamageAndLife()
	{
		damage = (int)((LevelManager.enemyPrimaryDamage + LevelManager.enemyPrimaryDamageAddtionAmount * StageManager.instance.CurrentStage) * LevelManager.magicianDamageRate);
		originDamage = damage;

		health = (int)((LevelManager.enemyPrimaryHealth + GameDataManager.instance.getCascadeEnemyStageHealthAmount()) * LevelManager.magicianHealthRate);
	}

    public override void attack()
    {
        playAttackAnim();
        Invoke(FUNC_MAKE_MAGIC_PARTICLE, 0.4f);
    }

    private void makeMagicParticle()
    {
        GameObject particle;
        magicParticlePool.TryGetNextObject(thisTrans.position + new Vector3(0.0f, -0.9f, 0.0f), Quaternion.identity, out particle);
        particle.GetComponent<MagicMissile>().damage = damage;
    }
}
