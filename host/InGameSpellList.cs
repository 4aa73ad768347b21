// The InGame spells 1..21 one by one (indices and names as GameData's MagicInfo list), with the
// inspector values their classes read. Areas sit over the crystal's front, where the enemies gather.
using UnityEngine;

namespace Host
{
	public static partial class InGameSpells
	{
		static void BuildOthers(GameObject[] list, GameObject parent, Player player, Crystal crystal)
		{
			list[1] = Area<WaterShowerMagic>(parent, 1, 0f, 0f, 4f, 4f, 0.8f, 1.6f, 4f, 4f, 0f).gameObject;

			PoisonStrikeMagic strike = Area<PoisonStrikeMagic>(parent, 2, 0f, -1f, 5f, 5f, 1f, 1f, 2.5f, 1f);
			strike.pathTween = Path(strike);
			list[2] = strike.gameObject;

			LightningStormMagic storm = Area<LightningStormMagic>(parent, 3, 0f, 0f, 4f, 4f, 0.8f, 1.6f, 3f, 2f);
			storm.Icon = Make.Sprite("LightningStormIcon", storm.gameObject, "ui_icon_lightning_storm").gameObject;
			storm.Icon.SetActive(false);
			list[3] = storm.gameObject;

			list[4] = Area<SnowStormMagic>(parent, 4, 0f, 0f, 4f, 4f, 0.8f, 1.7f, 4f, 4f, 0f).gameObject;
			list[5] = Target<DeathMagic>(parent, 5, 1f, 1.5f).gameObject;

			IceBreathMagic breath = Area<IceBreathMagic>(parent, 6, 0f, -1f, 4f, 5f, 1.1f, 1.1f, 2.5f, 1.5f);
			breath.effectParticle = Particle(breath);
			breath.pathTween = Path(breath);
			breath.anotherTween = Reseter(breath);
			list[6] = breath.gameObject;

			PoisonSpearMagic spear = Arrow<PoisonSpearMagic>(parent, 7, 2f, 2.6f);
			spear.effectTrans = spear.effect.transform;
			spear.tailRender = new[] { Make.Obj("Tail", spear.gameObject, false), Make.Obj("TailGlow", spear.gameObject, false) };
			spear.move.from = new Vector3(0f, Start, 0f);
			spear.move.to = new Vector3(0f, 40f, 0f);
			list[7] = spear.gameObject;

			list[8] = Area<IceBlastMagic>(parent, 8, 0f, -1f, 4f, 4f, 0.6f, 1.5f, 2f, 1f).gameObject;

			DarkSphereMagic sphere = Arrow<DarkSphereMagic>(parent, 9, 3f, 3.6f);
			sphere.tailRender = new GameObject[0];
			list[9] = sphere.gameObject;

			DoubleMeteoMagic meteo = Group<DoubleMeteoMagic>(parent, 10, 2.5f);
			meteo.effectSound = GameData.SpellSounds[10];
			meteo.singleShapeMagics = new Magic[] { Meteor(meteo, "Meteor1", -1.5f, -0.5f), Meteor(meteo, "Meteor2", 1.5f, -0.5f) };
			list[10] = meteo.gameObject;

			PoisonCloudMagic cloud = Group<PoisonCloudMagic>(parent, 11, 4.5f);
			cloud.effectSound = GameData.SpellSounds[11];
			cloud.singleShapeMagics = new Magic[] { Cloud(cloud, "Cloud1", -3f, 1f), Cloud(cloud, "Cloud2", 0f, -1f), Cloud(cloud, "Cloud3", 3f, 1f) };
			list[11] = cloud.gameObject;

			// Thunder Bolt: three bolts on the next three enemies of the list, fired 0.3 s apart.
			MultiTargetSwitchingMagic thunder = Group<MultiTargetSwitchingMagic>(parent, 12, 2f);
			thunder.firePeriod = 0.3f;
			thunder.singleTargetMagics = new OneTargetSwitchingMagic[3];
			for (int i = 0; i < 3; i++) {
				ThunderBoltMagic bolt = Target<ThunderBoltMagic>(thunder.gameObject, 12, 1f, 0.8f, "Bolt" + (i + 1), i);
				bolt.gameObject.SetActive(true);
				bolt.cameraShakeSec = 0f;
				thunder.singleTargetMagics[i] = bolt;
			}
			thunder.objTraversal = thunder.singleTargetMagics[0].enemyTraversal;
			list[12] = thunder.gameObject;

			// Frozen Spike: the ice holder around the target collects the enemies its splash strikes.
			FrozenSpikeMagic spike = Target<FrozenSpikeMagic>(parent, 13, 1f, 1.5f);
			GameObject holder = Obj("IceHolder", spike.gameObject, Park.x, Park.y, true);
			Make.Box(holder, 3f, 3f).isTrigger = true;
			spike.splashDamager = holder.AddComponent<IceHolderMagic>();
			list[13] = spike.gameObject;

			// Black Hole: aims with its shape only, so its inspector scale sets the area and the particle size.
			BlackHoleMagic hole = Area<BlackHoleMagic>(parent, 14, 0f, 0f, 2.5f, 2.5f, 2f, 2f, 4f, 4f);
			hole.blackHolePos = new Vector3(0f, 0f, 2f);
			hole.during = 1f;
			hole.effectParticle = Particle(hole);
			list[14] = hole.gameObject;

			list[15] = Area<HellFireMagic>(parent, 15, 0f, -1f, 4f, 4f, 0.8f, 1.6f, 4f, 3f).gameObject;

			// Dragon Slave: a beam 2 wide from below the player straight up.
			DragonSlaveMagic dragon = Hold<DragonSlaveMagic>(parent, 16, 0f, -1.75f, 3f);
			dragon.transform.localScale = new Vector3(2f, 1f, 1f);
			dragon.hitBox.offset = new Vector2(0f, 15f);
			dragon.dragonSlaveEffect = Beam(dragon.effect);
			list[16] = dragon.gameObject;

			// Hand of GOD: its hit box follows the hand's sprite, which grows while the slot is held.
			HandOfGodMagic hand = Hold<HandOfGodMagic>(parent, 17, 0f, -0.5f, 3.5f);
			hand.colliderDuration = 1.5f;
			hand.stunnigTime = 1f;
			hand.hitBoxSprite = hand.shape[0];
			hand.targetingAnims = new UITweener[] { Grow(hand.hitBoxSprite, Vector3.one, Scale(1.6f), 6f) };
			hand.subEffectOne = Make.Obj("SubEffect1", hand.effect, false);
			hand.subEffectTwo = Make.Obj("SubEffect2", hand.effect, false);
			hand.subEffectThree = Make.Obj("SubEffect3", hand.effect, false);
			list[17] = hand.gameObject;

			AbyssalVoid abyss = Target<AbyssalVoid>(parent, 18, 2f, 2f);
			abyss.collider = abyss.GetComponent<BoxCollider2D>();
			abyss.stunnigTime = 3f;
			list[18] = abyss.gameObject;

			// Wind Force: a band across the field, deeper the longer the slot is held.
			WindForceMagic wind = Area<WindForceMagic>(parent, 19, 0f, 0f, 12f, 6f, 1f, 1f, 2f, 1f);
			((TweenScale)wind.targetingAnims[0]).from = wind.transform.localScale = new Vector3(1f, 0.4f, 1f);
			list[19] = wind.gameObject;

			EarthQuakeMagic quake = Area<EarthQuakeMagic>(parent, 20, 0f, 1f, 12f, 12f, 1f, 1f, 2f, 2f);
			quake.stunnigTime = 2f;
			list[20] = quake.gameObject;

			// Eternal Blade: the whole field, after the spell and fire animations.
			EternalBladeMagic blade = Area<EternalBladeMagic>(parent, 21, 0f, 1f, 12f, 22f, 1f, 1f, 4f, 1f);
			blade.effectSound = "";
			blade.player = player;
			blade.crystal = crystal;
			blade.spellAnimator = Animation("EternalBladeSpell", blade.gameObject, "eternal_blade_spell");
			blade.fireAnimator = Animation("EternalBladeFire", blade.gameObject, "eternal_blade_fire");
			blade.blinkAnim = Make.Obj("Blink", blade.effect, false);
			list[21] = blade.gameObject;
		}

