/*
 * Shows a stage-start banner when a stored flag asks for it. Awake clears the flag, writes the
 * stage label, picks the label colour from the stage number, and starts the animation. Two seconds
 * later the forward fade tweens are switched off and the reverse ones switched on.
 */
using UnityEngine;

/// <summary>
/// 밤 바뀌는 효과
/// </summary>
public class NightChangeAnim : MonoBehaviour
{
    public UILabel text;

    public TweenAlpha bgTween;
    public TweenAlpha textTween;

    public TweenAlpha bgTweenReverse;
    public TweenAlpha textTweenReverse;

    public GameObject startStage;

    private UniShare share;


    void Awake()
    {
        share = GameObject.FindGameObjectWithTag("Unishare").GetComponent<UniShare>();

        // The flag is reset at once, so the banner plays only once each time something sets
        // playStageAnim back to TRUE.
        if (PrefManager.instance.getIntValue("playStageAnim").Equals(PrefManager.TRUE))
        {
            PrefManager.instance.setIntValue("playStageAnim", PrefManager.FALSE);

            // Stage 100 and above show as APORIA 1 and up.
            if (StageManager.instance.CurrentStage < 100)
            {
                text.text = "NIGHT " + StageManager.instance.CurrentStage;
            }
            else
            {
                text.text = "APORIA " + (StageManager.instance.CurrentStage - 99);
            }

            // Must run after the label text is set, because the boss case appends to it.
            setStageColorByStage();


            startAnim();
        }
    }

    // 스테이지의 마지막 자리 숫자 별로 표시 텍스트 색상이 달라진다.
    private void setStageColorByStage()
    {
        // Uses the raw stage number, not the shown one: stage 10 gives 0 and reads "NIGHT 10
        // BOSS", stage 105 gives 0 and reads "APORIA 6 BOSS", and stage 7 gives 2.
        int lastNum = StageManager.instance.CurrentStage % 5;
        switch (lastNum)
        {
            case 1:
                text.color = new Color(191.0f / 255.0f, 207.0f / 255.0f, 213.0f / 255.0f);     // Easy
                break;
            case 2:
                text.color = new Color(196.0f / 255.0f, 99.0f / 255.0f, 99.0f / 255.0f);       // Hard
                break;
            case 3:
                text.color = new Color(192.0f / 255.0f, 54.0f / 255.0f, 54.0f / 255.0f);       // Hell
                break;
            case 4:
                text.color = new Color(149.0f / 255.0f, 13.0f / 255.0f, 13.0f / 255.0f);       // Nightmare
                break;
            case 0:
                text.color = new Color(84.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f);           // Boss
                text.text += " BOSS";
                break;
        }
    }

    void takeScreenShot()
    {
        // Forwards to the UniShare component found in Awake.
        share.TakeScreenshot();
    }

    public void startAnim()
    {
        startStage.SetActive(true);
        // fadeOut is called by name, so renaming it would silently stop the fade.
        Invoke("fadeOut", 2f);
    }

    public void fadeOut()
    {
        bgTween.enabled = false;
        textTween.enabled = false;

        bgTweenReverse.enabled = true;
        textTweenReverse.enabled = true;
    }
}
