// The InGame scene's boss pools 4-12 (DESIGN §4). Until the bosses issue builds their prefabs, each
// pool holds a primary-like enemy with the boss's tag, so boss waves spawn, walk and can be killed.
using EZObjectPools;
using UnityEngine;

namespace Host
{
	public static class InGameBosses
	{
		public static void Build(EZObjectPool[] pools, GameObject parent)
		{
			string[] tags = { "EnemyCommander", "EnemyHealer", "EnemyElemental", "EnemyElemental", "EnemyElemental", "EnemyPaladin", "EnemyDRAGON", "EnemyCommander", "EnemyCommander" };
			for (int i = 4; i <= 12; i++) {
				pools[i] = InGameEnemies.Pool("Pool" + i, parent, 2);
				InGameEnemies.Prefab<Enemy>(pools[i], "Boss" + i, tags[i - 4], EnemyType.PRIMARY, 1f, 2f, "primary");
			}
		}
	}
}
