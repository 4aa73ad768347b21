/// <summary>
/// Names four life-cycle events: enable, disable, soft close, brought up.
/// </summary>
public enum LifeCycleEvent
{
	ENABLE,
	DISABLE,
	SOFT_CLOSE,
	BROUGHT_UP
}
