/*
 * Builds the end-of-stage result screen in Start. It counts a play, works out the soul reward with
 * any bonus and a random multiplier, colors the window for success or failure, saves souls through
 * MagicianResult and may queue an interstitial ad. On success at the challenge stage it reports
 * scores and advances both stage counters. The multiplied reward reaches prefs only after a reward
 * video calls onRewardAfterSeeingADS. The other methods handle navigation, sharing and social
 * screens.
 */
using UnityEngine;

public class ResultEventHandler : MonoBehaviour {

    public QbRollingNumbers scoreRolling;
    public UniShare share;
    public MagicianResult result;
    public UILabel earnSoul;
    public UILabel bonusSoul;

    public GameObject successGroup;
    public GameObject failGroup;

    public VisualGuide visualGuide;

    public UISprite patternBG;
    public UILabel resultLabel;
    public UISprite dialogBorder;
    public UISprite dialogSperator;
    public UISprite[] pattern;
    public UISprite replay;
    public UISprite home;
    public UILabel rewardLabel;
    public GameObject rewardAnim;
    public GameObject previousSoulDisplay;
    public UILabel currentSoul;

    public GameObject rewarADSButton;

    public UISprite brightBG;

    private int rewardSoul;
    /// <summary>
    /// Stage taken before a success can advance it, so restart replays the stage just played.
    /// </summary>
    private int cacheCurrentStage;

    public UILabel multiplySoulLabel;
    private int rewardMultiply;

    void Start()
    {
        // Counted once per result screen; the lobby reads this count to decide when to offer the
        // rate dialog.
        StaticData.playTime++;

        cacheCurrentStage = StageManager.instance.CurrentStage;

        setSoulGetText();
        SoundManager.instance.playEffect("resultIntro",true,false);
        setUIFailOrSuccess();
        // Must follow setSoulGetText, which writes the bonus-included soul count into scores[1]
        // before save adds it to prefs.
        result.save();
        previousSoulDisplay.SetActive(false);
        // Read after save, so the label includes this round's souls.
        currentSoul.text = PrefManager.instance.getIntValue("soul").ToString();

        if(ADSManager.Instance.isAdmobShowTiming())
        {
            // The interstitial is shown one second later through Invoke, and only when ADSManager
            // reports it is time.
            Invoke("showScreenAD", 1f);
        }

    }

    
    private void setSoulGetText()
    {
        // Int Random.Range excludes 6, giving a multiplier of 3, 4 or 5.
        rewardMultiply = Random.Range(3, 6);

        GameDataManager gdm = GameDataManager.instance;

        //#1 bonus
        if (gdm.soulGatherLevel < 1)
        {
            bonusSoul.text = "(+0)";
            rewardSoul = result.scores[1].score  * rewardMultiply;
            earnSoul.text = "+"+ rewardSoul;
            multiplySoulLabel.text = "x"+ rewardMultiply;
        }
        else
        {
            // For example, 40 souls at 25 percent give a bonus of 10 (the int cast truncates), a
            // total of 50, and a reward of 200 at x4.
            int bonus = (int)(result.scores[1].score * (gdm.soulGatherPercent / 100f));
            int totalSoul = result.scores[1].score + bonus;
            bonusSoul.text ="(+"+ bonus+")";
            // Overwriting the score makes MagicianResult.save store the bonus-included total.
            result.scores[1].score = totalSoul;
            rewardSoul = totalSoul * rewardMultiply;
            earnSoul.text = "+"+rewardSoul;
            multiplySoulLabel.text = "x"+rewardMultiply;
        }
        scoreRolling.MoveToTime(0, result.scores[1].score);
    }

    private void setUIFailOrSuccess()
    {
        int killScore = result.getScore("kill");
        // Needs an object tagged "EnemyGenerator"; success means kills exactly equal its maxEnemy.
        int maxEnemyInt = GameObject.FindGameObjectWithTag("EnemyGenerator").GetComponent<EnemyGenerator>().maxEnemy;
        bool isSuccess = maxEnemyInt.Equals(killScore) ? true : false;

        if (isSuccess)
        {
            resultLabel.text = "SUCCESS";
            resultLabel.color = new Color(0.6f, 0.03f, 0.03f,0f);
            dialogBorder.spriteName = "ui_dialog_bg_red";
            dialogSperator.color = new Color(0.34f, 0.05f, 0.07f, 0f);

            setPatternColor(false);

            successGroup.SetActive(true);
            failGroup.SetActive(false);

            replay.spriteName = "ui_btn_purple";
            home.spriteName = "ui_btn_purple";

            brightBG.spriteName = "ui_bright_red";
            ifChallengeStateThenMoveCurrentStateToNext();
            SoundManager.instance.playEffect("victory", false, false);
        }
        else
        {

            resultLabel.text = "FAILED";
            resultLabel.color = new Color(0.23f, 0.72f, 0.86f, 0f);
            dialogBorder.spriteName = "ui_dialog_bg_green";
            dialogSperator.color = new Color(0.14f, 0.48f, 0.58f, 0f);

            setPatternColor(true);

            successGroup.SetActive(false);
            failGroup.SetActive(true);

            replay.spriteName = "ui_btn_blue";
            home.spriteName = "ui_btn_blue";

            brightBG.spriteName = "ui_bright_blue";
            SoundManager.instance.playEffect("failure", false, false);
        }
    }

