// The scenes Unity would load from the build settings, registered by name and build index.
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		public static void Register()
		{
			EngineHost.RegisterScene("start", 0, StartScene.Build);
			EngineHost.RegisterScene("lobby", 1, LobbyScene.Build);
			EngineHost.RegisterScene("InGame", 2, InGameScene.Build);
			EngineHost.RegisterScene("SelectMultiItem", 3, MagicScene.Build);
			EngineHost.RegisterScene("changeCharacter", 4, CharacterScene.Build);
		}
	}
}
