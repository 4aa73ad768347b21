/*
 * Shared string keys and values used across the game: preference keys, layer and mask names,
 * GameObject tags, sound effect names, scene names and result keys, plus two mutable static
 * settings. Each value must match what the editor defines and what the sound and preference code
 * looks up.
 */
using UnityEngine;

public static class GlobalConstants
{
	/// <summary>
	/// Sentinel values meaning no int and no string.
	/// </summary>
	public const int INT_NULL = -1;
	public const string STRING_NULL = "";
	/// <summary>
	/// Static rather than const, so it starts as false and keeps its value for the whole run across
	/// scene loads.
	/// </summary>
	public static bool isShowedCrossMarketing;

	/// <summary>
	/// GameDataManager reads these same preference keys as string literals, so a change here must
	/// be repeated there.
	/// </summary>
	public const string PREF_USER_LEVEL = "userLevel";
	public const string PREF_CRYSTAL_LEVEL = "crystalLevel";
	public const string PREF_SWORD_MASTER_LEVEL = "swordMasterLevel";
	public const string PREF_SOUL_GATHER_LEVEL = "soulGatherLevel";
	public const string PREF_SOUL = "soul";
	public const string PREF_CHALLENEGE_STAGE = "challengeStage";
	public const string PREF_CURRENT_STAGE = "currentStage";

	//LAYER
	public const string LAYER_COLLISION = "Collision";
	public const string LAYER_COLLISION_TWO = "CollisionTwo";
	public const string LAYER_DEFAULT = "Default";

	//MASK NAME
	public const string CHARACTER = "Character";
	public const string RIGHT_BORDER = "RightBorder"; 
	public const string LEFT_BORDER = "LeftBorder";
	public const string BOTTOM_BORDER = "BottomBorder";
	public const string TOP_BORDER = "TopBorder";

	public const string BLOCK = "Block";
	public const string SPIKE = "Spike";

	//TAG
	public const string CHARACTER_OUT_OF_SCREEN = "CharDeathBorder";
	public const string BLOCK_BREAKER = "BlockBreaker";
	public const string BLOCK_MANAGER = "BlockManager";
	public const string BLOCK_EMPTY = "BlockEmpty";
	
	//SOUND

	public const string SOUND_INPUT_WRONG = "inputWrong";
	/// <summary>
	/// GameManager.endGame plays this effect using the literal "dead", which must stay equal to
	/// SOUND_DEAD.
	/// </summary>
	public const string SOUND_DEAD = "dead";
	public const string SOUND_INTRO_RESULT = "resultIntro";
	public const string SOUND_NEXT_STAGE = "nextStage";

	public const string SOUND_PRIMARY_ATTACK = "primaryAttack";
	public const string SOUND_SPELLING = "spelling";
	public const string SOUND_ENEMY_ATTACKED = "enemyAttacked";
	public const string SOUND_CHARGE_COMPLETE = "chargeComplete";

	public const string SOUND_MAGIC_METEO = "meteo";
	public const string SOUND_MAGIC_DEATH = "death";
	public const string SOUND_MAGIC_THUNDER_BOLT = "thunderBolt";
	public const string SOUND_MAGIC_ICE_HOLDER = "iceHolder";
	public const string SOUND_ENEMY_DEAD = "enemyDead";
	public const string SOUND_MAGIC_WATER_SHOWER = "waterShower";
	public const string SOUND_ENEMY_BUFF_HEIST = "enemyBuffHeist";

	public const string SOUND_HAND_OF_GOD = "handOfGod";
	public const string SOUND_ABYSSAL_VOID = "abyssalVoid";

	public const string SOUND_HOLDING = "holding";

	public const string SOUND_ELEMENTAL_DEFENCE = "elementalDefence";
	public const string SOUND_PALADIN_DEFENCE = "paladinDefence";

	public const string SOUND_CANCEL_MAGIC = "cancelMagic";

	public const string SOUND_UPGRADE = "upgrade";


	//MULTI ITEM
	public const string TAG_POOL_MANAGER = "PoolManager";

	//SCENE
	public const string SCENE_START = "start";
	public const string SCENE_LOBBY = "lobby";
	public const string SCENE_IN_GAME = "InGame";
	public const string SCENE_CHARACTER_CHANGE = "changeCharacter";
	public const string SCENE_CHANGE_MAGIC = "SelectMultiItem";

	//TAG
	public const string TAG_ENEMY_GENERATOR = "EnemyGenerator";
	/// <summary>
	/// Each tag string must exist in the project's tag list, because FindGameObjectWithTag, as used
	/// for the PoolManager tag in GameManager, raises an exception for an undefined tag.
	/// </summary>
	public const string TAG_ENEMY_PRIMARY = "EnemyPrimary";

	public const string TAG_ENEMY_SPEED = "EnemySpeed";
	public const string TAG_ENEMY_TANKER = "EnemyTanker";
	public const string TAG_ENEMY_MAGICIAN = "EnemyMagician";

	public const string TAG_ENEMY_BOSS_COMMANDER = "EnemyCommander";
	/// <summary>
	/// Tag comparison is case-sensitive, so the editor tag must use this exact uppercase spelling.
	/// </summary>
	public const string TAG_ENEMY_BOSS_DRAGON = "EnemyDRAGON";

	public const string TAG_ENEMY_HEALTHBAR_ROOT = "EnemyHealthBarRoot";

	public const string TAG_ENEMY_MAGIC_PARTICLE_POOL = "EnemyMagicParticlePool";
	public const string TAG_MAGIC = "Magic";
	public const string TAG_CRYSTAL = "Crystal";
	public const string TAG_RESULT_COLLECTOR = "ResultCollector";
	public const string TAG_GAME_DATA = "GameData";
	public const string TAG_SOUL_DISPLAY = "SoulDisplayWolrdPos";
	public const string TAG_TOAST_MESSENGER = "ToastMessenger";
	public const string TAG_THUMB_GENERATOR = "ThumbGenerator";
	public const string TAG_ORDERER = "Orderer";
	public const string TAG_UNLOCK_DIALOG = "UnlockDialog";
	
	public const string TAG_DUMMY_ENEMY = "DummyEnemy";

	//Result Collector
	public const string RESULT_KILL = "kill";
	/// <summary>
	/// RESULT_SOUL has the same value as PREF_SOUL, but they are separate constants, so changing
	/// one leaves the other unchanged.
	/// </summary>
	public const string RESULT_SOUL = "soul";
    
	//UI EFFECT SOUND VOLUME
	public static float UI_VOLUME = 1;
}
