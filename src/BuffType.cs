/// <summary>
/// Three buff kinds: damage up, move up, and both together.
/// </summary>
public enum BuffType
{
	DAMAGE_UP,
	MOVE_UP,
	DAMAGE_MOVE_UP
}
