// The InGame scene's spell objects, Player.allMagicList by spell index, as the scene held
// them: each spell (inactive until its slot is pressed, tag Magic, charged full) with the fields its
// class reads: shape sprites, targeting tweens, an effect child and a trigger sized and placed as its
// area. The spells one by one are in InGameSpellList.cs; the helpers they share are here.
using System.Reflection;
using DG.Tweening;
using UnityEngine;

namespace Host
{
	public static partial class InGameSpells
	{
		const float Start = -2.24f;                                 // the line arrows fly up from
		static readonly Vector3 Park = new Vector3(0f, 30f, 0f);    // where a target marker waits with no enemy

		public static GameObject[] Build(GameObject parent)
		{
			GameObject[] list = new GameObject[GameData.SpellNames.Length];
			Player player = Shell.Find("Player", false).GetComponent<Player>();
			Crystal crystal = Shell.Find("Crystal", false).GetComponent<Crystal>();

			// Explosion: a circle over the crystal's front that grows while the slot is held.
			ExplosionMagic ex = Area<ExplosionMagic>(parent, 0, 0f, -1f, 4f, 4f, 0.6f, 1.7f, 1.2f, 0.5f, 0.3f);
			ex.effect.name = "ExplosionEffect";
			ex.effectParticle = Particle(ex);
			list[0] = ex.gameObject;
			BuildOthers(list, parent, player, crystal);
			return list;
		}

		static GameObject Obj(string name, GameObject parent, float x, float y, bool active = false)
		{
			GameObject go = Make.Obj(name, parent, active);
			go.tag = "Magic";
			go.layer = InGameEnemies.CollisionTwo;
			go.transform.position = new Vector3(x, y, 0f);
			return go;
		}

		static string Name(int index) { return GameData.SpellNames[index].Replace(" ", ""); }

		// The spell's class on go, charged full, with a shape sprite and an inactive effect child; w > 0
		// gives it its area as a trigger. Targeting: the tween the caller puts in targetingAnims.
		static T Spell<T>(GameObject go, int index, float w, float h, float duration) where T : Magic
		{
			if (w > 0f) Make.Box(go, w, h).isTrigger = true;
			T m = go.AddComponent<T>();
			m.coolTime = m.currentCharge = GameDataManager.instance.magicInfos[index].coolTime;
			m.duration = duration;
			m.shape = new[] { Make.Add<SpriteRenderer>("Shape", go) };
			m.targetingAnims = new UITweener[0];
			m.effect = Make.Obj("Effect", go, false);
			return m;
		}

		// A scale tween on t's object for targeting: the area grows from `from` to `to` while the slot is held.
		static TweenScale Grow(Component t, Vector3 from, Vector3 to, float seconds)
		{
			TweenScale grow = t.gameObject.AddComponent<TweenScale>();
			grow.from = from;
			grow.to = to;
			grow.duration = seconds;
			grow.enabled = false;
			t.transform.localScale = from;
			return grow;
		}

		static Vector3 Scale(float s) { return new Vector3(s, s, 1f); }

		// An area spell at (x, y): a w×h trigger whose scale grows from s0 to s1 in 2 s while aimed.
		static T Area<T>(GameObject parent, int index, float x, float y, float w, float h, float s0, float s1, float duration, float colliderDuration, float shake = 0.8f, string name = null) where T : ShapeMagic
		{
			T m = Spell<T>(Obj(name ?? Name(index), parent, x, y), index, w, h, duration);
			m.targetingAnims = new UITweener[] { Grow(m, Scale(s0), Scale(s1), 2f) };
			m.colliderDuration = colliderDuration;
			m.effectSound = GameData.SpellSounds[index];
			m.cameraShakeSec = shake;
			return m;
		}

		// A one-target spell: its ObjectListTraversal comes first (the spell's OnEnable restarts it), a
		// size×size trigger around the marker, whose shape pulses while it aims.
		static T Target<T>(GameObject parent, int index, float size, float duration, string name = null, int startIndex = 0) where T : OneTargetSwitchingMagic
		{
			GameObject go = Obj(name ?? Name(index), parent, Park.x, Park.y);
			ObjectListTraversal traversal = go.AddComponent<ObjectListTraversal>();
			traversal.posIfNoTarget = Park;
			traversal.startIndex = startIndex;
			T m = Spell<T>(go, index, size, size, duration);
			m.enemyTraversal = traversal;
			m.targetingAnims = new UITweener[] { Grow(m.shape[0], Scale(0.8f), Vector3.one, 0.3f) };
			return m;
		}

		static ParticleSystem Particle(Magic m)
		{
			return m.effect.AddComponent<ParticleSystem>();
		}

		// The DOTween path that moves the circle while aiming (play state only here).
		static DOTweenVisualManager Path(Magic m)
		{
			return m.gameObject.AddComponent<DOTweenVisualManager>();
		}

		// The circle's inner tweens, paused when the spell fires.
		static DoTweenReseter Reseter(Magic m)
		{
			return Make.Reseter<DoTweenReseter>(Make.Obj("CircleTweens", m.gameObject));
		}
	}
}
