/*
 * Group spell that plays one sound, fires each child spell together, and after duration
 * deactivates itself and reactivates every child so they are ready again.
 */
using UnityEngine;

public class MultiShapeMagic : ShapeMagic
{
    public Magic[] singleShapeMagics;
	
    /// <summary>
    /// These empty Awake and OnEnable replace Magic's, so the group runs neither initOnAwake nor
    /// startTargetingAnim itself.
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
    /// Targeting visuals are left to the child spells.
    /// </summary>
    public override void startTargetingAnim()
    {
        
    }

    public override void stopTargetingAnim()
    {
       
    }
}
