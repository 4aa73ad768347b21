/*
 * Checks the cross-marketing popup in the lobby. MarketingPopup.Url points at a temporary copy of
 * its files. A first run shows the popup and caches 7 png files in the data folder, and a second
 * lobby load in the same run does not show it again. A new run shows it from the cache after the
 * source images are deleted, and a missing json prints a request failure and no popup. finally
 * restores the static Url shared with other tests.
 */
using System;
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class MarketingTests
	{
		static void AssertPopupShown(bool shown)
		{
			Assert.Equal(shown, Shell.Find("CrossMarketingPopup", true) != null);
			if (!shown) return;
			foreach (RawImage r in Shell.Find("CrossMarketingPopup", true).GetComponentsInChildren<RawImage>()) {
				Assert.Equal(Color.white, r.color);
				if (!r.name.StartsWith("Button")) Assert.Equal(1, r.texture.width);
			}
		}

		[Fact]
		public void LobbyShowsPopupOncePerRunThenFromCache()
		{
			string standIn = MarketingPopup.Url, dir = Directory.CreateTempSubdirectory("marketing").FullName;
			foreach (string f in Directory.GetFiles(Path.GetDirectoryName(new Uri(standIn).LocalPath)))
				File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
			MarketingPopup.Url = new Uri(Path.Combine(dir, "marketing.json")).AbsoluteUri;
			try {
				Game g = new Game().Run("wait 1");
				AssertPopupShown(true);
				Assert.Equal(7, Directory.GetFiles(g.Data, "*.png").Length);
				Application.LoadLevel("lobby");
				g.Run("wait 1");
				Assert.Equal("lobby", Application.loadedLevelName);
				AssertPopupShown(false);

				foreach (string f in Directory.GetFiles(dir, "*.png")) File.Delete(f);
				g = new Game(data: g.Data).Run("wait 1");
				AssertPopupShown(true);
				Assert.DoesNotContain("FAIL", g.Out.ToString());

				MarketingPopup.Url = new Uri(Path.Combine(dir, "missing.json")).AbsoluteUri;
				g = new Game().Run("wait 1");
				Assert.Contains("Request FAIL : Couldn't open file", g.Out.ToString());
				AssertPopupShown(false);
			} finally {
				MarketingPopup.Url = standIn;
			}
		}
	}
}
