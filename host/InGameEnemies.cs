// The InGame scene's enemy side: pools and prefabs, the generator and its timers, the
// draw order, thumbs, dead-particle souls and the line where magicians stop.
using System.Reflection;
using EZObjectPools;
using UnityEngine;

namespace Host
{
	public static class InGameEnemies
	{
		/// <summary>
		/// Layer numbers that InGameScene registers as "Collision" and "CollisionTwo". Enemies and
		/// the dummy use 8; enemy missiles, the magician stop line and the crystal use 9.
		/// </summary>
		public const int Collision = 8, CollisionTwo = 9;
		/// <summary>
		/// Order matters: EnemyGenerator receives the whole array, and the stop line reads Tags[3]
		/// as the magician tag and Tags[5] as the healer tag.
		/// </summary>
		public static readonly string[] Tags = {
			"EnemyPrimary", "EnemySpeed", "EnemyTanker", "EnemyMagician", "EnemyCommander", "EnemyHealer",
			"EnemyElemental", "EnemyPaladin", "EnemyDRAGON", "DummyEnemy"
		};

		// A TimeTicker as the inspector holds it (tickInterval is a serialized private field).
		public static TimeTicker Ticker(GameObject go, float interval, params EventDelegate[] onTick)
		{
			TimeTicker t = go.AddComponent<TimeTicker>();
			// Sets the private serialized field by reflection. If TimeTicker's field were renamed,
			// GetField would return null and SetValue would throw NullReferenceException.
			typeof(TimeTicker).GetField("tickInterval", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(t, interval);
			t.onTick = onTick;
			return t;
		}

		public static EZObjectPool Pool(string name, GameObject parent, int size)
		{
			EZObjectPool p = Make.Add<EZObjectPool>(name, parent);
			p.PoolName = name;
			p.PoolSize = size;
			// With AutoResize on, the given size is only the starting count for each pool.
			p.AutoResize = true;
			return p;
		}

		// An enemy prefab, built inactive under its pool: T with its fields, Move (down), sprite, hit-box
		// and buff renderers, animators, BuffManager, the HitBox child and a trigger box on the root.
		public static T Prefab<T>(EZObjectPool pool, string name, string tag, EnemyType type, float speed, float coolTime, string animPrefix) where T : Enemy
		{
			GameObject go = Make.Obj(name, pool.gameObject, false);
			// The inactive object becomes the pool's template, so copies start from it rather than
			// from a live enemy.
			pool.Template = go;
			go.tag = tag;
			go.layer = Collision;
			Move move = go.AddComponent<Move>();
			// speed and originSpeed start equal, and every enemy starts by walking straight down
			// toward the crystal.
			move.speed = move.originSpeed = speed;
			move.direction = Vector3.down;
			// A 1×1 trigger is the enemy's hit area on the Collision layer.
			Make.Box(go, 1f, 1f).isTrigger = true;
			T e = go.AddComponent<T>();
			e.enemyType = type;
			e.move = move;
			e.coolTime = coolTime;
			e.animPrefix = animPrefix;
			e.deadAnimPlayTime = 1f;
			e.iced = new Color(0.55f, 0.8f, 1f);
			e.poisoned = new Color(0.6f, 1f, 0.45f);
			GameObject body = Make.Obj("Sprite", go);
			e.sprite = body.AddComponent<SpriteRenderer>();
			// The animator sits on the Sprite child alongside the renderer it drives, not on the
			// root.
			e.animator = body.AddComponent<Animator>();
			e.hitBoxSprite = Make.Add<SpriteRenderer>("HitBox", go);
			GameObject buff = Make.Obj("Buff", go);
			e.buffSprite = buff.AddComponent<SpriteRenderer>();
			e.buffAnimator = buff.AddComponent<Animator>();
			// The BuffManager sits on the Buff child. Its icon child starts inactive, with one
			// named sprite for each buff kind.
			BuffManager bm = e.buffManager = buff.AddComponent<BuffManager>();
			bm.buff = Make.Obj("BuffIcon", buff, false);
			bm.buffSprite = bm.buff.AddComponent<SpriteRenderer>();
			bm.heist = new Sprite { name = "buff_heist" };
			bm.attack = new Sprite { name = "buff_attack" };
			bm.heal = new Sprite { name = "buff_heal" };
			e.deadParticleAnimator = Make.Add<Animator>("DeadParticle", go);
			return e;
		}

		// A pooled effect that hides itself after `after` seconds.
		static GameObject Effect(EZObjectPool pool, string name, float after)
		{
			GameObject go = Make.Obj(name, pool.gameObject, false);
			pool.Template = go;
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<SelfDeactivater>().after = after;
			return go;
		}

		public static EnemyGenerator Build(Camera uiCamera, GameObject healthBarRoot)
		{
			GameObject pools = Make.Obj("Pools");
			pools.tag = "PoolManager";
			PoolManager pm = pools.AddComponent<PoolManager>();
			pm.enemyPools = new EZObjectPool[13];
			// Pools 0–3 are the common enemies, 12 copies each to start.
			pm.enemyPools[0] = Pool("Pool0", pools, 12);
			Prefab<Enemy>(pm.enemyPools[0], "EnemyPrimary", Tags[0], EnemyType.PRIMARY, 1.2f, 2f, "primary");
			pm.enemyPools[1] = Pool("Pool1", pools, 12);
			Prefab<Enemy>(pm.enemyPools[1], "EnemySpeed", Tags[1], EnemyType.SPEED, 2.4f, 1.2f, "speed");
			pm.enemyPools[2] = Pool("Pool2", pools, 12);
			Prefab<Enemy>(pm.enemyPools[2], "EnemyTanker", Tags[2], EnemyType.TANKER, 0.7f, 3f, "tanker");
			pm.enemyPools[3] = Pool("Pool3", pools, 12);
			// The magician uses the Magician component but is typed PRIMARY.
			Prefab<Magician>(pm.enemyPools[3], "EnemyMagician", Tags[3], EnemyType.PRIMARY, 1f, 3f, "magician");
			// Fills enemyPools 4–12, which is why the array has 13 slots.
			InGameBosses.Build(pm.enemyPools, pools);
			pm.thumbPool = Pool("ThumbPool", pools, 10);
			// Thumbs stay 3 s and soul particles 1.5 s before each hides itself.
			Effect(pm.thumbPool, "Thumb", 3f);
			pm.deadParticlePool = Pool("DeadParticlePool", pools, 10);
			Effect(pm.deadParticlePool, "SoulParticle", 1.5f);

			EZObjectPool missiles = Pool("EnemyMagicParticlePool", pools, 8);
			// Tagged so it can be found by tag.
			missiles.gameObject.tag = "EnemyMagicParticlePool";
			GameObject missile = Make.Obj("MagicMissile", missiles.gameObject, false);
			missiles.Template = missile;
			// Missiles go on layer 9 with the crystal and fly down at speed 10, so they can reach
			// the crystal's trigger.
			missile.layer = CollisionTwo;
			Move mm = missile.AddComponent<Move>();
			mm.speed = mm.originSpeed = 10f;
			mm.direction = Vector3.down;
			Make.Box(missile, 0.5f, 0.5f).isTrigger = true;
			MagicMissile magic = missile.AddComponent<MagicMissile>();
			magic.move = mm;
			magic.animator = missile.AddComponent<Animator>();

			Make.Add<Orderer>("Orderer").gameObject.tag = "Orderer";
			ThumbGenerator thumbs = Make.Add<ThumbGenerator>("ThumbGenerator");
			thumbs.gameObject.tag = "ThumbGenerator";
			thumbs.sprites = new[] { new Sprite { name = "thumb_1" }, new Sprite { name = "thumb_2" }, new Sprite { name = "thumb_3" } };
			Make.Add<DeadParticleManager>("DeadParticleManager");

			MagicianMoveEnd line = Make.Add<MagicianMoveEnd>("MagicianMoveEnd");
			line.tagMagician = Tags[3];
			line.tagHealer = Tags[5];
			line.gameObject.layer = CollisionTwo;
			// A 12-wide bar at y 2 spans the field's whole x range of -6 to 6, on layer 9.
			line.transform.position = new Vector3(0f, 2f, 0f);
			Make.Box(line.gameObject, 12f, 0.5f).isTrigger = true;

			EnemyGenerator gen = Make.Add<EnemyGenerator>("EnemyGenerator");
			gen.gameObject.tag = "EnemyGenerator";
			gen.genFromX = -4.5f;
			// Spawn x runs from -4.5 to 4.5, which keeps new enemies 1.5 units inside each side
			// edge.
			gen.genToX = 4.5f;
			gen.enemyTags = Tags;
			gen.uiCamera = uiCamera;
			gen.enemyHealthBarRootTrans = healthBarRoot.transform;
			// Health bars are pooled 20 at a start and placed under the UI root passed in.
			gen.enemyHealthBarPools = Pool("HealthBarPool", pools, 20);
			GameObject bar = Make.Obj("HealthBar", gen.enemyHealthBarPools.gameObject, false);
			gen.enemyHealthBarPools.Template = bar;
			bar.AddComponent<UISlider>();
			bar.AddComponent<UIFollowTarget>();
			// Waves: one enemy every 0.4 s for sleepPerTick seconds of ticks, then 3 s of rest; the
			// booster lengthens the waves every 12 s.
			TimeTicker genTicker = Ticker(gen.gameObject, 0.4f, Make.Call(gen, "genEnemy"));
			genTicker.sleepPerTick = 0.4f;
			genTicker.sleepSec = 3f;
			GenBooster booster = Make.Add<GenBooster>("GenBooster");
			booster.target = genTicker;
			// The booster first raises the level 12 s after its ticker starts, then every 12 s.
			Ticker(booster.gameObject, 12f, Make.Call(booster, "goNextLevel")).startDelay = 12f;
			return gen;
		}
	}
}
