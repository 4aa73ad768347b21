/*
 * Drives the InGame scene end to end through the Host shell. Each test writes prefs during a first
 * Game, then starts a second Game on the same data folder so the lobby starts from those prefs,
 * and taps start. It then advances simulated time with `wait` commands and checks scene objects
 * found by tag or name, along with the printed `look` output. Until polls in 0.1 s steps and also
 * fails on any printed exception. The helpers read shared singletons (PrefManager, GameManager,
 * StageManager), so the tests depend on the assembly-wide setting that turns off parallel runs.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class InGameTests
	{
		// A stage started from the lobby on saved prefs (tutorial done), 0.1 s after the tap on start.
		static Game InGame(params object[] prefs)
		{
			// The first run only creates the data folder and the PrefManager instance. The prefs
			// set after it are what the second Game, built on the same folder, starts from.
			Game g = new Game().Run("wait 1");
			PrefManager.instance.setIntValue("didVisualGuide", 3);
			// Prefs alternate name and value. An odd count indexes past the end, and a value that
			// is not an int fails the cast.
			for (int i = 0; i < prefs.Length; i += 2) PrefManager.instance.setIntValue((string)prefs[i], (int)prefs[i + 1]);
			// `wait 1` lets the lobby load before the tap. `wait 0.1` covers the scene load that
			// the start tap triggers (LobbyTests sees InGame loaded 0.1 s after goInGameScene).
			return new Game(data: g.Data).Run("wait 1", "tap StartButton", "wait 0.1");
		}

		static void Until(Game g, Func<bool> done, float max = 120f)
		{
			// done is checked before each step, so the loop returns at once if the condition
			// already holds. max is in simulated seconds: 120 allows up to about 1200 waits of 0.1
			// s.
			for (float t = 0; t < max && !done(); t += 0.1f) g.Run("wait 0.1");
			// Asserting after the loop makes a timeout fail the test instead of falling through.
			Assert.True(done());
			// Scans everything this Game has printed so far, so an exception from any earlier step
			// also fails here.
			Assert.DoesNotContain("Exception", g.Out.ToString());
		}

		static Crystal Crystal() { return GameObject.FindWithTag("Crystal").GetComponent<Crystal>(); }
		static EnemyGenerator Gen() { return GameObject.FindWithTag("EnemyGenerator").GetComponent<EnemyGenerator>(); }
		static bool Shown(string name) { return Shell.Find(name, true) != null; }
		/// <summary>
		/// Returns the quoted text after `name: ` in the current look output. If the label is not
		/// printed, the unmatched group's Value is an empty string.
		/// </summary>
		static string Label(Game g, string name) { return Regex.Match(g.Look(), name + ": \"([^\"]*)\"").Groups[1].Value; }

		static UISlider Bar(Enemy e)
		{
			// e must still have an entry in enemyMatchUI; otherwise Find has nothing to return a
			// health bar from.
			return Gen().enemyMatchUI.Find(m => m.enemy == e).healthBar;
		}

		// Holds the field until the stage ends.
		static void Play(Game g)
		{
			// `wait 4` lets the first enemies arrive before the field is held. The stage counts as
			// over once isGameStateIdle turns false, the same signal the first test waits for
			// after the last kill.
			g.Run("wait 4", "press Field");
			Until(g, () => !GameManager.instance.isGameStateIdle());
		}

		[Fact]
		public void StageSpawnsWalksAttacksAndEndsWhenAllAreKilled()
		{
			Game g = InGame("crystalLevel", 10);
			Crystal c = Crystal();
			EnemyGenerator gen = Gen();
			// No enemy at 3.3 s but one by 3.9 s pins the first spawn between those two times.
			g.Run("wait 3.3");
			Assert.Empty(gen.enemyMatchUI);
			g.Run("wait 0.6");
			Transform first = gen.enemyMatchUI[0].enemyTrans;
			// Spawns fall in a band: x within ±4.5 and y between 10.7 and 11.7.
			Assert.InRange(first.position.x, -4.5f, 4.5f);
			Assert.InRange(first.position.y, 10.7f, 11.7f);
			float y = first.position.y;
			g.Run("wait 2");
			// Two seconds of walking lower it by 2.4 units, a speed of 1.2 per second, compared to
			// one decimal place.
			Assert.Equal(y - 2.4f, first.position.y, 1);

			Until(g, () => c.attachingEnemies.Count > 0);
			Enemy e = c.attachingEnemies[0].GetComponent<Enemy>();
			Assert.Equal(State.ATTACK, e.state);
			// An attacking enemy has stopped at the crystal line, y between −2.7 and −2.5.
			Assert.InRange(first.position.y, -2.7f, -2.5f);
			g.Run("wait 0.5");
			// Hits take 40 each: one lands within 0.5 s of attaching and two by 2.5 s, so life
			// goes 3000 → 2960 → 2920.
			Assert.Equal(3000 - 40, c.currentLife);
			g.Run("wait 2");
			Assert.Equal(3000 - 80, c.currentLife);
			// CrystalLife prints the remaining fraction: 2920 / 3000 ≈ 0.973, shown as 0.97.
			Assert.Equal("0.97", Regex.Match(g.Look(), "CrystalLife: (.*)").Groups[1].Value);

			g.Run("press Field");
			Until(g, () => e.state == State.DEAD);
			// KillLabel counts enemies still to kill: 30/30 at the start, 29/30 after this kill,
			// and 0/30 once the stage ends.
			Assert.Equal("29/30", Label(g, "KillLabel"));

			Until(g, () => !GameManager.instance.isGameStateIdle());
			Assert.Equal("0/30", Label(g, "KillLabel"));
		}

		[Fact]
		public void PrimaryAttackHitsTheCrystalsTargetUnlessCasting()
		{
			Game g = InGame();
			Crystal c = Crystal();
			g.Run("wait 10", "press Field", "wait 1");
			// One second into holding the field, before any enemy reaches the crystal, every
			// health bar is still hidden (alpha 0).
			Assert.True(Gen().enemyMatchUI.TrueForAll(m => m.healthBar.alpha == 0f));
			// Pressing a spell slot starts a cast. While it lasts, the held field does not hit the
			// crystal's target.
			g.Run("press Slot1");
			Until(g, () => c.attachingEnemies.Count > 0);
			g.Run("wait 0.5");
			Enemy e = c.getTargetEnemy().GetComponent<Enemy>();
			// The cast is still running, so the target's bar stays hidden.
			Assert.Equal(0f, Bar(e).alpha);
			g.Run("tap CancelSpell");
			// After the cancel the bar must appear within 0.5 s, and the player animator's last
			// state confirms the primary attack resumed.
			Until(g, () => Bar(e).alpha == 1f, 0.5f);
			Assert.Equal(40f / 190, Bar(e).value, 3);
			Assert.Equal("player_attack", Shell.Find("Player", true).GetComponent<Animator>().lastState);
		}

		[Fact]
		public void SwordMasterStrikesTheTraversedEnemy()
		{
			Game g = InGame("swordMasterLevel", 1);
			// swordMasterLevel 1 makes the sword master present. The last lines check that a
			// default stage has none.
			SwordMaster sword = Shell.Find("SwordMaster", true).GetComponent<SwordMaster>();
			// Waits for the first enemy's bar to become visible, which is the sign that the sword
			// master has struck it.
			Until(g, () => Gen().enemyMatchUI.Count > 0 && Bar(Gen().enemyMatchUI[0].enemy).alpha == 1f);
			Enemy e = Gen().enemyMatchUI[0].enemy;
			Assert.Equal(150f / 190, Bar(e).value, 3);
			Assert.Equal(State.STUN, e.state);
			// The sword master is placed 2.3 units below the enemy it struck.
			Assert.Equal(e.transform.position.y - 2.3f, sword.transform.position.y, 1);
			float y = e.transform.position.y;
			g.Run("wait 1.1");
			// The stunned enemy holds its y for 1.1 s while the sword master returns to (2.5, −8).
			// By 1.4 s the enemy walks down again.
			Assert.Equal(y, e.transform.position.y, 2);
			Assert.Equal(new Vector2(2.5f, -8f), (Vector2)sword.transform.position);
			g.Run("wait 0.3");
			Assert.True(e.transform.position.y < y);

			// Only the scene state matters here, so the returned Game is not kept.
			InGame();
			Assert.False(Shown("SwordMaster"));
		}

		[Fact]
		public void ClearSavesMultipliedSoulsAdvancesAndReplays()
		{
			// userLevel 2, crystalLevel 10 and soulGatherLevel 2, starting from 100 soul.
			Game g = InGame("userLevel", 2, "crystalLevel", 10, "soulGatherLevel", 2, "soul", 100);
			Play(g);
			g.Run("wait 3");
			string look = g.Look();
			Assert.Contains("ResultTitle: \"SUCCESS\"", look);
			// 33 souls are collected, 3 of them bonus. EarnSoul is 33 × m for a rolled m of 3 to
			// 5. CurrentSoul 133 = 100 + 33, so the multiplied amount is not added until the
			// reward video.
			Assert.Contains("CollectedSoul: \"33\"", look);
			Assert.Contains("BonusSoul: \"(+3)\"", look);
			// Drops the label's first character before parsing the multiplier.
			int m = int.Parse(Label(g, "MultiplySoul").Substring(1));
			Assert.InRange(m, 3, 5);
			Assert.Contains("EarnSoul: \"+" + 33 * m + "\"", look);
			Assert.Contains("CurrentSoul: \"133\"", look);
			Assert.Equal(133, g.Pref("soul"));
			// Clearing night 1 moves challengeStage and currentStage to 2. It also sets
			// playStageAnim, which the lobby uses for its night banner.
			Assert.Equal(2, g.Pref("challengeStage"));
			Assert.Equal(2, g.Pref("currentStage"));
			Assert.Equal(1, g.Pref("playStageAnim"));
			Assert.Contains("Social: ReportScore 1 to leaderboard_night", g.Out.ToString());

			g.Run("tap RewardVideo");
			// The first tap pays 33 × m at once. For example, m = 4 gives 133 + 132 = 265.
			Assert.Equal(133 + 33 * m, g.Pref("soul"));
			// 1.6 s later the button is inactive and a second tap pays nothing, so there is one
			// reward per result.
			g.Run("wait 1.6", "tap RewardVideo");
			Assert.Contains("Ad: rewarded video", g.Out.ToString());
			Assert.Contains("RewardVideo is inactive", g.Out.ToString());
			Assert.Equal(133 + 33 * m, g.Pref("soul"));
			Assert.Contains("RewardLabel: \"+" + 33 * m + "\"", g.Look());

			// Replay reloads InGame at night 1 even though currentStage was 2, and the kill label
			// starts again at 30/30.
			g.Run("tap Replay", "wait 0.1");
			Assert.Equal("InGame", Application.loadedLevelName);
			Assert.Equal(1, g.Pref("currentStage"));
			Assert.Equal("NIGHT 1", Label(g, "StageText"));
			Assert.Equal("30/30", Label(g, "KillLabel"));
		}

		[Fact]
		public void CrystalAtZeroFailsTheStage()
		{
			Game g = InGame();
			Crystal c = Crystal();
			// With no input, the enemies wear the crystal down to 0 within the 120 s limit.
			Until(g, () => c.currentLife == 0);
			Assert.Equal("player_dead", Shell.Find("Player", true).GetComponent<Animator>().lastState);
			Assert.False(GameManager.instance.isGameStateIdle());
			// The result window appears between 2.55 and 2.75 s after the crystal reaches 0.
			g.Run("wait 2.55");
			Assert.False(Shown("ResultWindow"));
			g.Run("wait 0.2");
			Assert.Contains("ResultTitle: \"FAILED\"", g.Look());
			Assert.True(Shown("FailText") && !Shown("SuccessText"));
			// A failed night leaves challengeStage and currentStage at 1.
			Assert.Equal(1, g.Pref("challengeStage"));
			Assert.Equal(1, g.Pref("currentStage"));
			// Credit opens and closes its window. Share, Rank and Achievement only print, so the
			// result window stays up.
			g.Run("tap Credit", "tap CreditClose", "tap Share", "tap Rank", "tap Achievement");
			Assert.True(Shown("ResultWindow") && !Shown("CreditWindow"));
			foreach (string line in new[] { "UniShare: take screenshot and share", "Social: show leaderboard " + GameData.LeaderboardId, "Social: show achievements" })
				Assert.Contains(line, g.Out.ToString());
			g.Run("tap Home");
			Assert.Equal("lobby", Application.loadedLevelName);
		}

		[Fact]
		public void PauseResumeTogglesTutorialAndLobby()
		{
			Game g = InGame();
			// Pausing at 6 s sets Time.timeScale to 0.
			g.Run("wait 6", "tap PauseButton");
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Shown("PauseWindow"));
			Assert.Contains("BgmToggle: [toggle_on_bgm]", g.Look());
			float y = Gen().enemyMatchUI[0].enemyTrans.position.y;
			g.Run("wait 1");
			// With timeScale 0, a 1 s wait leaves the enemy exactly where it was, so an exact
			// float comparison holds.
			Assert.Equal(y, Gen().enemyMatchUI[0].enemyTrans.position.y);
			g.Run("tap Resume", "wait 1");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(Shown("PauseWindow"));
			Assert.True(Gen().enemyMatchUI[0].enemyTrans.position.y < y);

			// The escape key opens the same pause window.
			g.Run("key escape");
			Assert.True(Shown("PauseWindow"));
			g.Run("tap BgmToggle", "tap EffectToggle");
			string look = g.Look();
			Assert.Contains("BgmToggle: [toggle_off_bgm]", look);
			Assert.Contains("EffectToggle: [toggle_off_sound]", look);
			// Each toggle mutes its audio source and saves 0 to its pref.
			Assert.True(SoundManager.instance.bgmAudioSource.mute && SoundManager.instance.effectAudioSource.mute);
			Assert.Equal(0, g.Pref("bgmOn"));
			Assert.Equal(0, g.Pref("effectOn"));
			g.Run("tap Tutorial");
			Assert.True(Shown("TutorialWindow") && !Shown("PauseWindow"));
			g.Run("tap TutorialClose", "tap Lobby");
			Assert.Equal("lobby", Application.loadedLevelName);
			// Leaving for the lobby from the pause window puts timeScale back to 1.
			Assert.Equal(1f, Time.timeScale);

			// A new run on the same data starts with both sources muted, read from the saved
			// prefs. The plain `pause` command also opens the window, with the BGM toggle still
			// off.
			g = new Game(data: g.Data).Run("wait 1");
			Assert.True(SoundManager.instance.bgmAudioSource.mute && SoundManager.instance.effectAudioSource.mute);
			g.Run("tap StartButton", "wait 5", "pause");
			Assert.True(Shown("PauseWindow"));
			Assert.Contains("BgmToggle: [toggle_off_bgm]", g.Look());
		}

		[Fact]
		public void EveryThirdResultShowsAnInterstitialAndCoinsAreRewarded()
		{
			// At night 30 the crystal falls without input. Each round waits 3.8 s after the fall
			// and counts interstitial lines in the whole output, which must stay at 0 after the
			// first two results and be 1 after the third.
			Game g = InGame("currentStage", 30, "challengeStage", 30);
			for (int i = 1; i <= 3; i++) {
				Until(g, () => Crystal().currentLife == 0);
				g.Run("wait 3.8");
				Assert.Equal(i == 3 ? 1 : 0, Regex.Matches(g.Out.ToString(), "Ad: interstitial shown").Count);
				if (i < 3) g.Run("tap Replay", "wait 0.1");
			}
			g.Run("tap CoinReward");
			// The coin reward lands between 900 and 1099, and CoinLabel shows the saved total.
			Assert.InRange(g.Pref("coin"), 900, 1099);
			Assert.Equal(g.Pref("coin").ToString(), Label(g, "CoinLabel"));
		}

		[Fact]
		public void EnemyDamageAndHealthFollowTypeAndStage()
		{
			InGame("currentStage", 27, "challengeStage", 27);
			PoolManager pools = GameObject.FindWithTag("PoolManager").GetComponent<PoolManager>();
			// Night 27 damage and health per enemy pool k, checked on the next object each pool
			// hands out.
			int[,] expected = { { 53, 3160 }, { 37, 5056 }, { 128, 9480 }, { 80, 1264 } };
			for (int k = 0; k < 4; k++) {
				GameObject go;
				// The bool result is ignored; go must be non-null, or GetComponent throws.
				pools.enemyPools[k].TryGetNextObject(Vector3.zero, Quaternion.identity, out go);
				Enemy e = go.GetComponent<Enemy>();
				Assert.Equal(expected[k, 0], e.damage);
				Assert.Equal(expected[k, 1], e.health);
			}
			GameDataManager data = GameDataManager.instance;
			// CurrentStage is set directly and the amount reread, checking both sides of each band
			// edge (4/5, 24/25, 99/100). For example, stage 4 gives 80 and stage 5 gives 450.
			int[] stages = { 4, 5, 24, 25, 99, 100 };
			float[] amounts = { 80, 450, 1880, 2950, 10730, 16300 };
			for (int i = 0; i < stages.Length; i++) {
				StageManager.instance.CurrentStage = stages[i];
				Assert.Equal(amounts[i], data.getCascadeEnemyStageHealthAmount());
			}
		}

		[Fact]
		public void KindOfEnemyFollowsStageBand()
		{
			InGame();
			EnemyGenerator gen = Gen();
			// Raises the cap so that 160 direct genEnemy calls keep adding enemies.
			gen.maxEnemy = 1000;
			int[] stages = { 4, 9, 14, 19 };
			string[] kinds = { "EnemyPrimary", "EnemyPrimary,EnemySpeed", "EnemyPrimary,EnemySpeed,EnemyTanker", "EnemyMagician,EnemyPrimary,EnemySpeed,EnemyTanker" };
			for (int i = 0; i < stages.Length; i++) {
				StageManager.instance.CurrentStage = stages[i];
				SortedSet<string> tags = new SortedSet<string>();
				for (int n = 0; n < 40; n++) {
					gen.genEnemy();
					// Records the tag of the newest entry. The SortedSet orders and de-duplicates,
					// so the joined string matches the expected kinds exactly.
					tags.Add(gen.enemyMatchUI[gen.enemyMatchUI.Count - 1].enemyTrans.tag);
				}
				Assert.Equal(kinds[i], string.Join(",", tags));
			}
		}

		[Fact]
		public void HitsPoisonHealingAndKnockback()
		{
			// crystalLevel 100 keeps the crystal alive through the whole test.
			Game g = InGame("crystalLevel", 100);
			Crystal c = Crystal();
			Until(g, () => c.attachingEnemies.Count > 0);
			Enemy e = c.attachingEnemies[0].GetComponent<Enemy>();
			// The four hits land in one frame, and the bar reads 120/190 after them. A further 50
			// after 0.12 s drops it by exactly 50, to 70/190.
			e.attacked(50, 7);
			e.attacked(50, 7);
			e.attacked(10);
			e.attacked(10);
			Assert.Equal(120f / 190, Bar(e).value, 3);
			g.Run("wait 0.12");
			e.attacked(50, 7);
			Assert.Equal(70f / 190, Bar(e).value, 3);

			// Healing 40 over 1 s raises the bar from 70/190 to 110/190.
			e.healingBuff(40, 1f);
			g.Run("wait 1");
			Assert.Equal(110f / 190, Bar(e).value, 3);
			// The poison turns the sprite to the poisoned colour and takes 30 in 2.1 s (110 → 80).
			// By 3.1 s the sprite is white again.
			e.statusToPoisoned(3, 10, 8);
			Assert.Equal(e.poisoned, e.sprite.color);
			g.Run("wait 2.1");
			Assert.Equal(80f / 190, Bar(e).value, 3);
			g.Run("wait 1");
			Assert.Equal(Color.white, e.sprite.color);

			// After 0.8 s the enemy is back at y 12.5, detached from the crystal and walking
			// (NORMAL).
			e.doKnockback(1f, 1f);
			g.Run("wait 0.8");
			Assert.Equal(12.5f, e.transform.position.y, 2);
			Assert.DoesNotContain(e.gameObject, c.attachingEnemies);
			Assert.Equal(State.NORMAL, e.state);

			// Damage-up buffs do not compound; a slowed, then stunned attacker keeps one attack
			// loop (hits of 1000 counted), also in its next life from the pool.
			Until(g, () => c.attachingEnemies.Count > 0);
			Enemy f = c.attachingEnemies[0].GetComponent<Enemy>();
			int origin = f.damage;
			f.statusToDamageUpBuff(2f, 1f);
			f.statusToDamageUpBuff(2f, 1f);
			Assert.Equal(2 * origin, f.damage);
			g.Run("wait 1.1");
			Assert.Equal(origin, f.damage);
			// With damage 1000, crystal loss divided by 1000 counts f's hits. Integer division
			// drops any smaller damage from other attackers.
			f.damage = 1000;
			f.statusToSlowed(0.5f, 1f);
			f.attacked(1, 9, 2f);
			g.Run("wait 2.1");
			int life = c.currentLife;
			g.Run("wait 4");
			// Two hits in the 4 s after the stun window.
			Assert.Equal(2, (life - c.currentLife) / 1000);
			f.statusToSlowed(0.5f, 10f);
			// 100000 damage kills f under a 10 s slow. It is then reactivated and sent back to
			// attack, as a pooled enemy's next life would be, and must again land exactly two hits
			// in 2.5 s.
			f.attacked(100000);
			g.Run("wait 1.1");
			f.gameObject.SetActive(true);
			f.changeStateToAttack();
			f.damage = 1000;
			life = c.currentLife;
			g.Run("wait 2.5");
			Assert.Equal(2, (life - c.currentLife) / 1000);
		}

		[Fact]
		public void MagicianStopsAtTheLineAndFiresMissiles()
		{
			Game g = InGame("currentStage", 18, "challengeStage", 18);
			Crystal c = Crystal();
			Enemy mage = null;
			// The assignment inside the predicate keeps the attacking magician for the asserts
			// that follow.
			Until(g, () => (mage = Gen().enemyMatchUI.Find(m => m.enemy is Magician && m.enemy.state == State.ATTACK).enemy) != null);
			// The magician stops at y 2.6 to 2.8 instead of the crystal line, and its damage at
			// night 18 is 73.
			Assert.InRange(mage.transform.position.y, 2.6f, 2.8f);
			Assert.Equal(73, mage.damage);
			MagicMissile missile = null;
			Until(g, () => (missile = Shell.Find("MagicMissile(Clone)", true)?.GetComponent<MagicMissile>()) != null, 3.5f);
			Assert.Equal(73, missile.damage);
			int life = c.currentLife;
			// Steps 0.02 s until the missile stops, saving life before each step. After the loop,
			// life holds the value from just before the hit, which must drop by exactly 73.
			for (int i = 0; i < 200 && missile.move.speed > 0; i++) { life = c.currentLife; g.Run("wait 0.02"); }
			Assert.False(missile.move.speed > 0);
			Assert.Equal(life - 73, c.currentLife);
			Assert.Equal("magic_anim_fire", missile.animator.lastState);
			// The missile ends near the crystal, at y between −3.3 and −2.7.
			Assert.InRange(missile.transform.position.y, -3.3f, -2.7f);
		}
	}
}
