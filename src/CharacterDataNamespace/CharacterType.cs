/*
 * Grades of a character, as stored in each CharacterData.Info entry.
 */
namespace CharacterDataNamespace
{
	public enum CharacterType
	{
		NORMAL,
		UNIQUE,
		LEGEND
	}
}
