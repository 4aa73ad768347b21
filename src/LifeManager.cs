/*
 * Keeps the player's life on a slider. increaseLife and decreaseLife move it by the LevelManager
 * amounts, and decreaseLife fires onLifeIsZero when the value equals zero exactly.
 */
using UnityEngine;

public class LifeManager : MonoBehaviour {

	public UISlider lifeBar;
	public EventDelegate onLifeIsZero;
	public float zero;

	public static LifeManager instance {set;get;}

	void Awake(){
		// create singleton object
		if(instance == null){
			// Only the first instance to wake becomes the shared one.
			instance =  this.GetComponent<LifeManager>();
		}
	}

	public void increaseLife(){
		lifeBar.value += LevelManager.lifeIncreaseAmount;
	}

	public void decreaseLife(){
		lifeBar.value -= LevelManager.lifeDecreaseAmount;
		if(lifeBar.value.Equals(zero)){
			onLifeIsZero.Execute();
		}
	}
}
