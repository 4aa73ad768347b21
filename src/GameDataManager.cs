/*
 * Works out the game's derived numbers at Awake and again on each syncData call, and publishes
 * them as public fields through the static instance. It combines base values and per-level
 * increments from LevelManager with upgrade levels read through PrefManager. Each enemy type's
 * damage and health is the primary enemy's value scaled by that type's rate. It also finds
 * magicInfos entries by sprite or name and computes extra enemy health from the current stage.
 */
using UnityEngine;

public class GameDataManager : MonoBehaviour {
	public static GameDataManager instance { get; set; }

	[Header("- MAGIC -")]
	public MagicInfo[] magicInfos;

	[Header ("- PLAYER PASSIVE -")]
	public int primaryAttackLevel;
	public int primaryAttackDamage;

	public int crystalLevel;
	public int crystalLife;

	public int swordMasteLevel;
	public int swordMasterDamage;

	public int soulGatherLevel;
	public int soulGatherPercent;

	public int darkMagicPercent;
	
	public int iceMagicPercent;

	public int fireMagicPercent;

	public int lightningMagicPercent;

	public int poisonMagicPercent;
	
	[Header ("- ENEMY -")]
	public int primaryDamage;
	public int primaryHealth;

	public int speedDamage;
	public int speedHealth;

	public int tankerDamage;
	public int tankerHealth;

	public int magicianDamage;
	public int magicianHealth;

	public int commanderDamage;
	public int commanderHealth;

	public int healerDamage;
	public int healerHealth;

	public int elementalDamage;
	public int elementalHealth;

	public int paladinDamage;
	public int paladinHealth;

	public int dragonDamage;
	public int dragonHealth;

	public int passiveInitCost = 300;

	void Awake ()
	{
		// Only the first GameDataManager to wake becomes the instance, but every copy still runs
		// syncData. syncData reads PrefManager.instance, so that instance must already be set when
		// this Awake runs.
		if(instance == null) {
			instance = GetComponent<GameDataManager>();
		}

		syncData();
	}

	public void syncData ()
	{
		// Each MagicInfo receives its own array index before the passive values are worked out.
		for(int i = 0; i < magicInfos.Length; i++) {
			magicInfos[i].updateData(i);
		}

		//Primary Attack
		int primaryAttackAdditionDamage = LevelManager.primaryAttackAdditionDamage;

		primaryAttackLevel = PrefManager.instance.getIntValue ("userLevel");
		primaryAttackDamage = LevelManager.primaryAttackDamage + (primaryAttackAdditionDamage * primaryAttackLevel);


		//Crystal
		crystalLife = LevelManager.crystalLife;

		crystalLevel = PrefManager.instance.getIntValue ("crystalLevel");
		// crystalLife starts from the base life and adds one increment per stored crystal level.
		crystalLife += crystalLevel * LevelManager.crystalLifeIcreasementAmount;
		
		//Sword Master
		swordMasteLevel = PrefManager.instance.getIntValue ("swordMasterLevel");
		swordMasterDamage = LevelManager.swordMasterDamage + (swordMasteLevel * LevelManager.swordMasterAdditionDamage);
	
		//Soul Gather
		soulGatherLevel = PrefManager.instance.getIntValue ("soulGatherLevel");
		soulGatherPercent = LevelManager.soulGatherPercent + (soulGatherLevel * LevelManager.soulGatherAdditionPercent);

		//Magic Damage

		darkMagicPercent = LevelManager.darkMagicPercent;
		// Like the dark value, the element percentages are copied straight from LevelManager with
		// no level bonus.
		iceMagicPercent = LevelManager.iceMagicPercent;
		fireMagicPercent = LevelManager.fireMagicPercent; 
		lightningMagicPercent = LevelManager.lightningMagicPercent; 
		poisonMagicPercent = LevelManager.poisonMagicPercent; 


		//ENEMY

		//Primary
		primaryDamage = (int)LevelManager.enemyPrimaryDamage;
		primaryHealth = (int)LevelManager.enemyPrimaryHealth;

		//Speedy
		speedDamage = (int) (LevelManager.enemyPrimaryDamage * LevelManager.speedDamageRate);
		// Each type's stat is the primary stat times that type's rate, cast to int so any fraction
		// is dropped: with a primary damage of 10, a rate of 1.5 gives 15 and a rate of 1.25 gives
		// 12.
		speedHealth = (int) (LevelManager.enemyPrimaryHealth * LevelManager.speedHealthRate);
		
		//Tanker
		tankerDamage = (int) (LevelManager.enemyPrimaryDamage * LevelManager.tankerDamageRate);
		tankerHealth = (int) (LevelManager.enemyPrimaryHealth * LevelManager.tankerHealthRate);
		
		//Magican
		magicianDamage = (int) (LevelManager.enemyPrimaryDamage * LevelManager.magicianDamageRate);
		magicianHealth = (int) (LevelManager.enemyPrimaryHealth * LevelManager.magicianHealthRate);


		//BOSS
		commanderDamage = (int) (LevelManager.enemyPrimaryDamage * LevelManager.commanderDamageRate);
		commanderHealth = (int) (LevelManager.enemyPrimaryHealth * LevelManager.commanderHealthRate);

		healerDamage = (int) (LevelManager.enemyPrimaryDamage * LevelManager.healerDamageRate);
		healerHealth = (int) (LevelManager.enemyPrimaryHealth * LevelManager.healerHealthRate);

		elementalDamage = (int) (LevelManager.enemyPrimaryDamage * LevelManager.elementalDamageRate);
		elementalHealth = (int) (LevelManager.enemyPrimaryHealth * LevelManager.elementalHealthRate);

		paladinDamage = (int) (LevelManager.enemyPrimaryDamage * LevelManager.paladinDamageRate);
		paladinHealth = (int) (LevelManager.enemyPrimaryHealth * LevelManager.paladinHealthRate);

		dragonDamage = (int) (LevelManager.enemyPrimaryDamage * LevelManager.dragonDamageRate);
		dragonHealth = (int) (LevelManager.enemyPrimaryHealth * LevelManager.dragonHealthRate);
	}

