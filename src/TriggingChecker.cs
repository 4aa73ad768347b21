/*
 * Forwards 2D trigger events to delegates by tag. Only the phase chosen by eventType (enter, stay
 * or exit) is handled. Every entry whose tag matches the other collider runs all its delegates,
 * each first given the collider. Entries sharing a tag all fire.
 */
using UnityEngine;

public class TriggingChecker : MonoBehaviour {

	[System.Serializable]
	public struct enterObject
	{
		public string tag;
		public EventDelegate[] onEventOccure;
	}

	public CollisionEvent eventType;
	public enterObject[] enterObjects;

	void OnTriggerEnter2D( Collider2D other )
	{
		if( eventType.Equals( CollisionEvent.ENTER ) )
		{
			if( !enterObjects.Length.Equals(0) )
			{
				for( int i = 0 ; i < enterObjects.Length ; i ++ )
				{
					if( other.CompareTag( enterObjects[i].tag ) )
					{
						
						for( int j = 0 ; j < enterObjects[i].onEventOccure.Length ; j ++ )
						{
							// Each delegate needs at least one parameter, since the collider is
							// written into parameters[0] before Execute.
							enterObjects[i].onEventOccure[j].parameters[0].value = other;
							enterObjects[i].onEventOccure[j].Execute();
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Stay is reported on every physics step while the colliders overlap, so these delegates run
	/// repeatedly.
	/// </summary>
	void OnTriggerStay2D( Collider2D other )
	{
		if( eventType.Equals( CollisionEvent.STAY ) )
		{
			if( !enterObjects.Length.Equals(0) )
			{
				for( int i = 0 ; i < enterObjects.Length ; i ++ )
				{
					if( other.CompareTag( enterObjects[i].tag ) )
					{
						for( int j = 0 ; j < enterObjects[i].onEventOccure.Length ; j ++ )
						{
							enterObjects[i].onEventOccure[j].parameters[0].value = other;
							enterObjects[i].onEventOccure[j].Execute();
						}
					}
				}
			}
		}
	}
	
	void OnTriggerExit2D( Collider2D other )
	{
		if( eventType.Equals( CollisionEvent.EXIT ) )
		{
			if( !enterObjects.Length.Equals(0) )
			{
				for( int i = 0 ; i < enterObjects.Length ; i ++ )
				{
					if( other.CompareTag( enterObjects[i].tag ) )
					{
						for( int j = 0 ; j < enterObjects[i].onEventOccure.Length ; j ++ )
						{
							// The exit branch passes the leaving collider the same way.
							enterObjects[i].onEventOccure[j].parameters[0].value = other;
							enterObjects[i].onEventOccure[j].Execute();
						}
					}
				}
			}
		}
	}
}
