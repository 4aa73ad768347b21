/// <summary>
/// Names six states: normal, attack, stun, slow, fast and dead.
/// </summary>
public enum State
{
	NORMAL,
	ATTACK,
	STUN,
	SLOW,
	FAST,
	DEAD
}
