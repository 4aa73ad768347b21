// The scenes Unity would load from the build settings, registered by name and build index.
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		public static void Register()
		{
			EngineHost.RegisterScene("start", 0, StartScene.Build);
			EngineHost.RegisterScene("lobby", 1, () => { });
			EngineHost.RegisterScene("InGame", 2, () => { });
			EngineHost.RegisterScene("SelectMultiItem", 3, () => { });
			EngineHost.RegisterScene("changeCharacter", 4, () => { });
		}
	}
}
