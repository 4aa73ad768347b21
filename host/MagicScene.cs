// Placeholder, filled by its issue.
using UnityEngine;

namespace Host
{
	public static class MagicScene
	{
		public static void Build()
		{
		}
	}
}
