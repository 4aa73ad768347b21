/*
 * Shows the stage title banner. Awake builds the label from StageManager's current stage and tints
 * it by stage. startAnim activates the banner, and two seconds later fadeOut turns off the fade-in
 * alpha tweens and turns on their reverse ones.
 */
using UnityEngine;

public class StartStageText : MonoBehaviour 
{
    public UILabel text;
    public TweenAlpha bgTween;
    public TweenAlpha textTween;

    public TweenAlpha bgTweenReverse;
    public TweenAlpha textTweenReverse;

    public GameObject startStage;

    void Awake()
    {
        // Stages below 100 read "NIGHT n". From 100 on the count restarts, so stage 100 shows
        // "APORIA 1" and stage 105 shows "APORIA 6".
        if (StageManager.instance.CurrentStage < 100)
        {
            text.text = "NIGHT " + StageManager.instance.CurrentStage;
        }
        else
        {
            text.text = "APORIA " + (StageManager.instance.CurrentStage - 99);
        }
        // This must run after the text is set, because the boss case appends to it.
        setStageColorByStage();
    }

    void setStageColorByStage()
    {
        // The colour cycles every five stages. A multiple of five (remainder 0) also gets " BOSS"
        // appended, e.g. stage 10 reads "NIGHT 10 BOSS".
        int checkNum = StageManager.instance.CurrentStage % 5;
        switch (checkNum)
        {
            case 1:
                text.color = new Color (191 / 255f, 207 / 255f, 214 / 255f);
                break;
            case 2:
                text.color = new Color (196 / 255f, 100 / 255f, 100 / 255f);  
                break;
            case 3:
                text.color = new Color (192 / 255f, 53 / 255f, 53 / 255f);  
                break;
            case 4:
                text.color = new Color (148 / 255f, 13 / 255f, 13 / 255f); 
                break;
            case 0:
                text.color = new Color (84 / 255f, 0 / 255f, 0 / 255f); 
                text.text = text.text + " BOSS";
                break;
        }
    }

    public void startAnim()
    {
        startStage.SetActive (true);
        Invoke ("fadeOut", 2);
    }

    public void fadeOut()
    {
        bgTween.enabled = false;
        textTween.enabled = false;
        bgTweenReverse.enabled = true;
        textTweenReverse.enabled = true;
    }
}
