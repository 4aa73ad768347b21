/*
 * Keeps a running total for each named score: earnScore finds the entry by exact name, adds the
 * amount and has syncLabel redraw that entry's labels, which subclasses may override along with
 * save.
 */
using UnityEngine;

/// <summary>
/// Named scores of a round, each shown on its labels; subclasses format the labels and save.
/// </summary>
public abstract class ResultCollector : MonoBehaviour
{
	[System.Serializable]
	public class Score
	{
		public string name;
		public int score;
		public UILabel[] labels;
	}

	public Score[] scores;

	public void earnScore(string name, int amount)
	{
		int index = indexOf(name);
		// An unknown name changes nothing, and getScore reads it as 0.
		if(index.Equals(-1))
		{
			return;
		}
		scores[index].score += amount;
		syncLabel(scores[index].labels, scores[index].score, index);
	}

	public int getScore(string name)
	{
		int index = indexOf(name);
		return index.Equals(-1) ? 0 : scores[index].score;
	}

	private int indexOf(string name)
	{
		for(int i = 0; i < scores.Length; i++)
		{
			if(scores[i].name.Equals(name))
			{
				return i;
			}
		}
		return -1;
	}

	public virtual void syncLabel(UILabel[] labels, int currentScore, int scoreID)
	{
		// Needs at least one label; only the first one shows the total.
		labels[0].text = currentScore.ToString();
	}

	public virtual void save()
	{
	}
}
