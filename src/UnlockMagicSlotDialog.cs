/*
 * Dialog for buying one of eight magic slots with soul stored in PrefManager. A caller passes the
 * price and slot number through setData before the object is enabled, because OnEnable shows that
 * price and greys the button when soul is short. buySlot subtracts the price and marks the slot's
 * pref as -1. It then syncs game data, refreshes the slot selector, reports an achievement once
 * all eight slots count as opened, and hands the opened count to the unlock animation.
 */
using UnityEngine;

public class UnlockMagicSlotDialog : MonoBehaviour
{
	public UILabel soulCost;
    public UnlockAnimationDialog UnlockAnim;

	public DialogManager dialogManager;
	public TweenReseter tweenReseter;
	public SelectItem selectSlot;

	public VisualGuide okVisualGuide;
	public VisualGuide selectWaterShowerVisualGuide;

	public UISprite unlockButton;
	public UISprite unlockButtonIcon;
	public UILabel unlockButtonText;

	/// <summary>
	/// Both stay 0 until setData is called, and a price of 0 always passes the soul check.
	/// </summary>
	int soulCostValue = 0;
	int slotIndex = 0;

	void OnEnable ()
	{
		updateUI ();
	}

	void updateUI ()
	{
		soulCost.text = soulCostValue.ToString ();

		if (isHavingSoulEnough (soulCostValue)) {
			unlockButton.color = new Color (1f, 1f, 1f);
			unlockButtonIcon.color = new Color (1f, 1f, 1f, 1f);
			unlockButtonText.color = new Color (1f, 1f, 1f, 1f);
		} else {
			unlockButton.color = new Color (0.1f, 0.1f, 0.1f);
			unlockButtonIcon.color = new Color (0.14f, 0.14f, 0.14f, 1f);
			unlockButtonText.color = new Color (0.14f, 0.14f, 0.14f, 1f);
		}
	}

	bool isHavingSoulEnough (int cost)
	{
		return PrefManager.instance.getIntValue ("soul") >= cost;
	}

	public void setData (int cost, int index)
	{
		soulCostValue = cost;
		slotIndex = index;
	}

	public void buySlot ()
	{
		int currSoul = PrefManager.instance.getIntValue ("soul");
		// Soul equal to the price is enough; only a shortfall stops the purchase.
		if (soulCostValue > currSoul) {
			ToastMessenger.instance.toast ("Not enough soul..", "upgrade");
			return;
		}

		okVisualGuide.doneGuide ();
		selectWaterShowerVisualGuide.show ();

		currSoul -= soulCostValue;

		PrefManager.instance.setIntValue ("soul", currSoul);
		// -1 is the lowest value that isAllMagicSlotUnlocked and getNumberOfOpenedSlot count as
		// opened.
		PrefManager.instance.setIntValue ("slot" + slotIndex, -1);
		GameDataManager.instance.syncData ();
		selectSlot.updateUI ();

		//check和任务系统
		if (isAllMagicSlotUnlocked()) {
			SocialPlatformManager.Instance.ReportAchievementProgress (AchievementType.ALL_SPELLS_UNLOCKED, 100);
		}

        // Passes the opened count minus one: with five slots opened after this purchase, 4 is
        // passed.
        UnlockAnim.setNumberOfSlot(getNumberOfOpenedSlot() - 1);
        UnlockAnim.show();
		hide ();
	}

	//check and task system
	//如果八个槽全开表示完成任务,发送解锁信息
	bool isAllMagicSlotUnlocked(){
		
		int numOfUnclockedSlot = 0;
		var pref = PrefManager.instance;
	  	// Scans only the keys slot1 through slot8, with the same test as getNumberOfOpenedSlot.
	  	for (int i = 1; i <= 8; i++) {
			numOfUnclockedSlot += (pref.getIntValue ("slot" + i) >= -1) ?  1 : 0;
		}

		return numOfUnclockedSlot.Equals (8);
	}

	public void cancel ()
	{
		tweenReseter.playReverse ();
		Invoke ("hide", 0.2f);
	}

	public void show ()
	{
		dialogManager.show ();
	}

	public void hide ()
	{
		dialogManager.hide ();
	}

   int getNumberOfOpenedSlot()
    {
        int count = 0;
        for (int i = 1; i <= 8; i++)
        {
            if (PrefManager.instance.getIntValue("slot" + i) >= -1)
            {
                count++;
            }
        }

        return count;
    }

}
