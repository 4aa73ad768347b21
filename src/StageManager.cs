/*
 * Tracks the current and challenge stage, writing each to prefs whenever its property is set, and
 * maps stages to lists of boss enemy indexes. Start loads both stages from PrefManager and
 * converts each bossSequence entry's bossTypes into numeric indexes. getBossesIndex has data only
 * after Start has run. Stage n uses entry n-1, and every stage from 100 up reuses entry 99.
 */
using UnityEngine;
using System.Collections.Generic;

// this script manage stage and aggregate boss's index of each stages

public class StageManager : MonoBehaviour {

	public bossTypeData[] bossSequence;
	private List<List<int>> bossIndexes = new List<List<int>>();

	public static StageManager instance {set;get;}

	/// <summary>
	/// Start assigns these fields directly, which skips the pref write that the properties perform.
	/// </summary>
	private int currentStage;
	private int challengeStage;

	private const int NORMAR_ENEMY = -1;
	
	#region Struct & Set Method
	/// <summary>
	/// Wrapping the array in a serializable struct lets the inspector edit a list of per-stage
	/// arrays, which Unity cannot serialize as a jagged array.
	/// </summary>
	[System.Serializable]
	public struct bossTypeData{
		public bossType[] bossTypes;
	};
	
	/// <summary>
	/// Appends to bossIndexes without clearing it, so each call adds another full set of lists.
	/// </summary>
	private void bossSequenceToIndexes(){
		for(int j = 0 ; j < bossSequence.Length ; j++){
			bossIndexes.Add(new List<int>());
			for(int i = 0 ; i < bossSequence[j].bossTypes.Length ; i++){
				// A bossType without a case here adds nothing, so that stage's list can be shorter
				// than its bossTypes array.
				switch(bossSequence[j].bossTypes[i]){
				case bossType.COMMANDER_DAMAGE:
					bossIndexes [j].Add(11);
					break;
				case bossType.COMMANDER_HEIST:
					bossIndexes [j].Add(4);
					break;
				case bossType.COMMANDER_BOTH:
					bossIndexes [j].Add(12);
					break;
				case bossType.PALADIN:
					bossIndexes [j].Add(9);
					break;
				case bossType.HEALER:
					bossIndexes [j].Add(5);
					break;
				case bossType.FIRE_ELEMENTAL:
					bossIndexes [j].Add(6);
					break;
				case bossType.THUNDER_ELEMENTAL:
					bossIndexes [j].Add(7);
					break;
				case bossType.WATER_ELEMENTAL:
					bossIndexes [j].Add(8);
					break;
				case bossType.DRAGON:
					bossIndexes [j].Add(10);
					break;
				}
			}
		}
	}
	#endregion
	
	#region property
	
	public int CurrentStage{
		set{
			currentStage = value;
			PrefManager.instance.setIntValue("currentStage", value);
		}
		get{
			return currentStage;
		}
	}

	public int ChallengeStage{
		set{
			challengeStage = value;
			PrefManager.instance.setIntValue("challengeStage", value);
		}
		get{
			return challengeStage;
		}
	}
	
	#endregion
	
	void Awake(){
		// create singleton object
		if(instance == null){
			instance =  this.GetComponent<StageManager>();
		}
	}

	void Start () {
		currentStage = PrefManager.instance.getIntValue ("currentStage");
		challengeStage = PrefManager.instance.getIntValue ("challengeStage");
		bossSequenceToIndexes ();
	}
	
	private void Display(){
		for(int i = 0 ; i < bossIndexes.Count ; i++){
			for(int j = 0 ; j < bossIndexes[i].Count ; j++){
				Debug.Log(string.Empty + i + " " + j + " : "+ bossIndexes[i][j]);
			}
		}
	}

	// get list of enemies index to generate
	public List<int> getBossesIndex(){
		// Stage 0 maps to -1, the NORMAR_ENEMY marker, and returns null. Stage 1 uses entry 0, and
		// stage 150 uses entry 99.
		int index = getBossIndexOfCurrentStage ();
		if(index.Equals(NORMAR_ENEMY)){ return null; }
		return bossIndexes[index];
	}

	// get list of enemies index to generate in a specific stage
	public List<int> getBossesIndex(int stage){
		int index = getBossIndexOfStage (stage);
		if(index.Equals(NORMAR_ENEMY)){ return null; }
		return bossIndexes[index];
	}

	private int getBossIndexOfCurrentStage(){
		// Lookups cap at entry 99, so bossSequence needs 100 entries for stages 100 and above.
		if(currentStage >= 100){
			return 99;
		}
		return currentStage - 1;
	}

	private int getBossIndexOfStage(int stage){
		if(stage >= 100){
			return 99;
		}
		return stage - 1;
	}

	// get a number of enemy round to handle. It increase continously
	public int getEnemyNumber(){
		// Example: stage 25 gives 30 + (int)(25 × 0.6) = 45.
		return LevelManager.initEnemyNumber + (int)(currentStage * 0.6f);
	}

	public int getEnemyNumber(int _currentStage){
		return LevelManager.initEnemyNumber + (int)(_currentStage * 0.6f);
	}
}
