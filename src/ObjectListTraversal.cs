/*
 * Moves this object from enemy to enemy in the generator's enemy list on a timer. Awake parks it
 * at posIfNoTarget and adds a TimeTicker that calls onMoveNext every 0.02 s. Each call adds 0.02
 * to tickCounter, and once it reaches interval the index advances and wraps. The object then jumps
 * onto that enemy, marks it and fires onMoveNextObj. Between steps it follows the current enemy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectListTraversal : MonoBehaviour 
{
	public EventDelegate onMoveNextObj;
	public Vector3 posIfNoTarget;
	public int startIndex;
	public bool randomStartIndex;
	public float interval = 0.3f;

	/// <summary>
	/// Same list object as the generator's, so enemies added or removed there show up here.
	/// </summary>
	private List<EnemyGenerator.EnemyMatchUI> list;
	private TimeTicker ticker;
	private int currentIndex;
	private Transform thisTrans;
	private float tickCounter;
	private float tickInterval = 0.02f;
	private bool isNeedToFixIndex;

	void Awake()
	{
		thisTrans = transform;
		thisTrans.position = posIfNoTarget;
		list = GameObject.FindWithTag( "EnemyGenerator" ).GetComponent<EnemyGenerator>().enemyMatchUI;
		addTimeTicker();
	}
	#region Use for all player Start
	void Start(){
		setIndex();
	}

	void setIndex(){
		if( randomStartIndex ) resetRandomIndex();
		else resetIndex();
	}

	void resetIndex(){
		// When startIndex is at or past the list end, start at 0 and remember to jump ahead once
		// enemies exist.
		currentIndex = list.Count > startIndex ? startIndex : 0;
		isNeedToFixIndex = list.Count <= startIndex ? true : false;
	}

	void resetRandomIndex(){
		currentIndex = Random.Range( 0 , list.Count );
	}
#endregion
	void addTimeTicker()
	{
		ticker = gameObject.AddComponent<TimeTicker>();
		ticker.onTick = new EventDelegate[1];
		ticker.onTick[0] = new EventDelegate( this, "onMoveNext" );
		// Setting TickInterval restarts the ticker, which only starts while the object is active.
		ticker.TickInterval = tickInterval;
		ticker.tickOnlyGameIdle = true;
	}

	public void onMoveNext()
	{
		// Time is counted in fixed 0.02 steps, so interval 0.3 is reached after about 15 calls.
		tickCounter += tickInterval;
		if( !list.Count.Equals(0) )
		{
			if( tickCounter >= interval )
			{
				tickCounter = 0.0f;
				currentIndex ++;
				// Delayed jump from resetIndex: with startIndex 3 and a list grown to 5,
				// currentIndex 1 becomes 4.
				if( isNeedToFixIndex && currentIndex+startIndex < list.Count )
				{
					currentIndex = currentIndex + startIndex;
					isNeedToFixIndex = false;
				}
				
				if( currentIndex >= list.Count )
				{
					currentIndex = 0;
				}
				
				
				thisTrans.position = list[currentIndex].enemyTrans.position;
				list[currentIndex].enemy.inTargetShape( 0.16f );
				if( onMoveNextObj != null ) onMoveNextObj.Execute();
			}else{
				// The bound check covers a list that shrank since the last step.
				if( currentIndex < list.Count )
					thisTrans.position = list[currentIndex].enemyTrans.position;
			}
		}else
		{
			// With no enemies the timer stays at zero and the object stays put.
			tickCounter = 0.0f;
		}
	}

	public GameObject getCurrentObj()
	{
		// Returns null when the index is past the list end.
		if( list.Count > currentIndex )
		{
			return list[currentIndex].enemyTrans.gameObject;
		}
		else
		{
			Debug.Log ("null return");
			return null;
		}
	}

	public void restart()
	{
		if( null == thisTrans )
			thisTrans = transform;
		thisTrans.position = posIfNoTarget;
		tickCounter = 0.0f;
		setIndex();
		ticker.start();
	}

	public void stop()
	{
		thisTrans.position = posIfNoTarget;
		ticker.stop();
	}

	public void stopWithOutPosInit()
	{
		ticker.stop();
	}
}
