/*
 * Drives the pause window. On each enable it reads the music and effect flags from prefs and sets
 * the toggle icons. Each toggle mutes or unmutes SoundManager, swaps the icon and saves the
 * flipped flag. The other buttons resume play, switch to the tutorial window or return to the
 * lobby.
 */
using UnityEngine;

public class PauseEventHandler : MonoBehaviour {

    public UIButton effect;
    public UIButton bgm;

    /// <summary>
    /// Pref keys holding PrefManager.TRUE or FALSE; any value other than TRUE counts as off.
    /// </summary>
    public string bgmPrefName = "bgmOn";
    public string effectPrefName = "effectOn";

    private const string SOUND_ON = "toggle_on_sound";
    private const string SOUND_OFF = "toggle_off_sound";
    private const string BGM_ON = "toggle_on_bgm";
    private const string BGM_OFF = "toggle_off_bgm";

	/// <summary>
	/// Reading on every enable keeps the icons matched to the stored flags each time the window
	/// opens.
	/// </summary>
	private void OnEnable()
    {
        loadAndApplyToggleState();
    }

    private void loadAndApplyToggleState()
    {
        // bgm
        if(PrefManager.instance.getIntValue(bgmPrefName).Equals(PrefManager.TRUE))
        {
            setSprite(bgm, BGM_ON);
        }
        else
        {
            setSprite(bgm, BGM_OFF); 
        }
        
        //effect
        if (PrefManager.instance.getIntValue(effectPrefName).Equals(PrefManager.TRUE))
        {
            setSprite(effect, SOUND_ON);
        }
        else
        {
            setSprite(effect, SOUND_OFF);
        }
    }

    /// <summary>
    /// All four button-state sprites get the same name, so the icon stays the same on hover, press
    /// and disable.
    /// </summary>
    private void setSprite(UIButton btn, string spriteName)
    {
        btn.normalSprite = spriteName;
        btn.hoverSprite = spriteName;
        btn.pressedSprite = spriteName;
        btn.disabledSprite = spriteName;
    }

    public void resume()
    {
        GameManager.instance.restartGame(true);
    }

    public void toggleBgm()
    {
        // if off then toggle on and vice versa
        if (PrefManager.instance.getIntValue(bgmPrefName).Equals(PrefManager.TRUE))
        {
            SoundManager.instance.muteBgm();
            setSprite(bgm, BGM_OFF);
            PrefManager.instance.setIntValue(bgmPrefName, PrefManager.FALSE);
        }
        else
        {
            SoundManager.instance.unmuteBgm();
            setSprite(bgm, BGM_ON);
            PrefManager.instance.setIntValue(bgmPrefName, PrefManager.TRUE);
        }
    }

    public void toggleEffect()
    {
        // if off then toggle on and vice versa
        if (PrefManager.instance.getIntValue(effectPrefName).Equals(PrefManager.TRUE))
        {
            SoundManager.instance.muteEffect();
            setSprite(effect, SOUND_OFF);
            PrefManager.instance.setIntValue(effectPrefName, PrefManager.FALSE);
        }
        else
        {
            SoundManager.instance.unmuteEffect();
            setSprite(effect, SOUND_ON);
            PrefManager.instance.setIntValue(effectPrefName, PrefManager.TRUE);
            
        }
    
    }

    public void showTutorial()
    {
        WindowManager.instance.hideAll();
        WindowManager.instance.show(WindowManager.TUTORIAL);

    }

    public void goLobby()
    {
        GameManager.instance.onGameSceneChange();
        // Time.timeScale is global and survives scene loads, so it is reset to 1 before the lobby
        // loads.
        Time.timeScale = 1f;
        Application.LoadLevel("lobby");
    }
}
