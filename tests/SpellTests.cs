/*
 * Tests each spell family cast from InGame slots, then their numeric rules. InGame sets owned
 * spells and slots, jumps StageManager to night 50, loads InGame directly and sets maxEnemy to 0,
 * so only enemies made by Spawn exist. Spawn calls the generator's private pooling method by
 * reflection and pins the enemy in place. Lost reads the private currentHealth by reflection to
 * give damage taken, so asserts compare against multiples of a spell's damagePerTick.
 */
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The spells cast from the slots of the InGame scene, one test per family, then their rules.
	public class SpellTests
	{
		// InGame at night 50 (enemies with thousands of health) with the given spells owned and
		// slotted from slot1, the tutorial done, no enemies but the test's, the night started.
		static Game InGame(params int[] spells)
		{
			Game g = new Game().Run("wait 1");
			PrefManager p = PrefManager.instance;
			p.setIntValue("didVisualGuide", 9);
			for (int i = 0; i < spells.Length; i++) {
				// Spell index k is owned through pref magic(k + 1), and slot n holds the spell
				// index itself.
				p.setIntValue("magic" + (spells[i] + 1), 1);
				p.setIntValue("slot" + (i + 1), spells[i]);
			}
			StageManager.instance.CurrentStage = 50;
			Application.LoadLevel("InGame");
			g.Run("wait 0.1");
			// Set 0.1 s after the load, before any enemy spawns. The 3.5 s wait then lets the
			// night begin.
			Gen.maxEnemy = 0;
			return g.Run("wait 3.5");
		}

		static EnemyGenerator Gen { get { return GameObject.FindWithTag("EnemyGenerator").GetComponent<EnemyGenerator>(); } }

		// An enemy of pool `kind` (4: a boss) standing still at (x, y).
		static Enemy Spawn(int kind, float x, float y)
		{
			// The private method takes the pool kind and x; y and z are then set directly.
			typeof(EnemyGenerator).GetMethod("poolingEnemyAndHealthBar", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Gen, new object[] { kind, x });
			Enemy e = Gen.enemyMatchUI[Gen.enemyMatchUI.Count - 1].enemy;
			e.transform.position = new Vector3(x, y, 2f);
			// With both speeds at 0 the enemy does not walk, so hits depend only on where it was
			// placed.
			e.move.speed = e.move.originSpeed = 0f;
			return e;
		}

		/// <summary>
		/// 0 for an unharmed enemy, and health once it is killed (used as the kill check, e.g.
		/// a.health == Lost(a)).
		/// </summary>
		static int Lost(Enemy e) { return e.health - (int)typeof(Enemy).GetField("currentHealth", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(e); }
		static T Get<T>(string name) where T : Component { return Shell.Find(name, false).GetComponent<T>(); }
		static Player Player { get { return Get<Player>("Player"); } }
		static string Played { get { return SoundManager.instance.effectAudioSource.lastPlayed.name; } }
		/// <summary>
		/// Adds a full cooldown, which fills the charge because charge caps at coolTime.
		/// </summary>
		static void Refill(Magic m) { m.charge(m.coolTime); }

		[Fact]
		public void SlotChargesTargetsFiresAndCancels()
		{
			Game g = InGame(0, 1);
			Enemy e = Spawn(0, 0f, -1f);
			ExplosionMagic ex = Get<ExplosionMagic>("Explosion");
			g.Run("press Slot1", "wait 1");
			// While Slot1 is held, the aiming shape is active and grows past scale 1, and nothing
			// is hit yet.
			Assert.True(ex.gameObject.activeSelf && ex.shape[0].enabled && ex.transform.localScale.x > 1f);
			Assert.Equal(0, Lost(e));
			g.Run("release Slot1", "wait 0.3");
			Assert.True(ex.effect.activeSelf);
			Assert.False(Player.magicButton[0].isEnabled);
			// Releasing casts: every hit is a whole number of ticks, the button is disabled, and
			// charge restarts from 0, reaching 0.25–0.35 after 0.3 s.
			Assert.True(Lost(e) > 0 && Lost(e) % ex.damagePerTick == 0);
			Assert.InRange(ex.currentCharge, 0.25f, 0.35f);
			g.Run("wait 1");
			Assert.False(ex.gameObject.activeSelf);
			g.Run("press Slot1");
			// Pressing during the cooldown shows the Charging toast and plays inputWrong.
			Assert.Contains("ToastLabel: \"Charging..\"", g.Look());
			Assert.Equal("inputWrong", Played);
			g.Run("release Slot1");
			// Polls in 0.02 s steps, up to 6 s, until the button comes back, then expects the
			// chargeComplete sound and a full charge.
			for (int i = 0; i < 300 && !Player.magicButton[0].isEnabled; i++) g.Run("wait 0.02");
			Assert.True(Player.magicButton[0].isEnabled);
			Assert.Equal("chargeComplete", Played);
			Assert.Equal(1f, ex.getChargeRate());

			Magic water = Get<Magic>("WaterShower");
			int lost = Lost(e);
			// Cancelling mid-aim casts nothing: the enemy loses no more health and the charge
			// stays full.
			g.Run("press Slot2", "wait 0.5", "tap CancelSpell", "wait 1");
			Assert.Contains("ToastLabel: \"Cancel..\"", g.Look());
			Assert.False(water.gameObject.activeSelf);
			Assert.Equal(lost, Lost(e));
			Assert.Equal(1f, water.getChargeRate());
			// From full, −3 then +2 leaves coolTime − 1; +100 is capped at coolTime.
			water.charge(-3f);
			water.charge(2f);
			Assert.Equal(water.coolTime - 1f, water.currentCharge);
			water.charge(100f);
			Assert.Equal(water.coolTime, water.currentCharge);
		}

		[Fact]
		public void AreaHitsWhatIsInsideOncePerTickWhileTheColliderIsOn()
		{
			Game g = InGame(15);
			// a at (0, −1) and b at (2.5, 0.5) are inside the area, and outside at (5, 6) is not.
			Enemy a = Spawn(2, 0f, -1f), b = Spawn(2, 2.5f, 0.5f), outside = Spawn(2, 5f, 6f);
			ShapeMagic fire = Get<ShapeMagic>("HellFire");
			g.Run("press Slot1", "wait 2", "release Slot1", "wait 1");
			// A 2 s hold plus 1 s after release gives 11 ticks on each enemy inside.
			Assert.Equal(11 * fire.damagePerTick, Lost(a));
			Assert.Equal(Lost(a), Lost(b));
			Assert.Equal(0, Lost(outside));
			g.Run("wait 2.2");
			// An enemy spawned 3.2 s after release takes nothing, because the collider is off. a
			// ends at 30 ticks, and the object turns inactive by 3.7 s.
			Enemy late = Spawn(2, 0f, 0f);
			g.Run("wait 0.5");
			Assert.Equal(0, Lost(late));
			Assert.Equal(30 * fire.damagePerTick, Lost(a));
			g.Run("wait 0.5");
			Assert.False(fire.gameObject.activeSelf);
		}

		[Fact]
		public void ArrowFliesUpTheFieldAndHitsWhatIsOnItsPath()
		{
			Game g = InGame(9, 7);
			Enemy path = Spawn(2, 0.5f, 3f), aside = Spawn(2, 3f, 3f);
			DarkSphereMagic sphere = Get<DarkSphereMagic>("DarkSphere");
			g.Run("press Slot1", "release Slot1", "wait 1");
			// The sphere flies up the field and hits the enemy on its path at x 0.5 three or four
			// whole ticks, but not the one at x 3. It ends inactive at y 40.
			Assert.True(sphere.transform.position.y > 6f);
			Assert.InRange(Lost(path) / sphere.damagePerTick, 3, 4);
			Assert.Equal(0, Lost(path) % sphere.damagePerTick);
			Assert.Equal(0, Lost(aside));
			g.Run("wait 2");
			Assert.False(sphere.gameObject.activeSelf);
			Assert.Equal(40f, sphere.transform.position.y, 3);

			// Slot 2 poisons the path enemy, which then loses 20 per second.
			g.Run("press Slot2", "release Slot2", "wait 1");
			Assert.Equal(path.poisoned, path.sprite.color);
			int lost = Lost(path);
			g.Run("wait 2");
			Assert.Equal(lost + 2 * 20, Lost(path));
		}

		[Fact]
		public void OneTargetSpellsStrikeTheTraversedEnemy()
		{
			Game g = InGame(5, 18);
			Enemy a = Spawn(0, 0f, 0f);
			g.Run("press Slot1", "wait 0.5", "release Slot1", "wait 1.5");
			// Slot 1 kills an ordinary enemy outright.
			Assert.Equal(a.health, Lost(a));
			Enemy boss = Spawn(4, 0f, 0f), near = Spawn(0, 0.5f, 0.5f), far = Spawn(0, 4f, 4f);
			Refill(Get<Magic>("Death"));
			// Death on a boss takes health / 20 (e.g. 20000 → 1000) and leaves the nearby enemy
			// untouched.
			g.Run("press Slot1", "release Slot1", "wait 0.1");
			Assert.Equal(boss.health / 20, Lost(boss));
			Assert.Equal(0, Lost(near));

			// AbyssalVoid kills near but not far. The boss takes more whole ticks beyond its
			// earlier loss yet survives.
			g.Run("press Slot2", "release Slot2", "wait 0.5");
			Assert.Equal(near.health, Lost(near));
			Assert.Equal(0, Lost(far));
			Assert.Equal(0, (Lost(boss) - boss.health / 20) % Get<Magic>("AbyssalVoid").damagePerTick);
			Assert.True(Lost(boss) > boss.health / 20 && Lost(boss) < boss.health);
		}

		[Fact]
		public void SplashStrikesEverythingAroundTheTarget()
		{
			Game g = InGame(13);
			Enemy target = Spawn(2, 0f, 0f), near = Spawn(2, 1f, 1f), far = Spawn(2, 3f, 3f);
			g.Run("press Slot1", "release Slot1", "wait 0.7");
			// The splash deals 400 to the target and to near at (1, 1), nothing to far at (3, 3),
			// and stuns and ices near.
			Assert.Equal(400, Lost(target));
			Assert.Equal(400, Lost(near));
			Assert.Equal(0, Lost(far));
			Assert.Equal(State.STUN, near.state);
			Assert.Equal(near.iced, near.sprite.color);
		}

		[Fact]
		public void MultiSpellsFireTheirChildren()
		{
			Game g = InGame(10, 11, 12);
			Enemy one = Spawn(2, -2f, -0.5f), both = Spawn(2, 0f, -0.5f);
			g.Run("press Slot1", "release Slot1", "wait 1");
			// one sits under one meteor and both under two, so both takes exactly twice as much,
			// in steps of 5.
			Assert.Equal(2 * Lost(one), Lost(both));
			Assert.Equal(0, Lost(one) % 5);
			g.Run("wait 2");
			// After 3 s the parent is inactive while its first child is still active.
			Assert.False(Get<Magic>("Meteo").gameObject.activeSelf);
			Assert.True(Get<Magic>("Meteor1").gameObject.activeSelf);

			Enemy cloud = Spawn(2, 3f, 1.5f);
			g.Run("press Slot2", "release Slot2", "wait 0.5");
			// The cloud poisons, then takes 40 per second.
			Assert.Equal(cloud.poisoned, cloud.sprite.color);
			int lost = Lost(cloud);
			g.Run("wait 3");
			Assert.Equal(lost + 3 * 40, Lost(cloud));
			g.Run("wait 2");

			int[] before = { Lost(one), Lost(both), Lost(cloud) };
			// Slot 3 hits all three spawned enemies for 200 to 299 each.
			g.Run("press Slot3", "release Slot3", "wait 1");
			Assert.InRange(Lost(one) - before[0], 200, 299);
			Assert.InRange(Lost(both) - before[1], 200, 299);
			Assert.InRange(Lost(cloud) - before[2], 200, 299);
		}

		[Fact]
		public void HoldAndShootGrowsWithTheHold()
		{
			Game g = InGame(16, 17);
			Enemy e = Spawn(2, 0f, 1.5f);
			DragonSlaveMagic dragon = Get<DragonSlaveMagic>("DragonSlave");
			g.Run("press Slot1", "wait 2", "release Slot1");
			// Damage is dealt on release and grows with the hold: 2 s gives 40 × 2 / 5 = 16 and 6
			// s gives 48.
			Assert.Equal(40 * 2 / 5, Lost(e));
			g.Run("wait 3");
			Refill(dragon);
			int lost = Lost(e);
			g.Run("press Slot1", "wait 6", "release Slot1");
			Assert.Equal(40 * 6 / 5, Lost(e) - lost);
			g.Run("wait 3");

			HandOfGodMagic hand = Get<HandOfGodMagic>("HandofGOD");
			lost = Lost(e);
			g.Run("press Slot2", "wait 6.5");
			// After a 6.5 s hold the hit box has grown to 1.6 times its (7, 3.3) base.
			Assert.Equal(new Vector2(7f * 1.6f, 3.3f * 1.6f), hand.hitBox.size);
			g.Run("release Slot2", "wait 0.5");
			Assert.True(hand.subEffectOne.activeSelf && hand.subEffectTwo.activeSelf && hand.subEffectThree.activeSelf);
			// 0.5 s after release all three sub effects are on, but the enemy has not been hit
			// yet. Polling up to 2 s finds a first hit of 50–149, and the enemy is stunned.
			Assert.Equal(lost, Lost(e));
			for (int i = 0; i < 100 && Lost(e) == lost; i++) g.Run("wait 0.02");
			Assert.InRange(Lost(e) - lost, 50, 149);
			Assert.Equal(State.STUN, e.state);
		}

		[Fact]
		public void EternalBladeCostsHalfTheCrystal()
		{
			Game g = InGame(21);
			Crystal crystal = Get<Crystal>("Crystal");
			Enemy e = Spawn(0, 2f, 5f), boss = Spawn(4, -2f, 0f);
			g.Run("press Slot1", "release Slot1", "wait 0.1");
			// Casting halves the crystal from 1000 to 500, stuns e and sets the player's Eternal
			// Blade flag. e dies within 3 s, the boss is untouched, and the flag clears by 6 s.
			Assert.Equal(500, crystal.currentLife);
			Assert.Equal(State.STUN, e.state);
			Assert.True(Player.isEternalBladeSpelling);
			g.Run("wait 3");
			Assert.Equal(e.health, Lost(e));
			Assert.Equal(0, Lost(boss));
			g.Run("wait 3");
			Assert.False(Player.isEternalBladeSpelling);

			// At 100 life the crystal is too low, so the cast is refused with a toast and costs
			// nothing.
			crystal.attackedByEnemy(400);
			Refill(Get<Magic>("EternalBlade"));
			g.Run("press Slot1", "release Slot1", "wait 0.2");
			Assert.Contains("ToastLabel: \"Not enough crystal..\"", g.Look());
			Assert.Equal(100, crystal.currentLife);
			Assert.False(Get<Magic>("EternalBlade").gameObject.activeSelf);
		}

		[Fact]
		public void DamagePerTickFollowsMagicInfo()
		{
			InGame();
			// The spells that hit with their damagePerTick (3, 12, 17 roll per hit, 10, 11 leave it to children, 14 deals none).
			int[] spells = { 0, 1, 2, 4, 6, 7, 8, 9, 13, 15, 16, 18, 19, 20 };
			int[] expected = { 20, 6, 12, 5, 10, 41, 36, 70, 400, 25, 40, 300, 32, 19 };
			for (int i = 0; i < spells.Length; i++) {
				Player.allMagicList[spells[i]].SetActive(true);
				Assert.Equal(expected[i], Player.allMagicList[spells[i]].GetComponent<Magic>().damagePerTick);
			}
			Player.allMagicList[10].SetActive(true);
			Assert.Equal(5, Get<MeteoMagic>("Meteor1").damagePerTick);
		}

		// The particle size an area spell fires with at a given scale (Wind Force: its effect's scale).
		static float Size(string name, float scale)
		{
			ShapeMagic m = Get<ShapeMagic>(name);
			// Activates, scales, fires and quits the spell. CancelInvoke drops the calls fireMagic
			// scheduled, so only the fired effect's size is read.
			m.gameObject.SetActive(true);
			m.transform.localScale = new Vector3(scale, scale, 1f);
			m.fireMagic();
			m.CancelInvoke();
			m.quitMagic();
			ParticleSystem p = m.effect.GetComponent<ParticleSystem>();
			// Uses the particle start size when the effect has a ParticleSystem, and otherwise the
			// effect's x scale.
			return p != null ? p.startSize : m.effect.transform.localScale.x;
		}

		[Fact]
		public void HoldDamageAndParticleSizeSteps()
		{
			InGame();
			DragonSlaveMagic dragon = Get<DragonSlaveMagic>("DragonSlave");
			dragon.gameObject.SetActive(true);
			float[] holds = { 0.5f, 1f, 7.9f, 10f };
			// Damage counts whole seconds of hold at 8 each, with at least 8: 0.5 → 8, 7.9 → 56,
			// 10 → 80.
			int[] damages = { 8, 8, 56, 80 };
			for (int i = 0; i < holds.Length; i++) {
				dragon.holdCount = holds[i];
				dragon.calculateDamageByHoldCount();
				Assert.Equal(damages[i], dragon.damagePerTickByHolding);
			}
			float[] scales = { 0.7f, 0.9f, 1.1f, 1.3f, 1.7f, 1.9f };
			// Size steps up by scale band and stops at a cap; for example, Explosion reaches 20 at
			// 1.7 and stays there.
			Assert.Equal(new[] { 6f, 9f, 12f, 18f, 20f, 20f }, System.Array.ConvertAll(scales, s => Size("Explosion", s)));
			Assert.Equal(new[] { 3f, 4f, 6f, 7f, 9f, 9f }, System.Array.ConvertAll(scales, s => Size("IceBreath", s)));
			Assert.Equal(new[] { 4f, 6f, 9f, 13f, 14f, 14f }, System.Array.ConvertAll(new[] { 0.4f, 1f, 2f, 3f, 4.3f, 5f }, s => Size("BlackHole", s)));
			Assert.Equal(new[] { 3f, 3.4f, 5f }, System.Array.ConvertAll(new[] { 0.4f, 0.55f, 1f }, s => Size("WindForce", s)));
		}

		[Fact]
		public void StatusEffects()
		{
			Game g = InGame(8, 2, 19, 14);
			Enemy e = Spawn(2, 0f, -1f);
			// Slot 1 (spell 8) stuns and ices the enemy and freezes its animator. Each enemy is
			// then killed, so the next cast meets only the next spawn.
			g.Run("press Slot1", "release Slot1", "wait 0.7");
			Assert.Equal(State.STUN, e.state);
			Assert.Equal(e.iced, e.sprite.color);
			Assert.Equal(0f, e.animator.speed);
			e.attacked(999999999);

			g.Run("wait 1.4");
			e = Spawn(2, 0f, -1f);
			// Slot 2 (spell 2) poisons for 10 per second.
			g.Run("press Slot2", "release Slot2", "wait 1.5");
			Assert.Equal(e.poisoned, e.sprite.color);
			int lost = Lost(e);
			g.Run("wait 2");
			Assert.Equal(lost + 2 * 10, Lost(e));
			e.attacked(999999999);

			e = Spawn(2, 0f, 0f);
			// Slot 3 (spell 19) lifts the enemy above y 5.
			g.Run("press Slot3", "release Slot3", "wait 0.5");
			Assert.True(e.transform.position.y > 5f);
			e.attacked(999999999);

			g.Run("wait 1.6");
			e = Spawn(2, 1.5f, 1f);
			// Slot 4 (spell 14) pulls the enemy to the black hole's position without damaging it.
			g.Run("press Slot4", "release Slot4", "wait 1");
			Assert.True(Vector3.Distance(e.transform.position, Get<BlackHoleMagic>("BlackHole").blackHolePos) < 0.01f);
			Assert.Equal(0, Lost(e));
		}

		[Fact]
		public void AreaSpellsHitWithTheirOwnDamageAndEffect()
		{
			// Water Shower, Lightning Storm (40..159 rolled a hit), Snow Storm, Ice Breath, Earth Quake.
			int[] spells = { 1, 3, 4, 6, 20 }, damage = { 6, 0, 5, 10, 19 };
			State[] states = { State.SLOW, State.NORMAL, State.SLOW, State.STUN, State.STUN };
			float[] anim = { 0.5f, 1f, 0.5f, 0f, 0f };
			Game g = InGame(spells);
			for (int i = 0; i < spells.Length; i++) {
				// A fresh enemy at (0, −0.5) for each spell, checked 0.05 s after the cast.
				// Lightning Storm rolls its hit, so only its range is checked.
				Enemy e = Spawn(2, 0f, -0.5f);
				g.Run("press Slot" + (i + 1), "release Slot" + (i + 1), "wait 0.05");
				if (spells[i] == 3) Assert.InRange(Lost(e), 40, 159); else Assert.Equal(damage[i], Lost(e));
				Assert.Equal(states[i], e.state);
				Assert.Equal(anim[i], e.animator.speed);
				g.Run("wait 0.6");
				// After 0.6 s only Ice Breath keeps the iced colour; the others have turned white
				// again. The enemy is then killed and the loop waits 4 s before the next slot.
				Assert.Equal(spells[i] == 6 ? e.iced : Color.white, e.sprite.color);
				e.attacked(999999999);
				g.Run("wait 4");
			}
		}
	}
}
