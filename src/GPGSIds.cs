/// <summary>
/// Play Games achievement ids.
/// </summary>
public static class GPGSIds
{
	public const string achievement_unbounded = "achievement_unbounded";
	public const string achievement_legends_forge_trilogy = "achievement_legends_forge_trilogy";
}