    private void ifChallengeStateThenMoveCurrentStateToNext()
    {
        int challengeStage = StageManager.instance.ChallengeStage;
        int currentStage = StageManager.instance.CurrentStage;

        
        // Only a clear of the stage at the frontier, where current equals challenge, moves
        // progress; replaying an earlier stage changes nothing here.
        if (challengeStage.Equals(currentStage))
        {

            // Reports the cleared stage number before it is incremented.
            SocialPlatformManager.Instance.ReportLeaderBoardScore(StageManager.instance.ChallengeStage);
            SocialPlatformManager.Instance.checkIfLowerThanCurrentAcheivementValueThenReport(1, StageManager.instance.ChallengeStage);

            StageManager.instance.ChallengeStage++;
            StageManager.instance.CurrentStage++;
            PrefManager.instance.setIntValue("playStageAnim", PrefManager.TRUE);
        }

    }

    /// <summary>
    /// Colors every pattern sprite with one of two fixed colors; setUIFailOrSuccess passes false on
    /// success and true on failure.
    /// </summary>
    private void setPatternColor(bool isSuccess)
    {
        Color successColor = new Color(0.21f, 0.29f, 0.36f);
        Color failColor = new Color(0.24f, 0.04f, 0.09f);

        for (int i = 0; i < pattern.Length; i++)
        {            
            if (isSuccess)
            {
                pattern[i].color = successColor;
            }
            else
            {
                pattern[i].color = failColor;
            }
        }
    }

    public void showCredit()
    {
        WindowManager.instance.show(WindowManager.CREDIT);
    }

    public void showAchievement()
    {
        SocialPlatformManager.Instance.ShowAchivements();
    }

    public void showInAppPurchase()
    {
    }

    public void showCoinRewardAd()
    {
        GameManager.instance.onCoinRewardVidioEnd();
    }

    public void showGacha()
    {
    }

    public void showRank()
    {
        SocialPlatformManager.Instance.ShowLeaderBoard();
    }

    public void goHome()
    {
        GameManager.instance.onGameSceneChange();
        visualGuide.doneGuide();
        Application.LoadLevel("lobby");
    }

    public void restart()
    {
        // Restores the stage cached at Start, undoing any advance from a success, then reloads the
        // scene.
        StageManager.instance.CurrentStage = cacheCurrentStage;
        GameManager.instance.onGameSceneChange();
        Application.LoadLevel(Application.loadedLevel);
    }

    public void shareResult()
    {
        share.TakeScreenshotAndShare();
    }

    private void showScreenAD()
    {
        ADSManager.Instance.ShowInterstitial();
    }
   
    public void showRewardAd()
    {
        // onRewardAfterSeeingADS is the completion callback; music stops during the video and the
        // callback restarts it.
        ADSManager.Instance.ShowRewardVideo(new EventDelegate(this, "onRewardAfterSeeingADS"));
        SoundManager.instance.stopBgm();
    }

    public void onRewardAfterSeeingADS()
    {
        //* give soul to player
        rewarADSButton.SetActive(false);
        // Saved at once, so leaving the screen right away keeps the reward; the shown total is read
        // back from prefs.
        saveRewardSoul();
        playRewardSoulAnim();
        SoundManager.instance.playBgm();
    }

    private void playRewardSoulAnim()
    {
        rewardLabel.text = "+"+rewardSoul;
        rewardAnim.SetActive(true);
        SoundManager.instance.playEffect("upgrade", false, false);
    }

    private void saveRewardSoul()
    {
        int curSoul = PrefManager.instance.getIntValue("soul");
        // save has already added this round's souls, so with the ad the total gain is souls times
        // (multiplier + 1): 50 souls at x4 add 50 + 200 = 250.
        int totalSoul = curSoul + rewardSoul;
        PrefManager.instance.setIntValue("soul", totalSoul);
        currentSoul.text = PrefManager.instance.getIntValue("soul").ToString();
    }
}
