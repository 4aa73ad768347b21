/*
 * Runs a fresh Game through the start scene and checks the preferences it seeds. It also checks
 * that loading the start scene again leaves one live Managers object, and that PrefManager writes
 * carry into a new Game built on the same data. The second test sets saved levels and checks what
 * GameDataManager.syncData derives from them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void StartCreatesPrefsAndGoesToLobby()
		{
			Game g = new Game().Run("wait 1");
			Assert.Equal("lobby", Application.loadedLevelName);
			// A fresh save starts with no soul, stage 1, slot1 at 0, slots 2 to 8 at -2, and only
			// the first spell and character set to 1. An unknown key reads -1.
			Assert.Equal(0, g.Pref("soul"));
			Assert.Equal(1, g.Pref("currentStage"));
			Assert.Equal(1, g.Pref("challengeStage"));
			Assert.Equal(0, g.Pref("slot1"));
			for (int i = 2; i <= 8; i++) Assert.Equal(-2, g.Pref("slot" + i));
			Assert.Equal(1, g.Pref("magic1"));
			Assert.Equal(0, g.Pref("magic2"));
			Assert.Equal(1, g.Pref("character0"));
			Assert.Equal(-1, g.Pref("noSuchPref"));

			// The start scene loaded again keeps one set of managers, all of them live.
			Application.LoadLevel("start");
			g.Run("wait 1");
			Assert.Equal("lobby", Application.loadedLevelName);
			Assert.Single(EngineHost.AllObjects(), o => o.name == "Managers");
			Assert.True(ADSManager.Instance != null && SocialPlatformManager.Instance != null && IapManager.Instance != null && LanguageManager.instance != null);

			PrefManager.instance.setIntValue("soul", 70);
			PrefManager.instance.addIntValue("soul", 5);
			// Adding to a key that was never set starts from -1, so adding 5 stores 4.
			PrefManager.instance.addIntValue("noSuchPref", 5);
			g = new Game(data: g.Data).Run("wait 1");
			Assert.Equal(75, g.Pref("soul"));
			Assert.Equal(4, CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("noSuchPref"));
		}

		[Fact]
		public void SyncDataFollowsSavedLevels()
		{
			Game g = new Game().Run("wait 1");
			PrefManager p = PrefManager.instance;
			p.setIntValue("userLevel", 3);
			p.setIntValue("crystalLevel", 2);
			p.setIntValue("swordMasterLevel", 1);
			GameDataManager d = GameDataManager.instance;
			d.syncData();
			// Each level adds one step to the base: userLevel 3 adds three damage steps,
			// crystalLevel 2 adds two life steps and swordMasterLevel 1 adds one.
			Assert.Equal(LevelManager.primaryAttackDamage + 3 * LevelManager.primaryAttackAdditionDamage, d.primaryAttackDamage);
			Assert.Equal(LevelManager.crystalLife + 2 * LevelManager.crystalLifeIcreasementAmount, d.crystalLife);
			Assert.Equal(LevelManager.swordMasterDamage + LevelManager.swordMasterAdditionDamage, d.swordMasterDamage);

			// The "magic4" level drives magicInfos[3]. At level 3 the cost is three times addCost,
			// the minimum gets two rate steps and the maximum gets eight.
			MagicInfo storm = d.magicInfos[3];
			p.setIntValue("magic4", 3);
			p.setIntValue("magicTypePassiveFire", 3);
			d.syncData();
			Assert.Equal(storm.addCost * 3, storm.cost);
			Assert.Equal(3, storm.currentLevel);
			Assert.Equal((int)(storm.initMinDamage + 2 * storm.increasementRate), storm.minDamage);
			Assert.Equal((int)(storm.initMaxDamage + 8 * storm.increasementRate), storm.maxDamage);
			MagicInfo explosion = d.magicInfos[0];
			// Passive fire level 3 gives 15 percent, which adds a truncated 15 percent of
			// initMaxDamage to the first spell's maximum.
			Assert.Equal(15, LevelManager.fireMagicPercent);
			Assert.Equal(explosion.initMaxDamage + (int)(explosion.initMaxDamage * 15f / 100), explosion.maxDamage);
		}
	}
}
