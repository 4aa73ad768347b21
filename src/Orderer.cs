using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each frame draws the enemies nearer the bottom over the ones behind them.
/// </summary>
public class Orderer : MonoBehaviour
{
	public class EnemyOrder
	{
		public int enemyID;
		public Transform enemyTrans;
		public SpriteRenderer sprite;
	}

	public List<EnemyOrder> enemyOrderList = new List<EnemyOrder>();
	public int baseOrder = 0;

	void Update ()
	{
		enemyOrderList.Sort(compare);
		for(int i = 0; i < enemyOrderList.Count; i++)
		{
			enemyOrderList[i].sprite.sortingOrder = baseOrder + enemyOrderList.Count - i;
		}
	}

	// Ascending y: the lowest enemy comes first and gets the highest order.
	private int compare(EnemyOrder x, EnemyOrder y)
	{
		return x.enemyTrans.position.y.CompareTo(y.enemyTrans.position.y);
	}
}
