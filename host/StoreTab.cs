// Placeholder, filled by its issue.
using UnityEngine;

namespace Host
{
	public static class StoreTab
	{
		public static void Build(GameObject storeTab)
		{
		}
	}
}
