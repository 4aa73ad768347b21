// Placeholder, filled by its issue.
using UnityEngine;

namespace Host
{
	public static class CharacterScene
	{
		public static void Build()
		{
		}
	}
}
