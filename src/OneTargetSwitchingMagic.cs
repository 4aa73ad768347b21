/*
 * Single-target spell that cycles through enemies with an ObjectListTraversal while aiming, and
 * targetOn takes the traversal's current object. fireMagic stops the cycling and hits that target
 * through the onHittedTarget hook. It then shows the effect and schedules quit and an optional
 * camera shake.
 */
using UnityEngine;
using System.Collections.Generic;

public class OneTargetSwitchingMagic : Magic
{
    public const string FUNC_SHAKE_CAMERA = "shakeCamera";

	public List<EnemyGenerator.EnemyMatchUI> enemyMatchUI;		// 에너미 제너레이터가 연산하는 에너미 UI 매칭 리스트
	public ObjectListTraversal enemyTraversal;					// 타겟을 찾는데 사용되는 오브젝트 리스트 순회
    [HideInInspector]
    public GameObject target;

	public float targetSwitchingInterval = 0.3f;			// 장판 이미지를 번갈아 가며 발사하는 시간 간격
    public float cameraShakeSec = 0.8f;

	
    void Awake()
    {
        // Called directly, because this Awake replaces Magic's.
        initOnAwake();

		enemyMatchUI = GameObject.FindGameObjectWithTag("EnemyGenerator").GetComponent<EnemyGenerator>().enemyMatchUI;
		enemyTraversal = GetComponent<ObjectListTraversal>();
    }
	
	void OnEnable()
    {
        resetTargetingAnim();
    }

    public void resetTargetingAnim()
    {
        startTargetingAnim();
        enemyTraversal.restart();
    }

    public override void fireMagic()
    {
		// Stops cycling but keeps the current position in the list.
		enemyTraversal.stopWithOutPosInit();

		// A target that was destroyed or deactivated after targetOn is skipped.
		if (target != null && target.activeInHierarchy.Equals(true))
		{
			// Repoints the cached transform reference at the target; it does not move this object.
			thisTrans = target.transform;
			onHittedTarget(target.GetComponent<Enemy>());
			
			effect.SetActive(true);
            isMagicFired = true;
			
            Invoke(FUNC_QUIT_MAGIC, duration);

			if (!cameraShakeSec.Equals(0f))
			{
                Invoke(FUNC_SHAKE_CAMERA, cameraShakeSec);
			}
		}
		
		// Reset whether or not a target was hit, so a missed cast still uses the cooldown.
		currentCharge = 0;
        stopTargetingAnim();
    }

    public virtual void onHittedTarget(Enemy enemy)
    { }

    void shakeCamera()
    {
        // A weaker shake than ShapeMagic's: magnitude 2 against 3, with the same roughness and
        // fades.
        EZCameraShake.CameraShaker.Instance.ShakeOnce(2f, 20, 1f, 2f);
    }

	public override void quitMagic()
    {
		isMagicFired = false;

		effect.SetActive(false);

        gameObject.SetActive(false);
    }

	public override void restartTragetingAnim()
    {
        // Replays only the first targeting tween, so targetingAnims needs at least one entry.
        targetingAnims[0].ResetToBeginning();
        targetingAnims[0].PlayForward();
    }

    // 타겟을 설정한다. target 변수 사용에 앞서 이 함수는 반드시 있어햐 한다.
    public void targetOn()
    {
        target = enemyTraversal.getCurrentObj();
    }
}
