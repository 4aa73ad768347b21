/*
 * Dialog that announces a newly unlocked slot. Awake fills the ordinal words for Korean or
 * English, and each OnEnable restores the lock visuals and builds the message from slotId. After
 * onLockShowed, the unlock animation starts 1.2 s later. The lock is hidden 1.5 s after that
 * start, and the follow-up animation appears at 1.7 s. hide stops effect sounds and rewinds the
 * tween.
 */
using UnityEngine;

public class UnlockAnimationDialog : MonoBehaviour 
{
    string displayedString = string.Empty;
    
    public DialogManager dialogManager;
    public TweenReseter tweenReseter;

    public UILabel unleashed;

    public UISpriteAnimation unlockAnim;

    public GameObject Lock;
    public GameObject AfterLockAnim;
    public GameObject fadeAnim;

    /// <summary>
    /// ids[slotId - 1] maps slotId 1 to 7 onto the words for 2nd to 8th. E.g. the default 2 gives
    /// "The 3rd darkness has been unleashed..". Values outside 1 to 7 index past the array.
    /// </summary>
    int slotId = 2;
    string prefix = "The ";
    string postfix = " darkness has been unleashed..";
    string[] ids = new string[7];

    void Awake()
    {
        // The ids are filled in Awake, so the language must be known before the first enable
        // builds the text.
        if (LanguageManager.instance.language.Equals(SystemLanguage.Korean))
        {
            ids[0]  = "두";
            ids[1] = "세";
            ids[2] = "네";
            ids[3] = "다섯";
            ids[4] = "여섯";
            ids[5] = "일곱";
            ids[6] = "여덟";
        }
        else
        {
            ids[0]  = "2nd";
            ids[1] = "3rd";
            ids[2] = "4th";
            ids[3] = "5th";
            ids[4] = "6th";
            ids[5] = "7th";
            ids[6] = "8th";
        }
    }

    void OnEnable()
    {
        reset();
    }

    /// <summary>
    /// Must be called before the dialog is enabled, because the text is built only in OnEnable.
    /// </summary>
    public void setNumberOfSlot(int id)
    {
        this.slotId = id;
    }

    void reset()
    {
        Lock.SetActive(true);
        unlockAnim.ResetToBeginning();
        unlockAnim.enabled = false;
        AfterLockAnim.SetActive(false);
        fadeAnim.SetActive(false);
        setDisplayerStr();
    }

    void setDisplayerStr()
    {
        if (LanguageManager.instance.language.Equals(SystemLanguage.Korean))
        {
            this.displayedString = ids[slotId - 1] + "번 째 암흑이 해방되었습니다";
            unleashed.text = displayedString;
        }
        else
        {
            this.displayedString = this.prefix + ids[slotId - 1] + postfix;
            unleashed.text = displayedString;
        }
    }

    public void onLockShowed()
    {
        // The unlock animation starts 1.2 s after the lock is shown.
        Invoke("playUnLockAnim", 1.2f);
    }

    void playUnLockAnim()
    {
        unlockAnim.enabled = true;
        fadeAnim.SetActive(true);
        Invoke("eraseLock", 1.5f);
        // The later timers run from playUnLockAnim, so the follow-up animation appears 0.2 s after
        // the lock is hidden.
        Invoke("playAfterLockAnim", 1.7f);
        SoundManager.instance.playEffect("unlock", false, false);
    }

    void eraseLock()
    {
        Lock.SetActive(false);    
    }

    void playAfterLockAnim()
    {
        AfterLockAnim.SetActive(true);
        SoundManager.instance.playEffect("textNoise", false, true);
    }

    public void cancel()
    {
        tweenReseter.playReverse(); 
        Invoke("hide", 0.2f);
    }

    public void show()
    {
        dialogManager.show();
    }

    public void hide()
    {
        // hide stops the effect sounds and rewinds the tween so the next show starts from the
        // beginning.
        SoundManager.instance.stopEffect();
        tweenReseter.resetToBegining();
        dialogManager.hide();
    }
}