		// An arrow: it waits on the start line and its TweenPosition flies it up the field in 3 s.
		static T Arrow<T>(GameObject parent, int index, float w, float h) where T : ArrowMagic
		{
			T m = Spell<T>(Obj(Name(index), parent, 0f, Start), index, w, h, 3f);
			m.targetingAnims = new UITweener[] { Grow(m.shape[0], Scale(0.8f), Vector3.one, 0.3f) };
			m.effect.SetActive(true);
			m.effectSound = GameData.SpellSounds[index];
			m.move = m.gameObject.AddComponent<TweenPosition>();
			m.move.duration = 3f;
			m.move.enabled = false;
			return m;
		}

		// A spell made of child spells: no area and no Awake of its own, so its charge is set here.
		static T Group<T>(GameObject parent, int index, float duration) where T : Magic
		{
			T m = Obj(Name(index), parent, 0f, 0f).AddComponent<T>();
			m.coolTime = m.currentCharge = GameDataManager.instance.magicInfos[index].coolTime;
			m.duration = duration;
			m.shape = new SpriteRenderer[0];
			m.targetingAnims = new UITweener[0];
			return m;
		}

		static MeteoMagic Meteor(Magic group, string name, float x, float y)
		{
			MeteoMagic m = Area<MeteoMagic>(group.gameObject, 10, x, y, 3f, 3f, 1f, 1f, 2f, 2f, 0.8f, name);
			m.gameObject.SetActive(true);
			m.effectSound = "";
			m.pathTween = Path(m);
			m.anotherTween = Reseter(m);
			return m;
		}

