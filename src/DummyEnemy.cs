using UnityEngine;

/// <summary>
/// The tutorial target: loses health to spells and hides itself at 0.
/// </summary>
public class DummyEnemy : MonoBehaviour
{
	public int health = 100;

	public void attacked(int damage, int magicInstanceID = -1, float stunningSec = 0.0f, MagicType magicType = MagicType.DARK)
	{
		health -= damage;
		if(health <= 0)
		{
			health = 0;
			gameObject.SetActive(false);
		}
	}
}
