/*
 * Keeps a list of enemy-tagged objects inside its trigger, adding them on enter and removing them
 * on exit. Subclasses override fireMagic to act on that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SplashDamager : MonoBehaviour
{
	private string[] 		enemyTags;

	[HideInInspector]
	public List<GameObject> targets = new List<GameObject>();

	void Awake()
	{
		initOnAwake();
	}
	
	public void initOnAwake()
	{
		// Needs an object tagged EnemyGenerator in the scene at Awake.
		enemyTags = GameObject.FindGameObjectWithTag("EnemyGenerator").GetComponent<EnemyGenerator>().enemyTags;
	}

	public virtual void fireMagic(int damage, float stunSec)
	{

	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		for (int i=0; i<enemyTags.Length; ++i)
		{
			if (other.CompareTag(enemyTags[i]))
			{
				targets.Add(other.gameObject);
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		for (int i=0; i<enemyTags.Length; ++i)
		{
			if (other.CompareTag(enemyTags[i]))
			{
				// Removes one entry per matching tag, mirroring the adds above.
				targets.Remove(other.gameObject);
			}
		}
	}
}
