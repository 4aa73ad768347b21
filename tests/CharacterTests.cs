/*
 * Opens the character screen from a fresh game with character2 unlocked through prefs, then taps
 * through it. It checks locked and unlocked entries, selection and centring against g.Look, the
 * printed output and the stored currentCharacter.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class CharacterTests
	{
		static Game Enter()
		{
			Game g = new Game().Run("wait 1");
			PrefManager.instance.setIntValue("character2", 1);
			return g.Run("tap CharacterButton", "wait 1");
		}

		[Fact]
		public void OnlyUnlockedCharactersCanBeSelected()
		{
			Game g = Enter();
			string look = g.Look();
			// Unlocked characters 0 and 2 show plainly, while locked character1 is tinted black.
			Assert.Contains("Character0/CharacterSprite: [character0]\n", look);
			Assert.Contains("Character1/CharacterSprite: [character1] rgba(0,0,0,1)", look);
			Assert.Contains("Character2/CharacterSprite: [character2]\n", look);
			Assert.Contains("CharacterName: \"Apprentice\"", look);

			// A locked character shows "???" and disables SelectButton. Calling selectCharacter
			// directly still stores nothing and stays on this scene.
			g.Run("tap Character3", "tap SelectButton");
			Assert.Contains("CharacterName: \"???\"", g.Look());
			Assert.Contains("SelectButton is inactive", g.Out.ToString());
			Host.Shell.Find("EventHandler", true).GetComponent<CharacterChangeEventHandler>().selectCharacter();
			g.Run("wait 1");
			Assert.Equal(0, g.Pref("currentCharacter"));
			Assert.Equal("changeCharacter", Application.loadedLevelName);

			g.Run("tap Character2", "tap SelectButton", "wait 1");
			Assert.Equal(2, g.Pref("currentCharacter"));
			Assert.Equal("lobby", Application.loadedLevelName);
		}

		[Fact]
		public void CentringScalesTheItemAndShowsItsType()
		{
			Game g = Enter().Run("tap Character4");
			Assert.Contains("CharacterType: \"LEGEND\" rgba(1,0.8,0.2,1)", g.Look());
			// The centred item is scaled to 1.3, and one that loses the centre goes back to 1.
			Assert.Equal(1.3f, Host.Shell.Find("Character4", true).transform.localScale.x);
			g.Run("tap Character2");
			Assert.Contains("CharacterName: \"Frost Witch\"", g.Look());
			Assert.Contains("CharacterType: \"UNIQUE\" rgba(0.6,0.3,1,1)", g.Look());
			Assert.Equal(1f, Host.Shell.Find("Character4", true).transform.localScale.x);
			Assert.Equal(1.3f, Host.Shell.Find("Character2", true).transform.localScale.x);
			g.Run("tap HomeButton", "wait 1");
			Assert.Equal("lobby", Application.loadedLevelName);
		}
	}
}
