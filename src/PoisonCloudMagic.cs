/*
 * Fires a set of poison cloud parts together. After duration it deactivates itself and reactivates
 * each part, so they are ready for the next cast.
 */
using UnityEngine;

public class PoisonCloudMagic : ShapeMagic
{
    public Magic[] singleShapeMagics;

	/// <summary>
	/// These empty Awake and OnEnable take the place of Magic's, so neither initOnAwake nor
	/// startTargetingAnim runs here.
	/// </summary>
	private void Awake()
	{
	}

	void OnEnable()
	{

	}

	public override void fireMagic()
    {
        if (!string.IsNullOrEmpty(effectSound))
        {
            SoundManager.instance.playEffect(effectSound, false, false);
        }

        for (int i = 0; i < singleShapeMagics.Length; i++)
        {
            singleShapeMagics[i].fireMagic();
        }

        currentCharge = 0;
        isMagicFired = true;
        Invoke(FUNC_QUIT_MAGIC, duration);
    }

	public override void quitMagic()
    {
		isMagicFired = false;

        gameObject.SetActive(false);
		
        for (int i = 0; i < singleShapeMagics.Length; i++)
		{
			singleShapeMagics[i].gameObject.SetActive(true);
		}
    }

	/// <summary>
	/// Each part shows its own targeting visuals.
	/// </summary>
	public override void startTargetingAnim()
    {
        
    }

    public override void stopTargetingAnim()
    {
      
    }
}
