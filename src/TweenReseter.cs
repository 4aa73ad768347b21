using DG.Tweening;

/// <summary>
/// DoTweenReseter that can also play its tweens backwards and rewind them.
/// </summary>
public class TweenReseter : DoTweenReseter
{
	public void playReverse()
	{
		for (int i = 0; i < tweens.Length; i++)
		{
			tweens[i].DOPlayBackwards();
		}
	}

	public void resetToBegining()
	{
		for (int i = 0; i < tweens.Length; i++)
		{
			tweens[i].DORewind();
		}
	}
}