	/// <summary>
	/// Maps a sprite name to its magicInfos index. The empty icon gives -1 and the lock icon gives
	/// -2 so callers can tell those slots from real magic; an unknown name also gives -1.
	/// </summary>
	public int indexOf (string spriteName)
	{
		if(spriteName.Equals ("ui_icon_empty")){
			return -1;
		}
		if(spriteName.Equals("ui_icon_lock")) {
			return -2;
		}

		for(int i = 0; i < magicInfos.Length; i++)
		{
			if( magicInfos[i].spriteName.Equals (spriteName) ) 
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Linear search on the MagicInfo name field that returns the first match, or -1 when none
	/// matches.
	/// </summary>
	public int indexOfName (string name)
	{
		for(int i = 0; i < magicInfos.Length; i++)
		{
			if( magicInfos[i].name.Equals (name) ) 
			{
				return i;
			}
		}
		
		return -1;
	}

	public void showSlotStatus ()
	{
		Debug.Log ("slot1 :" + PrefManager.instance.getIntValue ("slot1"));
		Debug.Log ("slot2 :" + PrefManager.instance.getIntValue ("slot2"));
		Debug.Log ("slot3 :" + PrefManager.instance.getIntValue ("slot3"));
		Debug.Log ("slot4 :" + PrefManager.instance.getIntValue ("slot4"));
		Debug.Log ("slot5 :" + PrefManager.instance.getIntValue ("slot5"));
		Debug.Log ("slot6 :" + PrefManager.instance.getIntValue ("slot6"));
		Debug.Log ("slot7 :" + PrefManager.instance.getIntValue ("slot7"));
		Debug.Log ("slot8 :" + PrefManager.instance.getIntValue ("slot8"));
	}

	public bool isLegendMagic (string name) 
	{
		// The index comes from indexOfName, so name must equal a MagicInfo name exactly.
		int index = indexOfName (name);

		if(magicInfos[index].isLegend)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Extra enemy health per stage: a per-stage amount, plus one step every 5 stages and another
	/// every 25 stages using integer division, plus, from stage 100 on, an amount for each stage
	/// past 99.
	/// </summary>
	public float getCascadeEnemyStageHealthAmount ()
	{
		int stage = StageManager.instance.CurrentStage;

		int fiveInc = stage / 5;
		int twentyFiveInc = stage / 25;

		// For stage 12, fiveInc is 2 and twentyFiveInc is 0, giving 2 cascade steps plus 12
		// per-stage amounts. For stage 100, fiveInc is 20, twentyFiveInc is 4, and the extra term
		// counts 1 stage.
		if(stage < 100) {
			return (LevelManager.cascadeHealthIncreasement * fiveInc) + (LevelManager.enemyStageHealthAmount * stage) + (LevelManager.cascadeHealthTwentyFiveIncreasement * twentyFiveInc);
		} else {
			return (LevelManager.cascadeHealthIncreasement * (fiveInc)) + (LevelManager.enemyStageHealthAmount * stage) + ((stage - 99) * (LevelManager.aporiaAdditionHealth)) + (LevelManager.cascadeHealthTwentyFiveIncreasement * twentyFiveInc);
		}

	}
}
