/// <summary>
/// Names the three phases of a collision: enter, stay, exit.
/// </summary>
public enum CollisionEvent
{
	ENTER,
	STAY,
	EXIT
}
