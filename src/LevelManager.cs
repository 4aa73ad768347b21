/*
 * Holds static tuning values read by other classes: life change per call, damage and health bases,
 * per-enemy-type multipliers, magic percentages and reward settings. The fields are mutable
 * statics, so a change is seen by every reader for the rest of the session.
 */
using UnityEngine;

public class LevelManager{

	// experiential values for game designing
	public static float lifeDecreaseAmount = 0.0014f;
	/// <summary>
	/// LifeManager adds this per increaseLife and subtracts lifeDecreaseAmount per decreaseLife.
	/// One increase offsets about 28 decreases (0.04 / 0.0014).
	/// </summary>
	public static float lifeIncreaseAmount = 0.04f;
	public static long scoreIncreaseAmount = 11;

	public static int primaryAttackDamage = 150;
	public static int primaryAttackAdditionDamage = 30;

	public static int crystalLife = 1000;
	public static int crystalLifeIcreasementAmount = 200;

	public static int passiveCostIncreasementAmount = 190;

	/// <summary>
	/// These fields, and the percent fields below without an initializer, start at 0 unless
	/// assigned.
	/// </summary>
	public static int swordMasterDamage;
	public static int swordMasterAdditionDamage = 40;

	public static int soulGatherPercent;
	public static int soulGatherAdditionPercent = 5;

	public static int darkMagicPercent;
	public static int darkMagicAdditionPercent = 5;

	public static int fireMagicPercent;
	public static int fireMagicAdditionPercent = 5;

	public static int iceMagicPercent;
	public static int iceMagicAdditionPercent = 5;

	public static int lightningMagicPercent;
	public static int lightningMagicAdditionPercent = 5;

	public static int poisonMagicPercent;
	public static int poisonMagicAdditionPercent = 5;


	// enemy values
	public static float enemyStageRate = 1.01f;
	public static float enemyStageHealthAmount = 20f;

	public static float enemyPrimaryDamage = 40f;
	public static float enemyPrimaryDamageAddtionAmount = 0.5f;
	public static float enemyPrimaryHealth = 170f;

	public static float cascadeHealthIncreasement = 350f;
	public static float cascadeHealthTwentyFiveIncreasement = 700f;

	public static float aporiaAdditionHealth = 4500f;

	public static float speedDamageRate = 0.7f;
	public static float speedHealthRate = 1.6f;

	public static float tankerDamageRate = 2.4f;
	public static float tankerHealthRate = 3f;

	public static float magicianDamageRate = 1.5f;
	public static float magicianHealthRate = 0.4f;

	public static float commanderDamageRate = 3f;
	public static float commanderHealthRate = 7f;

	public static float healerDamageRate = 0.2f;
	public static float healerHealthRate = 8f;

	public static float elementalDamageRate = 3f;
	public static float elementalHealthRate = 5.5f;

	public static float paladinDamageRate = 2f;
	public static float paladinHealthRate = 6.5f;

	public static float dragonDamageRate = 10f;
	public static float dragonHealthRate = 11f;

	// player reward setting
	public static int maxUpgradeMagicLevel = 30;
	public static int tickUnit = 10;
	public static int rewardSoulPerFiveStage = 5;
	public static int rewardBossRate = 3;
	public static int slotOpenCost = 100;

	/// <summary>
	/// StageManager.getEnemyNumber adds 60% of the stage number to this base, truncated. Stage 10
	/// gives 30 + 6 = 36.
	/// </summary>
	public static int initEnemyNumber = 30;

}
