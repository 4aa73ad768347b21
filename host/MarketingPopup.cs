// The lobby's cross-marketing popup as the lobby scene holds it: CrossMarketingManager, its
// TextureLoader with the ViewManager child, and the popup window (inactive until its images load).
using System;
using System.IO;
using Percent;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class MarketingPopup
	{
		// The manager's URL setting: the marketing server's stand-in, stubs/Marketing of this checkout.
		public static string Url = StandIn();

		public static void Build(GameObject lobbyRoot)
		{
			CrossMarketingManager m = Make.Add<CrossMarketingManager>("CrossMarketing", lobbyRoot);
			m.url = Url;
			m.textureLoader = Make.Add<TextureLoader>("TextureLoader", m.gameObject);
			ViewManager v = m.viewManager = Make.Add<ViewManager>("ViewManager", m.textureLoader.gameObject);
			v.background = Make.Add<RawImage>("Background", v.gameObject);
			m.popup = Make.Obj("CrossMarketingPopup", v.gameObject, false);
			v.title = Image("Title", m.popup);
			v.main = Image("Main", m.popup);
			v.subTitle = Image("SubTitle", m.popup);
			v.sub = new RawImage[4];
			for (int i = 0; i < v.sub.Length; i++) v.sub[i] = Image("Sub" + (i + 1), m.popup);
			v.buttons = new[] { Image("Button1", m.popup), Image("Button2", m.popup) };
		}

		// Clear until ViewManager.showTexture turns it white.
		static RawImage Image(string name, GameObject parent)
		{
			RawImage r = Make.Add<RawImage>(name, parent);
			r.color = new Color(1, 1, 1, 0);
			return r;
		}

		static string StandIn()
		{
			DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory);
			while (d != null && !Directory.Exists(Path.Combine(d.FullName, "stubs", "Marketing"))) d = d.Parent;
			return new Uri(Path.Combine(d == null ? Directory.GetCurrentDirectory() : d.FullName, "stubs", "Marketing", "marketing.json")).AbsoluteUri;
		}
	}
}
