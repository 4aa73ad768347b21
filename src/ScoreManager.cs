/*
 * Tracks the running score and the best score and rolls the displayed number to each new total.
 * The best score is loaded at Start and raised whenever the score passes it. saveData stores only
 * the best score.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {

    public const string BEST_SCORE_PREF_NAME = "bestScore";

    public static ScoreManager instance { get; set; }

    public UILabel scoreText;
    public Saver saver;
    public QbRollingNumbers scoreRolling;

    private long score;
    private long bestScore;

    private void Awake()
    {
        if (instance == null)
        {
            instance = GetComponent<ScoreManager>();
        }
    }

    private void Start()
    {
        loadData();
    }

    public void increaseSocre()
    {
        increaseScore(LevelManager.scoreIncreaseAmount);
    }

    public void increaseScore(long addition)
    {
        score += addition;
        scoreRolling.MoveToTime(0, score);
        // For example, with a best of 120 and a score rising from 100 to 130, the best becomes 130
        // at once.
        if (bestScore < score)
        {
            bestScore = score;
        }
    }

    public long getScore()
    {
        return score;
    }

    public long getBestScore()
    {
        return bestScore;
    }

    private void loadData()
    {
        bestScore = PrefManager.instance.getLongValue(BEST_SCORE_PREF_NAME);
    }

    public void saveData()
    {
        PrefManager.instance.setLongValue(BEST_SCORE_PREF_NAME, bestScore);
    }
}
