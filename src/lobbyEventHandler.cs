/*
 * Runs the lobby scene. Start finds the share component by tag, starts the lobby music, offers the
 * rate dialog on the fourth play if it hasn't been shown, and calls the cross-marketing display.
 * goInGameScene checks the magic slots and starts the async game-scene load only once. The other
 * buttons open scenes, store pages, social screens or sharing. addThousand and addToStage add soul
 * computed from stage data straight to prefs.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using CharacterDataNamespace;

public class lobbyEventHandler : MonoBehaviour
{
    public UISprite rateOrFacebook;
    public string rateSpriteName;
    public string facebookSpriteName;

    public EventDelegate onFacebook;
    public EventDelegate onRate;

    public GameObject hiddenDialog;
    public DialogManager rateDialog;

    private UniShare share;

    public string androidUrl = "market://details?id=com.example.nameHere";
    public string iosUrl = "itms-apps://itunes.com/apps/nameHere";

    public SceneAnimationManager sceneAnim;

    public AudioClip bgm;

    public int hiddenCount = 10;

    public VisualGuide lobbyVisualGuide;

    /// <summary>
    /// Cleared on the first accepted start, so extra taps during the async load don't start a
    /// second load.
    /// </summary>
    private bool preventCheetahStartOnce = true;

    private void Start()
    {
        share = GameObject.FindGameObjectWithTag("Unishare").GetComponent<UniShare>();
        randomSetRateOrFacebookSprite();
        SoundManager.instance.bgmAudioSource.clip = bgm;
        SoundManager.instance.playBgm();
      
        // playTime rises by one per result screen, so this fires only when the count is exactly 4.
        if (StaticData.playTime.Equals(4))
        {
            if (PrefManager.instance.getIntValue("didRate").Equals(PrefManager.FALSE))
            {
                Invoke("showRateDialog", 1f);
            }
        }
        showCrossMarketing();
    }

    void takeScreenshot()
    {
        share.TakeScreenshot();
    }

    public void takeScreenshotAndShare()
    {
        SoundManager.instance.playEffect("screenShot", false, false);
        share.TakeScreenshotAndShare();
    }

    private static bool didCrossMarketing = false;
    private void showCrossMarketing()
    {
        if (!Percent.CrossMarketingManager.DidShowed)
        {
            Percent.CrossMarketingManager.Instance.show();
        }
    }

    private void showRateDialog()
    {
        rateDialog.show();
        // Marked as rated as soon as the dialog opens, whatever the player then picks, so it is
        // not offered again.
        PrefManager.instance.setIntValue("didRate", PrefManager.TRUE);
    }

    private void randomSetRateOrFacebookSprite()
    {
    }

    public void goInGameScene()
    {
        if (isAllSlotEmpty().Equals(false)) 
        {
            if (preventCheetahStartOnce)
            {
                preventCheetahStartOnce = false;
                if (sceneAnim != null)
                {
                    sceneAnim.fadeOutScene();
                }
                SoundManager.instance.stopBgm();
                lobbyVisualGuide.doneGuide();
                StartCoroutine(loadIngameAsync());
                SoundManager.instance.playEffect("paper", false, false);
            }
        }
        else
        {
            ToastMessenger.instance.toast("magic slot is empty","upgrade");
        }
    }

    private bool isAllSlotEmpty()
    {
        PrefManager pm = PrefManager.instance;
        // Checks "slot1" to "slot8". A stored value of 0 or more counts as filled, so a single
        // filled slot lets the game start.
        for(int i = 1; i <= 8; i++)
        {
            if(pm.getIntValue("slot"+i)>=0)
            {
                return false;
            }
        }
        return true;
    }

    IEnumerator loadIngameAsync()
    {
        AsyncOperation async = Application.LoadLevelAsync("InGame");
        // Yields once per frame until loading completes.
        while(!async.isDone)
        {
            yield return null;
        }
    }

    public void goCharacterChange()
    {
        // goto character change Panel
        Application.LoadLevel("changeCharacter");

    }

    public void goMagicChange()
    {
        // goto magic change Panel
        Application.LoadLevel("SelectMultiItem");
    }

    public void goRateOrFacebook()
    {
        // The sprite on show decides the target: the facebook sprite opens the page, and any other
        // sprite opens the store page for the platform.
        if (rateOrFacebook.spriteName.Equals(facebookSpriteName))
        {
            Application.OpenURL("https://www.facebook.com/examplestudio");
        }
        else
        {
            //rate
            Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? iosUrl : androidUrl);
        }
    }

    public void goFacebook()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }

    public void showRank()
    {
        SocialPlatformManager.Instance.ShowLeaderBoard();
    }

    public void shareResult()
    {
        share.ShareScreenshot();
    }

    public void showAchievement()
    {
        SocialPlatformManager.Instance.ShowAchivements();
    }

    /// <summary>
    /// Adds enemies times the current stage, plus stage times LevelManager.rewardBossRate for each
    /// listed boss, doubled for an entry of 10. For example, stage 3 with 20 enemies, bosses at 5
    /// and 10 and a rate of 2 gives 60 + 6 + 12 = 78.
    /// </summary>
    public void addThousand()
    {
        int totalSoul = 0;
        int enemyNumber = StageManager.instance.getEnemyNumber();
        int currentStage = StageManager.instance.CurrentStage;

        totalSoul += enemyNumber * currentStage;

        List<int> bossesIndex = StageManager.instance.getBossesIndex();
        if (bossesIndex != null)
        {
            for (int i = 0; i < bossesIndex.Count; i++)
            {
                if (bossesIndex[i].Equals(10))
                {
                    totalSoul += currentStage * LevelManager.rewardBossRate * 2;
                }
                else
                {
                    totalSoul += currentStage * LevelManager.rewardBossRate;
                }
            }
        }

        int soul = PrefManager.instance.getIntValue("soul");
        soul += totalSoul;
        PrefManager.instance.setIntValue("soul", soul);
        // Runs after the pref write, so anything syncData reads from prefs sees the new total.
        GameDataManager.instance.syncData();
    }

    /// <summary>
    /// Repeats the same sum for each stage from 1 to the current one, using that stage's enemy
    /// count and boss list. A null boss list adds no boss soul, and a current stage of 0 or less
    /// adds nothing.
    /// </summary>
    public void addToStage()
    {
        int totalSoul = 0;
        for (int i = 1; i <= StageManager.instance.CurrentStage; i++)
		{
            int enemyNumber = StageManager.instance.getEnemyNumber(i);
            int currentStage = i;

            totalSoul += enemyNumber*currentStage;

            List<int> bossesIndex = StageManager.instance.getBossesIndex(i);
            if(bossesIndex != null)
            {
                for(int j=0; j<bossesIndex.Count;j++)
                {
                    if(bossesIndex[j].Equals(10))
                    {
                        totalSoul += currentStage * LevelManager.rewardBossRate * 2;
                    }
                    else
                    {
                        totalSoul += currentStage * LevelManager.rewardBossRate;
                    }
                }
            }
		}
        int soul = PrefManager.instance.getIntValue("soul");
        soul += totalSoul;
        PrefManager.instance.setIntValue("soul", soul);
        GameDataManager.instance.syncData();
    
    }
}
