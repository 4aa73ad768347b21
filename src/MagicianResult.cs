/*
 * Turns collected scores into label text and saved soul. Score 0 is subtracted from the stage's
 * enemy count to show how many remain, and the game ends at zero. Score 1 is added to the soul
 * total read from prefs in Awake, and save writes that sum back.
 */
using CharacterDataNamespace;
using UnityEngine;

// Collecting Results, Save to Pref When you Finished.
public class MagicianResult : ResultCollector {

    private const string SLASH = "/";

    // outsiders
    public EnemyGenerator enemyGen;

    //internals
    [HideInInspector]
    public int previousSoul;

    private string maxEnemyString;
    [SerializeField]
    private int maxEnemyInteger;
    private void Awake()
    {
        maxEnemyInteger = StageManager.instance.getEnemyNumber();
        maxEnemyString = maxEnemyInteger.ToString();
        previousSoul = PrefManager.instance.getIntValue("soul"); 
    }

    public override void syncLabel(UILabel[] labels, int currentScore, int scoreID)
    {
        switch(scoreID)
        {
            case 0 : 
                    // For example, 10 enemies and a score of 3 show "7/10"; a score of 10 shows
                    // "0/10" and calls endGame.
                    labels[0].text = (maxEnemyInteger - currentScore) + SLASH + maxEnemyString;
                if ((maxEnemyInteger - currentScore) <= 0)
                {
                    GameManager.instance.endGame();
                }
                break;
            case 1 : labels[0].text = ""+ (previousSoul + currentScore);
                break;
        
        }
    }
    //accumulate all results to totalSoul
    public override void save()
    {
        // ResultEventHandler may already have raised scores[1].score by the soul-gather bonus
        // before this runs.
        PrefManager.instance.setIntValue("soul", previousSoul + scores[1].score);
    }

}
