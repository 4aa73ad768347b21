// Placeholder, filled by its issue.
using UnityEngine;

namespace Host
{
	public static class MarketingPopup
	{
		public static void Build(GameObject lobbyRoot)
		{
		}
	}
}
