using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class InGameTests
	{
		static Game InGame(params string[] prefs)
		{
			Game g = new Game().Run("wait 1");
			for (int i = 0; i + 1 < prefs.Length; i += 2) PrefManager.instance.setIntValue(prefs[i], int.Parse(prefs[i + 1]));
			if (prefs.Length > 0) g = new Game(data: g.Data).Run("wait 1");
			Application.LoadLevel("InGame");
			return g.Run("wait 0.1");
		}

		[Fact]
		public void Explore()
		{
			Game g = InGame("userLevel", "2", "crystalLevel", "5", "swordMasterLevel", "1");
			g.Run("press Field");
			var sb = new System.Text.StringBuilder();
			for (int t = 0; t < 90; t++) {
				g.Run("wait 1");
				if (t % 10 == 0 || t == 65) g.Run("look");
				sb.Append("t=" + t + " life=" + GameObject.FindWithTag("Crystal").GetComponent<Crystal>().currentLife + " state=" + GameManager.instance.gameState + " att=" + GameObject.FindWithTag("Crystal").GetComponent<Crystal>().attachingEnemies.Count);
				foreach (GameObject go in EngineHost.AllObjects()) if (go.activeInHierarchy && go.GetComponent<Enemy>() != null) sb.Append(" " + go.tag.Substring(5) + "(" + go.transform.position.x.ToString("0.0") + "," + go.transform.position.y.ToString("0.0") + ")");
				sb.AppendLine();
			}
			File.WriteAllText("/tmp/ig/out.txt", g.Out.ToString() + sb);
		}

		[Theory]
		[InlineData(5)]
		[InlineData(10)]
		[InlineData(16)]
		[InlineData(25)]
		[InlineData(100)]
		public void Stages(int stage)
		{
			Game g = InGame("userLevel", "60", "crystalLevel", "30", "swordMasterLevel", "3", "currentStage", stage.ToString(), "challengeStage", stage.ToString());
			g.Run("press Field", "wait 150", "look");
			File.WriteAllText("/tmp/ig/stage" + stage + ".txt", g.Out.ToString());
		}
	}
}
