/*
 * Counts clicks on a hidden object. On the hiddenCount-th click (the 10th with the default), it
 * saves the isHiddenGet preference and calls the overridable onGetHiddenItem. Once the flag is
 * saved, later clicks do nothing, here and in later scenes.
 */
using UnityEngine;

public class HiddenItemManager : MonoBehaviour {
	
	public int hiddenCount = 10;

	public bool callOnce = true;

	private bool isHiddenGet = false;
	private bool isCalled = false;

	void Awake () {
		isHiddenGet = PrefManager.instance.getIntValue ("isHiddenGet").Equals (PrefManager.TRUE) ? true : false;
	}

	public void clickHiddenObject () {
		Debug.Log ("onClicke hidde");
		if(!isHiddenGet) {
			hiddenCount--;
		
			if(hiddenCount <= 0) {
				if(callOnce) {
					if(!isCalled) { 
						PrefManager.instance.setIntValue ("isHiddenGet", PrefManager.TRUE);
						isHiddenGet = true;

						onGetHiddenItem();
					}

					isCalled = true;
				} else {
					PrefManager.instance.setIntValue ("isHiddenGet", PrefManager.TRUE);
					isHiddenGet = true;
					
					onGetHiddenItem();
				}

			}
		}
	}

	virtual protected void onGetHiddenItem ()
	{
	}
}
