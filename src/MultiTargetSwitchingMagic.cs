/*
 * Fires several single-target spells one after another. When its own traversal has a current
 * object, each child locks its target. A coroutine then fires the children from last to first,
 * with firePeriod between shots. With no object, the spell spends its charge and quits at once.
 */
using UnityEngine;
using System.Collections;

public class MultiTargetSwitchingMagic : Magic
{
    public OneTargetSwitchingMagic[] singleTargetMagics;
    public float firePeriod;                                    // 폭탄을 발사하는 공백 시간
    public ObjectListTraversal objTraversal;					// 타겟을 찾는데 사용되는 오브젝트 리스트 순회

    private WaitForSeconds waitPeriod;


    void Start()
    {
        // Built once here, so changing firePeriod after Start does not change the gap.
        waitPeriod = new WaitForSeconds(firePeriod);
    }

    private void Awake()
    {
    }

    void OnEnable()
    {

    }

    public override void fireMagic()
    {
        if (objTraversal.getCurrentObj() != null)
        {
            for (int i = 0; i < singleTargetMagics.Length; i++)
            {
                singleTargetMagics[i].targetOn();
            }

            StartCoroutine(fireMagicByPeriodCoroutine());

            currentCharge = 0;
            isMagicFired = true;
            // Deactivating this object in quitMagic also stops the coroutine, so children still
            // waiting when duration runs out never fire.
            Invoke(FUNC_QUIT_MAGIC, duration);
        }
        else
        {
            currentCharge = 0;
            quitMagic();
        }
    }

    public override void quitMagic()
    {
        isMagicFired = false;
        gameObject.SetActive(false);

        for (int i = 0; i < singleTargetMagics.Length; i++)
        {
            singleTargetMagics[i].gameObject.SetActive(true);
        }
    }

    public override void startTargetingAnim()
    {

    }

    public override void stopTargetingAnim()
    {

    }

    IEnumerator fireMagicByPeriodCoroutine()
    {
        // With three children and firePeriod 0.5, they fire at 0, 0.5 and 1.0 seconds, index 2
        // first.
        for (int i = singleTargetMagics.Length - 1; i >= 0; i--)
        {
            singleTargetMagics[i].fireMagic();
            yield return waitPeriod;
        }
    }
}
