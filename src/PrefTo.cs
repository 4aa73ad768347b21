/*
 * Compares an integer pref with targetPrefValue when updateBehavior is called, then calls one of
 * two virtual hooks for subclasses.
 */
using UnityEngine;

public class PrefTo : MonoBehaviour 
{
	public string prefName;
	public int targetPrefValue;
	public bool upperCase;
	public bool lowerCase;

	public void updateBehavior()
	{
		// upperCase tests >=, lowerCase tests <, upperCase wins if both are set, else exact
		// equality; target 3 and value 3 match except under lowerCase.
		if( upperCase )
		{
			if( PrefManager.instance.getIntValue( prefName ) >= targetPrefValue ) onTargetPrefMatchValue();
			else onTargetPrefNOTMatchValue();
		}else if( lowerCase )
		{
			if( PrefManager.instance.getIntValue( prefName ) < targetPrefValue ) onTargetPrefMatchValue();
			else onTargetPrefNOTMatchValue();
		}else
		{
			if( PrefManager.instance.getIntValue( prefName ).Equals( targetPrefValue ) ) onTargetPrefMatchValue();
			else onTargetPrefNOTMatchValue();
		}
	}

	public virtual void onTargetPrefMatchValue()
	{

	}

	public virtual void onTargetPrefNOTMatchValue()
	{

	}
}
