/// <summary>
/// Indices into SocialPlatformManager's achievement table.
/// </summary>
public static class AchievementType
{
	public const int ALL_SPELLS_UNLOCKED = 0;
}