		static PoisonCloudMagicElement Cloud(Magic group, string name, float x, float y)
		{
			PoisonCloudMagicElement m = Area<PoisonCloudMagicElement>(group.gameObject, 11, x, y, 3.5f, 3.5f, 1f, 1f, 4f, 4f, 0f, name);
			m.gameObject.SetActive(true);
			m.effectSound = "";
			return m;
		}

		// A hold-and-shoot spell: its hit box, the hold effect, and the ticker counting the hold in seconds.
		static T Hold<T>(GameObject parent, int index, float x, float y, float duration) where T : HoldAndShotMagic
		{
			GameObject go = Obj(Name(index), parent, x, y);
			T m = Spell<T>(go, index, 1f, 1f, duration);
			m.targetingAnims = new UITweener[] { Grow(m.shape[0], Scale(0.8f), Vector3.one, 0.3f) };
			m.audioEffect = GameData.SpellSounds[index];
			m.holdEffect = Make.Obj("HoldEffect", go, false);
			m.tickInterval = 0.1f;
			m.holdTicker = InGameEnemies.Ticker(go, 0.1f, Make.Call(m, "onHoldTick"));
			BoxCollider2D box = go.GetComponent<BoxCollider2D>();
			if (m is DragonSlaveMagic) (m as DragonSlaveMagic).hitBox = box;
			else (m as HandOfGodMagic).hitBox = box;
			return m;
		}

		// The dragon's beam: a red and a black line from below the player straight up.
		static DragonSlaveEffect Beam(GameObject effect)
		{
			DragonSlaveEffect e = effect.AddComponent<DragonSlaveEffect>();
			e.beamRed = Make.Obj("BeamRed", effect);
			e.lineRed = e.beamRed.AddComponent<LineRenderer>();
			e.beamRedStart = Make.Obj("BeamRedStart", effect);
			e.beamRedEnd = Make.Obj("BeamRedEnd", effect);
			e.beamBlack = Make.Obj("BeamBlack", effect);
			e.lineBlack = e.beamBlack.AddComponent<LineRenderer>();
			e.beamBlackStart = Make.Obj("BeamBlackStart", effect);
			e.beamBlackEnd = Make.Obj("BeamBlackEnd", effect);
			e.beamLineRendererPrefab = new[] { e.beamRed, e.beamBlack };
			e.beamStartPrefab = new[] { e.beamRedStart, e.beamBlackStart };
			e.beamEndPrefab = new[] { e.beamRedEnd, e.beamBlackEnd };
			return e;
		}

		static UISpriteAnimation Animation(string name, GameObject parent, string sprite)
		{
			UISprite s = Make.Sprite(name, parent, sprite);
			s.gameObject.SetActive(false);
			return s.gameObject.AddComponent<UISpriteAnimation>();
		}
	}
}
