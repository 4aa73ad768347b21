/*
 * Supports the base enemy with a heal spell: stats use the healer rates, and reaching the crystal
 * only halts it without starting an attack loop. addBuffToEnemy does nothing while stunned.
 * Otherwise it plays the buff animation, pauses for buffSpellTime and heals every other enemy in
 * the generator's list over buffDuration.
 */
using UnityEngine;

public class Healer : Enemy
{
    public float					buffSpellTime;
    public float					buffDuration;
    private string					animStateBuff = "_buff";
    protected override void Awake()
    {
        base.Awake();
        animStateBuff = animPrefix + animStateBuff;
    }
    protected override void setDamageAndLife()
	{
		damage = (int)((LevelManager.enemyPrimaryDamage + LevelManager.enemyPrimaryDamageAddtionAmount * StageManager.instance.CurrentStage) * LevelManager.healerDamageRate);
		originDamage = damage;
		health = (int)((LevelManager.enemyPrimaryHealth + GameDataManager.instance.getCascadeEnemyStageHealthAmount()) * LevelManager.healerHealthRate);
	}
    
	public override void changeStateToAttack()
	{
		state = State.ATTACK;
		move.stopMove();
		isAttackingCrystal = true;
	}

	public void addBuffToEnemy()
	{
		if(!state.Equals(State.STUN))
		{
			SoundManager.instance.playEffect("enemyBuffHeist", false, false);
			animator.Play(animStateBuff,0, 0.0f);
			stopMove(buffSpellTime);
	
			int id = transform.GetInstanceID();
			for (int i = 0; i < enemyMatchUI.Count; i++)
			{	
				if(enemyMatchUI[i].enemyID != id)
				{
					// The heal amount is 70% of the cascade stage health amount; for example, 100
					// gives 70.
					enemyMatchUI[i].enemy.healingBuff((int)( GameDataManager.instance.getCascadeEnemyStageHealthAmount()  /10.0f * 7), buffDuration);
				}
			}
		}
	}
}
