// The InGame scene's boss pools 4-12: commanders, healer, elementals, paladin and dragon,
// EnemyType BOSS, with the fields their classes read and the timers that make commanders and healers cast.
using EZObjectPools;
using UnityEngine;

namespace Host
{
	public static class InGameBosses
	{
		public static void Build(EZObjectPool[] pools, GameObject parent)
		{
			pools[4] = Commander(parent, 4, "CommanderMoveUp", BuffType.MOVE_UP);
			pools[5] = Pool(parent, 5);
			Healer healer = Boss<Healer>(pools[5], "Healer", "EnemyHealer", 0.9f, 3f, "healer");
			healer.buffSpellTime = 1.5f;
			healer.buffDuration = 4f;
			InGameEnemies.Ticker(healer.gameObject, 7f, Make.Call(healer, "addBuffToEnemy")).startDelay = 5f;
			pools[6] = Elemental(parent, 6, "FireElemental", MagicType.FIRE, "fireElemental");
			pools[7] = Elemental(parent, 7, "ThunderElemental", MagicType.LIGHTNING, "thunderElemental");
			pools[8] = Elemental(parent, 8, "WaterElemental", MagicType.WATER, "waterElemental");
			pools[9] = Pool(parent, 9);
			Boss<Paladin>(pools[9], "Paladin", "EnemyPaladin", 0.7f, 2.5f, "paladin").defenceAnimSec = 1f;
			pools[10] = Pool(parent, 10);
			Dragon dragon = Boss<Dragon>(pools[10], "Dragon", "EnemyDRAGON", 0.6f, 3f, "dragon");
			dragon.breathGatheringSec = 5;
			dragon.breath = Make.Obj("Breath", dragon.gameObject, false);
			dragon.breath.AddComponent<SpriteRenderer>();
			dragon.breath.AddComponent<SelfDeactivater>().after = 1f;
			dragon.GetComponent<BoxCollider2D>().size = new Vector2(3f, 2f);
			pools[11] = Commander(parent, 11, "CommanderDamageUp", BuffType.DAMAGE_UP);
			pools[12] = Commander(parent, 12, "CommanderBoth", BuffType.DAMAGE_MOVE_UP);
		}

		static EZObjectPool Pool(GameObject parent, int i)
		{
			return InGameEnemies.Pool("Pool" + i, parent, 1);
		}

		// A boss prefab; it sits active under an inactive holder as a prefab asset does, so each pooled copy
		// wakes (Awake, OnEnable) when the pool instantiates it and its next enable is its spawn.
		static T Boss<T>(EZObjectPool pool, string name, string tag, float speed, float coolTime, string animPrefix) where T : Enemy
		{
			T e = InGameEnemies.Prefab<T>(pool, name, tag, EnemyType.BOSS, speed, coolTime, animPrefix);
			e.transform.parent = Make.Obj("Prefab", pool.gameObject, false).transform;
			e.gameObject.SetActive(true);
			return e;
		}

		static EZObjectPool Commander(GameObject parent, int i, string name, BuffType type)
		{
			EZObjectPool pool = Pool(parent, i);
			Commander c = Boss<Commander>(pool, name, "EnemyCommander", 0.9f, 2.5f, "commander");
			c.buffType = type;
			c.buffSpellTime = 1.5f;
			c.buffDuration = 5f;
			c.buffFastRate = 1.6f;
			c.buffDamageUpRate = 1.5f;
			InGameEnemies.Ticker(c.gameObject, 8f, Make.Call(c, "addBuffToEnemy")).startDelay = 4f;
			return pool;
		}

		static EZObjectPool Elemental(GameObject parent, int i, string name, MagicType element, string animPrefix)
		{
			EZObjectPool pool = Pool(parent, i);
			Elemental e = Boss<Elemental>(pool, name, "EnemyElemental", 0.8f, 2.5f, animPrefix);
			e.elementType = element;
			e.defenceAnimSec = 1f;
			return pool;
		}
	}
}
