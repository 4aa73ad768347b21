/*
 * Runs the InGame scene at chosen stages and checks the bosses: which ones each stage brings and
 * when, their stat formulas, and each boss's buff, heal, defence or breath. Stage stores the stage
 * values in prefs and rebuilds the game from that data before loading InGame. The helpers find
 * objects by tag or clone name and read health from the generator's UI entries. Time is moved by
 * g.Run wait commands, and Until steps 0.02 seconds at a time until a condition holds or its limit
 * passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BossTests
	{
		// InGame at a stage, with a crystal that outlives the run.
		static Game Stage(int stage)
		{
			// A first short run comes before PrefManager.instance is used. The second Game is
			// built from the first one's Data, so it starts with the values stored here.
			Game g = new Game().Run("wait 1");
			foreach (string k in new[] { "currentStage", "challengeStage" }) PrefManager.instance.setIntValue(k, stage);
			PrefManager.instance.setIntValue("didVisualGuide", 9);
			PrefManager.instance.setIntValue("crystalLevel", 1000);
			g = new Game(data: g.Data).Run("wait 1");
			Application.LoadLevel("InGame");
			return g.Run("wait 0.1");
		}

		static EnemyGenerator Gen() { return GameObject.FindWithTag("EnemyGenerator").GetComponent<EnemyGenerator>(); }
		static MagicianResult Result() { return GameObject.FindWithTag("ResultCollector").GetComponent<MagicianResult>(); }
		static Crystal Crystal() { return GameObject.FindWithTag("Crystal").GetComponent<Crystal>(); }
		static List<Enemy> Regulars() { return Gen().enemyMatchUI.Select(m => m.enemy).Where(e => !e.areYouBoss()).ToList(); }
		/// <summary>
		/// Reads the slider of e's UI entry, so the result is a fraction of full health; First
		/// throws if e has no entry.
		/// </summary>
		static float Bar(Enemy e) { return Gen().enemyMatchUI.First(m => m.enemy == e).healthBar.value; }

		static Enemy Boss(string name)
		{
			GameObject go = Shell.Find(name + "(Clone)", true);
			return go == null ? null : go.GetComponent<Enemy>();
		}

		// Frames until f holds (at most max seconds).
		static void Until(Game g, Func<bool> f, float max = 60f)
		{
			// f is checked before each wait, so a condition that already holds costs no frames. t
			// counts simulated seconds, so max 10 allows at most 500 steps of 0.02 seconds before
			// the assertion fails.
			for (float t = 0; !f(); t += 0.02f) {
				Assert.True(t < max, "timed out");
				g.Run("wait 0.02");
			}
		}

		static Enemy Spawned(Game g, string name, float max = 60f)
		{
			Until(g, () => Boss(name) != null, max);
			return Boss(name);
		}

		static void Formula(Enemy e, float damageRate, float healthRate)
		{
			int stage = StageManager.instance.CurrentStage;
			Assert.Equal(EnemyType.BOSS, e.enemyType);
			// Damage grows with the stage: (enemyPrimaryDamage + enemyPrimaryDamageAddtionAmount ×
			// stage) × rate, truncated by the int cast. Health uses GameDataManager's cascade
			// amount instead of the stage number.
			Assert.Equal((int)((LevelManager.enemyPrimaryDamage + LevelManager.enemyPrimaryDamageAddtionAmount * stage) * damageRate), e.damage);
			Assert.Equal((int)((LevelManager.enemyPrimaryHealth + GameDataManager.instance.getCascadeEnemyStageHealthAmount()) * healthRate), e.health);
		}

		[Fact]
		public void BossWaveComesAfterTheThirdEnemyAndCountsTowardTheTotal()
		{
			Game g = Stage(45);
			StageManager s = StageManager.instance;
			for (int st = 1; st < 100; st++) if (st % 5 != 0) Assert.Empty(s.getBossesIndex(st));
			int[][] waves = { new[] { 4 }, new[] { 11 }, new[] { 5 }, new[] { 12 }, new[] { 6 }, new[] { 7 }, new[] { 8 }, new[] { 9 }, new[] { 4, 5 }, new[] { 10 } };
			// Stage 5·(i+1) brings waves[i]. Stage 45 gives {4, 5}, the two bosses this test
			// counts, and the other tests pair stage 5 with CommanderMoveUp and stage 15 with
			// Healer.
			for (int i = 0; i < waves.Length; i++) Assert.Equal(waves[i], s.getBossesIndex(5 * (i + 1)));
			// Stages 100 and 130 give the same three bosses, and stage 0 gives null rather than an
			// empty list.
			Assert.Equal(new[] { 10, 12, 5 }, s.getBossesIndex(100));
			Assert.Equal(new[] { 10, 12, 5 }, s.getBossesIndex(130));
			Assert.Null(s.getBossesIndex(0));

			// The generator's count starts at the wave's size (2), so the wave comes with the third enemy
			// counted: after the first regular one.
			Spawned(g, "CommanderMoveUp");
			Assert.Single(Regulars());
			float first = Time.time;
			Spawned(g, "Healer", 20f);
			// The wave's second boss comes 18 seconds after the first, within 0.05 seconds.
			Assert.InRange(Time.time - first, 17.95f, 18.05f);

			int regular = 0, bosses = 0;
			// Each pass hits every listed enemy with an overwhelming amount and then waits 0.1
			// seconds; the loop ends when the game leaves its idle state.
			while (GameManager.instance.isGameStateIdle()) {
				foreach (Enemy e in Gen().enemyMatchUI.Select(m => m.enemy).ToList()) {
					if (e.areYouBoss()) bosses++; else regular++;
					e.attacked(100000000);
				}
				g.Run("wait 0.1");
			}
			// 57 in all, 55 regular enemies plus the 2 bosses, and the kill score counts every
			// one.
			Assert.Equal(57, s.getEnemyNumber());
			Assert.Equal(2, bosses);
			Assert.Equal(55, regular);
			Assert.Equal(57, Result().getScore("kill"));
			Assert.Contains("KillLabel: \"0/57\"", g.Look());
			g.Run("wait 3");
			Assert.Contains("Social: ReportProgress achievement_night_30 100", g.Out.ToString());
			Assert.DoesNotContain("achievement_night_50", g.Out.ToString());
		}

		[Fact]
		public void CommanderBuffsTheOthersNotItselfNorWhenStunned()
		{
			Game g = Stage(5);
			Commander c = (Commander)Spawned(g, "CommanderMoveUp");
			Formula(c, LevelManager.commanderDamageRate, LevelManager.commanderHealthRate);
			Until(g, () => c.state == State.STUN, 10f);
			Assert.Equal("commander_buff", c.animator.lastState);
			Enemy r = Regulars().Last();
			Assert.Equal(State.FAST, r.state);
			Assert.Equal(r.move.originSpeed * c.buffFastRate, r.move.speed, 3);
			g.Run("wait 1.6");
			Assert.Equal(State.NORMAL, c.state);
			Assert.Equal(c.move.originSpeed, c.move.speed);

			c.buffType = BuffType.DAMAGE_UP;
			int d0 = r.damage, own = c.damage;
			// Called directly with DAMAGE_UP, the buff raises the regular's damage by
			// buffDamageUpRate, truncated to int, and leaves the commander's own damage alone.
			c.addBuffToEnemy();
			Assert.Equal((int)(d0 * c.buffDamageUpRate), r.damage);
			Assert.Equal(own, c.damage);
			g.Run("wait 5.1");
			Assert.Equal(d0, r.damage);
			// After this hit addBuffToEnemy changes nothing, which is the stunned case in the
			// test's name.
			c.attacked(1, 77, 3f);
			c.addBuffToEnemy();
			Assert.Equal(d0, r.damage);

			g.Run("wait 3");
			c.buffType = BuffType.DAMAGE_MOVE_UP;
			HashSet<string> kinds = new HashSet<string>();
			// Each try buffs the regular highest on screen. Across six tries, the sprites seen
			// must be exactly buff_attack and buff_heist.
			for (int i = 0; i < 6; i++) {
				Enemy fresh = Regulars().OrderBy(e => e.transform.position.y).Last();
				c.addBuffToEnemy();
				kinds.Add(fresh.buffManager.buffSprite.sprite.name);
				g.Run("wait 1.6");
			}
			Assert.Equal(new[] { "buff_attack", "buff_heist" }, kinds.OrderBy(k => k));

			int soul = Result().getScore("soul"), kills = Result().getScore("kill");
			c.attacked(100000000);
			Assert.Equal(soul + 5 * LevelManager.rewardBossRate, Result().getScore("soul"));
			Assert.Equal(kills + 1, Result().getScore("kill"));
		}
	
		[Fact]
		public void HealerStopsAtTheLineAndHealsTheOthersUpToTheirHealth()
		{
			Game g = Stage(15);
			Healer h = (Healer)Spawned(g, "Healer");
			Formula(h, LevelManager.healerDamageRate, LevelManager.healerHealthRate);
			Until(g, () => h.state == State.ATTACK, 20f);
			float y = h.transform.position.y;
			Assert.InRange(y, 2f, 3f);
			Until(g, () => h.state == State.STUN, 10f);
			Assert.Equal("healer_buff", h.animator.lastState);
			g.Run("wait 4.2");
			List<Enemy> rs = Regulars();
			Enemy a = rs[0], b = rs[1];
			a.attacked(200);
			b.attacked(b.health - 220);
			h.attacked(500);
			float healer = Bar(h);
			Until(g, () => h.state == State.STUN, 3f);
			g.Run("wait 4.2");
			// Heal per tick is (int)(cascade amount / 10 × 7) / (int)(buffDuration × 4). For
			// example, a cascade amount of 1000 and a buffDuration of 4 give 700 / 16 = 43, so b
			// gains 16 × 43. a, down only 200, is capped at full, and the healer's own bar stays
			// put.
			int tick = (int)(GameDataManager.instance.getCascadeEnemyStageHealthAmount() / 10f * 7) / (int)(h.buffDuration * 4);
			Assert.Equal(1f, Bar(a));
			Assert.Equal((220f + 16 * tick) / b.health, Bar(b), 4);
			Assert.Equal(healer, Bar(h));
			Assert.InRange(h.transform.position.y, y - 0.05f, y);
		}

		[Fact]
		public void ElementalsIgnoreTheirElementAndWaterAlsoIceAndSlow()
		{
			Game g = Stage(80);
			Elemental fire = (Elemental)Spawned(g, "FireElemental");
			Formula(fire, LevelManager.elementalDamageRate, LevelManager.elementalHealthRate);
			// A fire spell does the fire elemental no damage but starts its defence. It stands
			// still, the defence ends 0.5 seconds later, and full speed is back after another 0.6.
			fire.attacked(1000, 11, 0f, MagicType.FIRE);
			Assert.Equal(1f, Bar(fire));
			Assert.Equal("fireElemental_defence_start", fire.animator.lastState);
			Assert.True(fire.move.speed < 0.01f);
			g.Run("wait 0.5");
			Assert.Equal("fireElemental_defence_end", fire.animator.lastState);
			g.Run("wait 0.6");
			Assert.Equal(fire.move.originSpeed, fire.move.speed);
			fire.attacked(1000, 12, 0f, MagicType.ICE);
			Assert.Equal(1f - 1000f / fire.health, Bar(fire), 4);
			fire.statusToSlowed(0.5f, 3f);
			Assert.Equal(State.SLOW, fire.state);

			Elemental water = (Elemental)Spawned(g, "WaterElemental", 40f);
			water.attacked(1000, 16, 0f, MagicType.ICE);
			Assert.Equal(1f, Bar(water));
			g.Run("wait 1.1");
			// Slow and ice applied together leave the water elemental NORMAL, at full speed and
			// white 0.7 seconds later.
			water.statusToSlowed(0.5f, 3f);
			water.statusToIced(3f);
			g.Run("wait 0.7");
			Assert.Equal(State.NORMAL, water.state);
			Assert.Equal(water.move.originSpeed, water.move.speed);
			Assert.Equal(Color.white, water.sprite.color);
		}

		[Fact]
		public void PaladinGuardsSpellsWhileWalking()
		{
			Game g = Stage(40);
			Paladin p = (Paladin)Spawned(g, "Paladin");
			Formula(p, LevelManager.paladinDamageRate, LevelManager.paladinHealthRate);
			int hp = p.health;
			// Two 1000-point hits with these arguments cost only 300 health between them and start
			// the guard, during which the paladin stands still.
			p.attacked(1000, 21);
			p.attacked(1000, 21);
			Assert.Equal((hp - 300f) / hp, Bar(p), 4);
			Assert.Equal("paladin_defence_start", p.animator.lastState);
			Assert.True(p.move.speed < 0.01f);
			g.Run("wait 1.1");
			Assert.Equal(p.move.originSpeed, p.move.speed);
			// Poison also starts the guard, and 3.5 seconds later none of its damage has landed.
			p.statusToPoisoned(3, 500, 22);
			Assert.Equal("paladin_defence_start", p.animator.lastState);
			g.Run("wait 3.5");
			Assert.Equal((hp - 300f) / hp, Bar(p), 4);
			p.attacked(1000);
			Assert.Equal((hp - 1300f) / hp, Bar(p), 4);
		}

		[Fact]
		public void DragonAppearsBreathesOnTheCrystalAndIgnoresKnockback()
		{
			Game g = Stage(50);
			// A Dragon clone already exists on layer 0 before it appears; it moves to Collision
			// and returns to layer 0 on death.
			Assert.Equal(0, Shell.Find("Dragon(Clone)", false).layer);
			Dragon d = (Dragon)Spawned(g, "Dragon");
			Formula(d, LevelManager.dragonDamageRate, LevelManager.dragonHealthRate);
			Assert.Equal(0f, d.transform.position.x);
			Assert.DoesNotContain("CameraShake 7", g.Out.ToString());
			g.Run("wait 1.5");
			Assert.Contains("CameraShake 7", g.Out.ToString());
			Assert.Equal(LayerMask.NameToLayer("Collision"), d.gameObject.layer);
			float y = d.transform.position.y;
			// Knockback and a black hole leave x at 0, while y still falls.
			d.doKnockback(5f, 1f);
			d.draggedByBlackHole(new Vector3(3f, 3f, 0f), 1f);
			g.Run("wait 0.5");
			Assert.Equal(0f, d.transform.position.x);
			Assert.True(d.transform.position.y < y);

			// Only the dragon reaches the crystal: the others fall as they come.
			Crystal c = Crystal();
			// clear kills every regular at each check and returns false, so Until ends only on the
			// dragon's own condition.
			Func<bool> clear = () => { foreach (Enemy e in Regulars()) e.attacked(100000000); return false; };
			Until(g, () => clear() || d.state == State.ATTACK, 40f);
			int life = c.currentLife;
			Until(g, () => clear() || c.currentLife != life, 6f);
			Assert.Equal(life - d.damage, c.currentLife);
			Assert.True(d.breath.activeSelf);
			// After the slow, the next breath still lands 7.9 to 8.1 seconds later.
			float first = Time.time;
			d.statusToSlowed(0.5f, 3f);
			life = c.currentLife;
			Until(g, () => clear() || c.currentLife != life, 10f);
			Assert.InRange(Time.time - first, 7.9f, 8.1f);

			int soul = Result().getScore("soul"), kills = Result().getScore("kill");
			d.attacked(100000000);
			// The dragon pays 50 × rewardBossRate × 2 souls and counts as one kill.
			Assert.Equal(soul + 50 * LevelManager.rewardBossRate * 2, Result().getScore("soul"));
			Assert.Equal(kills + 1, Result().getScore("kill"));
			Assert.Contains("Social: ReportProgress achievement_dragon_slayer 100", g.Out.ToString());
			Assert.Equal(0, d.gameObject.layer);
			// A hit that lands on the dead dragon (in the same step) starts no breath.
			d.attacked(10);
			g.Run("wait 3");
			Assert.Equal("dragon_dead", d.animator.lastState);
			Assert.DoesNotContain("couldn't be started", g.Out.ToString());
		}
	}
}
