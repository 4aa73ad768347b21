// Placeholder, filled by its issue.
using UnityEngine;

namespace Host
{
	public static class InGameScene
	{
		public static void Build()
		{
		}
	}
}
