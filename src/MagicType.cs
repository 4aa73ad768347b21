/// <summary>
/// The eight magic elements; DARK is DummyEnemy.attacked's default.
/// </summary>
public enum MagicType
{
	DARK,
	FIRE,
	ICE,
	LIGHTNING,
	POISON,
	WATER,
	EARTH,
	WIND
}
