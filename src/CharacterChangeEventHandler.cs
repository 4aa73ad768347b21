/*
 * Handles the character-select buttons. selectCharacter saves the centered character as current
 * and returns to the lobby only when that character's unlock pref equals 1. restoreCharacter shows
 * the loading window for loadingTime seconds.
 */
using UnityEngine;

public class CharacterChangeEventHandler : MonoBehaviour {

	public ScrollViewManager scrollViewManager;

    public Loading loading;
    public float loadingTime = 2f;

    public void goHome()
    {
        Application.LoadLevel("lobby");
    }

    public void restoreCharacter()
    {
        loading.showWindow(loadingTime);
    }
    public void selectCharacter()
    {
        if(PrefManager.instance.getIntValue("character"+scrollViewManager.getCenteredObjIndex()).Equals(1))
        {
            PrefManager.instance.setIntValue("currentCharacter", scrollViewManager.getCenteredObjIndex());
            goHome();
        }
    }
}
