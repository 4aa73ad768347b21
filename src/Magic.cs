/*
 * Base for spells. Awake reads the enemy tags from the EnemyGenerator and then calls the
 * initMagicSpec hook, and enabling the object starts the targeting look. While isMagicFired is
 * set, every physics step in which a tagged enemy stays in the trigger is passed to onHitted.
 * Subclasses fill in fireMagic, quitMagic and onHitted. Cooldown is tracked as currentCharge
 * measured against coolTime.
 */
using UnityEngine;

public class Magic : MonoBehaviour
{
    public const string FUNC_QUIT_MAGIC = "quitMagic";

    public SpriteRenderer[] shape;  // 마법진 형태 (광울림 때문에 2개 짜리가 많음
    [HideInInspector]
    public string[] enemyTags;      // 힘의 시작점 태그(적 태그)

    public GameObject effect;
    [HideInInspector]
    public bool isMagicFired;

    public float duration;
    public int damagePerTick;
    public float coolTime;          // 마법 재사용 대기 시간
    public float stunnigTime;       // 적 기절 시간

    public float currentCharge;     // 현재 스킬 차지
	
	public UITweener[] targetingAnims;

    [HideInInspector]
    public bool isAvailable = true; // 마법 사용 가능 여부

    [HideInInspector]
    public Transform thisTrans;

	
	void Awake()
	{
		initOnAwake();
	}

	public void initOnAwake() // 메뉴에서 EnemyGenerator가 사용됨. 재활용하려다 함수로 뺌.
	{
		this.thisTrans = transform;
		// Needs an object tagged EnemyGenerator in the scene when this runs.
		this.enemyTags = GameObject.FindGameObjectWithTag("EnemyGenerator").GetComponent<EnemyGenerator>().enemyTags;

		// Runs after thisTrans and enemyTags are cached, so spec code can use them.
		initMagicSpec();
	}
    
	// 스펙은 이곳에서. 스펙을 이곳에서 갱신 및 스펙 관련 연산을 한번 처리하고 확정시키는게 깔끔함.
	public virtual void initMagicSpec()
	{}

    void OnEnable()
    {
        startTargetingAnim();
    }

	public virtual void restartTragetingAnim()
	{}

    public virtual void startTargetingAnim()
    {
        for (int i = 0; i < shape.Length; i++)
        {
            shape[i].enabled = true;
        }

        for (int i = 0; i < targetingAnims.Length; ++i)
        {
            // Rewinding before PlayForward makes each activation replay the tween from its start.
            targetingAnims[i].ResetToBeginning();
            targetingAnims[i].PlayForward();

            targetingAnims[i].enabled = true;
        }
    }

    public virtual void stopTargetingAnim()
    {
        for (int i = 0; i < shape.Length; i++)
        {
            shape[i].enabled = false;
        }

        for (int i = 0; i < targetingAnims.Length; ++i)
        {
            targetingAnims[i].enabled = false;
        }
    }

    public virtual void fireMagic()
    { }

    public virtual void quitMagic()
    { }

	void OnTriggerStay2D(Collider2D other)
    {
        if (isMagicFired)
        {
            // An enemy whose tag appears twice in enemyTags is passed to onHitted twice in the
            // same step.
            for (int i = 0; i < enemyTags.Length; i++)
            {
                if (other.CompareTag(enemyTags[i]))
                {
                    onHitted(other);
                }
            }
        }
    }

    public virtual void onHitted(Collider2D enemy)
    { }

    public void charge(float addition)
    {
        // Clamps at coolTime: with coolTime 10, currentCharge 9 and addition 2, the charge becomes
        // 10, not 11.
        if (this.coolTime <= this.currentCharge + addition)
            currentCharge = this.coolTime;
        else
            currentCharge += addition;
    }

    public float getChargeRate()
    {
        // Gives 0 right after firing, since fireMagic zeroes the charge, and 1 once charge() has
        // filled it.
        return this.currentCharge / this.coolTime;
    }
}
