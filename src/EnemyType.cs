/// <summary>
/// Names four enemy kinds: primary, speed, tanker and boss.
/// </summary>
public enum EnemyType
{
	PRIMARY,
	SPEED,
	TANKER,
	BOSS
}
