// The InGame scene's spell objects, Player.allMagicList by spell index (DESIGN §4). Explosion (0) is
// complete; the other 21 are inactive placeholders of their class until the spells issue builds them.
using System;
using UnityEngine;

namespace Host
{
	public static class InGameSpells
	{
		static readonly Type[] Classes = {
			typeof(ExplosionMagic), typeof(WaterShowerMagic), typeof(PoisonStrikeMagic), typeof(LightningStormMagic),
			typeof(SnowStormMagic), typeof(DeathMagic), typeof(IceBreathMagic), typeof(PoisonSpearMagic), typeof(IceBlastMagic),
			typeof(DarkSphereMagic), typeof(DoubleMeteoMagic), typeof(PoisonCloudMagic), typeof(ThunderBoltMagic),
			typeof(FrozenSpikeMagic), typeof(BlackHoleMagic), typeof(HellFireMagic), typeof(DragonSlaveMagic),
			typeof(HandOfGodMagic), typeof(AbyssalVoid), typeof(WindForceMagic), typeof(EarthQuakeMagic), typeof(EternalBladeMagic)
		};

		// A spell object (inactive, tag Magic) of the class for index, charged full as the scene holds it.
		public static Magic Spell(GameObject parent, int index)
		{
			GameObject go = Make.Obj(GameData.SpellNames[index].Replace(" ", ""), parent, false);
			go.tag = "Magic";
			go.layer = InGameEnemies.CollisionTwo;
			Magic m = (Magic)go.AddComponent(Classes[index]);
			m.coolTime = m.currentCharge = GameDataManager.instance.magicInfos[index].coolTime;
			m.shape = new SpriteRenderer[0];
			m.targetingAnims = new UITweener[0];
			return m;
		}

		public static GameObject[] Build(GameObject parent)
		{
			GameObject[] list = new GameObject[Classes.Length];
			for (int i = 1; i < list.Length; i++) list[i] = Spell(parent, i).gameObject;

			// Explosion: a circle over the crystal's front that grows while the slot is held.
			ExplosionMagic ex = (ExplosionMagic)Spell(parent, 0);
			list[0] = ex.gameObject;
			ex.transform.position = new Vector3(0f, -1f, 0f);
			ex.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
			Make.Box(ex.gameObject, 4f, 4f).isTrigger = true;
			ex.shape = new[] { Make.Add<SpriteRenderer>("Shape", ex.gameObject) };
			TweenScale grow = ex.gameObject.AddComponent<TweenScale>();
			grow.from = ex.transform.localScale;
			grow.to = new Vector3(1.7f, 1.7f, 1f);
			grow.duration = 2f;
			ex.targetingAnims = new UITweener[] { grow };
			ex.effect = Make.Obj("ExplosionEffect", ex.gameObject, false);
			ex.effectParticle = ex.effect.AddComponent<ParticleSystem>();
			ex.effectSound = "explosion";
			ex.duration = 1.2f;
			ex.colliderDuration = 0.5f;
			ex.cameraShakeSec = 0.3f;
			return list;
		}
	}
}
