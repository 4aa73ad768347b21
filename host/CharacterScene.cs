// The `changeCharacter` scene: a scroll view of the characters (a tap centres one), its name and type,
// the select, restore and home buttons, and the loading window.
using CharacterDataNamespace;
using UnityEngine;

namespace Host
{
	public static class CharacterScene
	{
		static readonly string[] Names = { "Apprentice", "Hunter", "Frost Witch", "Storm Sage", "Dark Lord", "Archmage" };
		static readonly CharacterType[] Types = {
			CharacterType.NORMAL, CharacterType.NORMAL, CharacterType.UNIQUE, CharacterType.UNIQUE, CharacterType.LEGEND, CharacterType.LEGEND
		};

		public static void Build()
		{
			GameObject root = Make.Obj("ChangeCharacter");
			CharacterData data = Make.Add<CharacterData>("CharacterData", root);
			data.infos = new CharacterData.Info[GameData.NumOfCharacter];
			for (int i = 0; i < data.infos.Length; i++) data.infos[i] = new CharacterData.Info { characterName = Names[i], type = Types[i] };
			data.normal = new Color(0.8f, 0.8f, 0.8f);
			data.unique = new Color(0.6f, 0.3f, 1f);
			data.legend = new Color(1f, 0.8f, 0.2f);

			// The manager comes before the grid so that onCenter is set when the grid centres its first item.
			ScrollViewManager scroll = Make.Add<ScrollViewManager>("ScrollView", root);
			// The grid is a child of the ScrollView object, and each character item below is a
			// child of the grid.
			scroll.uiCenterOnChild = Make.Add<UICenterOnChild>("Grid", scroll.gameObject);
			scroll.characterSprites = new UISprite[data.infos.Length];
			for (int i = 0; i < data.infos.Length; i++) {
				GameObject item = Make.Obj("Character" + i, scroll.uiCenterOnChild.gameObject);
				// Items are spaced 300 units apart along x, so item 2 sits at x = 600.
				item.transform.localPosition = new Vector3(300f * i, 0f, 0f);
				item.AddComponent<UICenterOnClick>();
				// The sprite name follows the index (item 3 shows "character3"), so
				// characterSprites[i], infos[i] and the sprite art stay aligned.
				scroll.characterSprites[i] = Make.Sprite("CharacterSprite", item, "character" + i);
				TweenPosition bob = scroll.characterSprites[i].gameObject.AddComponent<TweenPosition>();
				bob.to = new Vector3(0f, 20f, 0f);
				// The bob tween rises 20 units when enabled and starts disabled, so no character
				// moves until something turns it on.
				bob.enabled = false;
			}
			scroll.chracterName = Make.Label("CharacterName", root);
			scroll.chracterType = Make.Label("CharacterType", root);

			CharacterChangeEventHandler handler = Make.Add<CharacterChangeEventHandler>("EventHandler", root);
			handler.scrollViewManager = scroll;
			// The loading window starts inactive.
			handler.loading = Make.Add<Loading>("Loading", root, false);
			Make.Sprite("LoadingSprite", handler.loading.gameObject, "ui_loading");
			// The button calls the handler's method by its name string, so renaming that method
			// breaks the click.
			scroll.selectButton = Make.Button("SelectButton", root, handler, "selectCharacter", "ui_select");
			Make.Button("RestoreButton", root, handler, "restoreCharacter", "ui_restore");
			Make.Button("HomeButton", root, handler, "goHome", "ui_home");
		}
	}
}
