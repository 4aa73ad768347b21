/*
 * Stores game values in ObscuredPrefs under the names listed in prefs, plus per-character flags
 * character0 up to numOfCharacter-1. Awake makes the first instance the shared one and writes
 * initial values for any missing keys, or for every key when testClearAll is set. character0 is
 * always set to TRUE. Reads resolve only names listed in prefs or character flags and return -1
 * for anything else. Writes accept any name.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PrefManager : MonoBehaviour {

	public const int TRUE = 1;
	public const int FALSE = 0;
	public const int NULL = -1;
	public const string CHARACTER_PREF_NAME = "character";
	public const string CURRENT_CHARACTER_PREF_NAME = "currentCharacter";

	public Prefs[] prefs;
	public int numOfCharacter;
	public bool testClearAll;

	public static PrefManager instance {set;get;}

	void Awake(){
		// create singleton object
		if(instance == null){
			instance =  this.GetComponent<PrefManager>();
		}

		initPrefs();
		// Runs after initPrefs, so every listed pref and character flag is overwritten with its
		// initial value.
		if(testClearAll){ clearAll(); }

	}

	// init the value of Pref when an application run if the pref isn't existed
	private void initPrefs(){
		for(int i= 0 ; i < prefs.Length ; i++){
			if(!ObscuredPrefs.HasKey(prefs[i].name)){
				if(prefs[i].isLongType){
					ObscuredPrefs.SetLong(prefs[i].name, prefs[i].initValue);
				}else{
					ObscuredPrefs.SetInt(prefs[i].name, (int)prefs[i].initValue);
				}
			}
		}
		// init character Pref
		ObscuredPrefs.SetInt(CHARACTER_PREF_NAME+0, TRUE);
		// character0 is rewritten as TRUE on each launch, but the other flags are created as FALSE
		// only when absent, so their saved values persist.
		for(int i = 1 ; i < numOfCharacter ; i++){
			if(!ObscuredPrefs.HasKey(CHARACTER_PREF_NAME+i)){
				ObscuredPrefs.SetInt(CHARACTER_PREF_NAME+i, FALSE);
			}
		}
	}

	public void clearAll(){
		for(int i= 0 ; i < prefs.Length ; i++){
			if(prefs[i].isLongType){
				ObscuredPrefs.SetLong(prefs[i].name, prefs[i].initValue);
			}else{
				ObscuredPrefs.SetInt(prefs[i].name, (int)prefs[i].initValue);
			}
		}
		// init character Pref
		ObscuredPrefs.SetInt(CHARACTER_PREF_NAME+0, TRUE);
		for(int i = 1 ; i < numOfCharacter ; i++){
			ObscuredPrefs.SetInt(CHARACTER_PREF_NAME+i, FALSE);
		}
	}

	/// <summary>
	/// Linear search over prefs by name, then over the character flags. A name found in neither
	/// returns NULL (-1), which reads the same as a stored -1.
	/// </summary>
	public int getIntValue(string name){
		for(int i= 0 ; i < prefs.Length ; i++){
			if(prefs[i].name.Equals(name)){
				
				return ObscuredPrefs.GetInt (prefs[i].name);
				
			}
		}
		
		for(int i = 0 ; i < numOfCharacter ; i++){
			if(name.Equals(CHARACTER_PREF_NAME +i)){
				return ObscuredPrefs.GetInt(CHARACTER_PREF_NAME+i);
			}
		}
		
		return NULL;
		
	}
	
	public long getLongValue(string name){
		
		for(int i= 0 ; i < prefs.Length ; i++){
			if(prefs[i].name.Equals(name)){
				
				return ObscuredPrefs.GetLong (prefs[i].name);
				
			}
		}
		
		for(int i = 0 ; i < numOfCharacter ; i++){
			if(name.Equals(CHARACTER_PREF_NAME +i)){
				return ObscuredPrefs.GetLong(CHARACTER_PREF_NAME+i);
			}
		}
		
		return NULL;
		
	}
	
	/// <summary>
	/// Writes the name directly, even one that getIntValue would not find.
	/// </summary>
	public void setIntValue(string name, int intValue){
		ObscuredPrefs.SetInt (name, intValue);
	}
	
	public void setLongValue(string name, long longValue){
		ObscuredPrefs.SetLong (name, longValue);
	}
	
	public void addIntValue(string name, int addtionValue){
		// Read, add, write. If getIntValue does not recognise the name, the base is -1, so adding
		// 5 stores 4.
		setIntValue (name, getIntValue (name) + addtionValue);
	}
	
	public void addLongValue(string name, long addtionValue){
		setLongValue (name, getLongValue (name) + addtionValue);
	}
	
	public void subtractIntValue(string name, int subtractionValue){
		setIntValue (name, getIntValue (name) - subtractionValue);
	}
	
	public void subtractLongValue(string name, long subtractionValue){
		setLongValue (name, getLongValue (name) - subtractionValue);
	}
}
