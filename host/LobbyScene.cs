// Placeholder, filled by its issue.
using UnityEngine;

namespace Host
{
	public static class LobbyScene
	{
		public static void Build()
		{
		}
	}
}
