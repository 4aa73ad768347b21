/*
 * Moves its transform each physics step: normally along direction at speed, or, while
 * isInstantMove is set, straight toward instantMoveTarget at instantMoveSpeed. With a GameManager
 * present, it moves only while the state is IDLE, unless onlyRunGameIdle is false. Public methods
 * switch speed between originSpeed and flipSpeed, stop it, or start timed moves to a target.
 */
using UnityEngine;

public class Move : MonoBehaviour
{


	//speed라는 변수를 만들고 프리팹에서 이 클래스를 가진 오브젝트의 인스펙터 창에서
	//이 변수를 설정할 수 있도록 한다.
	public float speed; 
	public Vector3 direction;

	public float flipSpeed;
	public float originSpeed;

	public float instantMoveSpeed;

	public bool onlyRunGameIdle = true;
	public bool isInstantMove;

	public EventDelegate onInstantMoveEnd;
	
	// Transform Cache
	private Transform thisTrans;
	private Vector3 instantMoveTarget;
	bool isFlipToFlipSpeed = true;
	const string FUNC_CHANGE_TO_NORMAL_MOVE = "changeToNormalMove";

	float cachedInstantMoveSpeed = 0;
	const float arrivedConstant = 0.01f;

	void Awake() {
		thisTrans = this.transform;
		// originSpeed keeps the inspector speed so flipMoveSpeed and startMoveWithInitialSpeed can
		// return to it after stopMove sets 0.
		originSpeed = speed;
	}
   	void FixedUpdate ()
	{
		move ();   
	}
	

	public virtual void move ()
	{
		if(GameManager.instance == null)
		{	
			// This is for data saving script test.
			thisTrans.Translate (direction * Time.deltaTime * speed);

			return;
		}

		if (GameManager.instance.isGameStateIdle () || !onlyRunGameIdle) {
			if (!isInstantMove) {
				thisTrans.Translate (direction * Time.deltaTime * speed);
			} else {
				thisTrans.position = Vector3.MoveTowards (thisTrans.position, instantMoveTarget, Time.deltaTime * instantMoveSpeed);

				// onInstantMoveEnd fires on every step while within 0.01 units of the target, not
				// just once, until isInstantMove is cleared.
				if (onInstantMoveEnd != null && Vector3.Distance (thisTrans.position, instantMoveTarget) < arrivedConstant) {
					onInstantMoveEnd.Execute ();
				}
			}
		}
	}

	public void flipMoveSpeed ()
	{
		if (isFlipToFlipSpeed) {
			isFlipToFlipSpeed = false;
			speed = flipSpeed;
		} else {
			isFlipToFlipSpeed = true;
			speed = originSpeed;
		}
	}

	public void moveInstantTarget (Vector3 target, float during, float speed)
	{
		instantMoveTarget = target;
		instantMoveSpeed = speed;

		isInstantMove = true;

		// Cancelling the pending changeToNormalMove means only the latest call's duration ends the
		// instant move.
		if (IsInvoking (FUNC_CHANGE_TO_NORMAL_MOVE)) {
			CancelInvoke (FUNC_CHANGE_TO_NORMAL_MOVE);
		}

		Invoke (FUNC_CHANGE_TO_NORMAL_MOVE, during);
	}

	public void moveInstantTarget (Vector3 target, float speed)
	{
		instantMoveTarget = target;
		instantMoveSpeed = speed;

		isInstantMove = true;
	}

	public void moveInstantTargetAfter (Vector3 target, float speed, float sec)
	{
		instantMoveTarget = target;
		// A speed of 0 holds the object in place until moveInstantInvoker applies the cached speed
		// after sec seconds.
		instantMoveSpeed = 0;

		cachedInstantMoveSpeed = speed;

		isInstantMove = true;
		Invoke ("moveInstantInvoker", sec);
	}

	private void moveInstantInvoker ()
	{
		instantMoveSpeed = cachedInstantMoveSpeed;
	}

	private void changeToNormalMove ()
	{
		isInstantMove = false;
	}

	public void stopMove ()
	{
		speed = 0;
	}

	public void startMoveWithInitialSpeed ()
	{
		speed = originSpeed;
	}
}
