/*
 * Keeps the crystal's life and the list of enemies attacking it. Start reads the life from
 * GameDataManager and the enemy tags from the tagged EnemyGenerator, so both must exist before it
 * runs. An object with one of those tags that enters the trigger is listed once and switched to
 * attack. attackedByEnemy lowers life, and once life reaches 0 it plays the player's dead
 * animation and ends the game.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's crystal at the bottom: enemies reaching its trigger attach and attack it, and the
/// game ends once its life runs out.
/// </summary>
public class Crystal : MonoBehaviour
{
	public List<GameObject> attachingEnemies = new List<GameObject>();
	public int currentLife;
	public UISlider lifeBar;
	public Player player;

	private int startLife;
	private string[] enemyTags;
	private bool isDead;

	void Start ()
	{
		startLife = GameDataManager.instance.crystalLife;
		currentLife = startLife;
		enemyTags = GameObject.FindGameObjectWithTag("EnemyGenerator").GetComponent<EnemyGenerator>().enemyTags;
		updateLifeBar();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		GameObject enemy = other.gameObject;
		// Duplicates are ignored, so an enemy that enters again is not told to attack a second
		// time.
		if(!isEnemyTag(enemy.tag) || attachingEnemies.Contains(enemy))
		{
			return;
		}
		attachingEnemies.Add(enemy);
		enemy.GetComponent<Enemy>().changeStateToAttack();
	}

	private bool isEnemyTag(string tag)
	{
		for(int i = 0; i < enemyTags.Length; i++)
		{
			if(enemyTags[i].Equals(tag))
			{
				return true;
			}
		}
		return false;
	}

	public void detachEnemy(GameObject enemy)
	{
		attachingEnemies.Remove(enemy);
	}

	public GameObject getTargetEnemy()
	{
		// Picks the first listed enemy that still exists and is active; destroyed or inactive ones
		// stay listed until detachEnemy removes them.
		for(int i = 0; i < attachingEnemies.Count; i++)
		{
			if(attachingEnemies[i] != null && attachingEnemies[i].activeSelf)
			{
				return attachingEnemies[i];
			}
		}
		return null;
	}

	public void attackedByEnemy(int damage)
	{
		if(isDead)
		{
			return;
		}
		currentLife -= damage;
		if(currentLife < 0)
		{
			currentLife = 0;
		}
		updateLifeBar();

		if(currentLife.Equals(0))
		{
			isDead = true;
			player.playDeadAnim();
			GameManager.instance.endGame();
		}
	}

	public float getLifePercentage()
	{
		// For example, 30 left of 120 gives 25.
		return currentLife * 100f / startLife;
	}

	private void updateLifeBar()
	{
		if(lifeBar != null)
		{
			lifeBar.value = (float)currentLife / startLife;
		}
	}
}
