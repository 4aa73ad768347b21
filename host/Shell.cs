// The host's command loop: one typed command per line drives the frames and the player's input,
// and `look` / `prefs` print what the screen shows and what is saved.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Holds one session. The constructor resets the engine and loads build index 0, then each call
	/// to Execute runs one command and reports the scene whenever it has changed since the last
	/// command.
	/// </summary>
	public class Shell
	{
		/// <summary>
		/// Snapshot of the game's reassignable static fields, taken by the first Shell built in the
		/// process and shared by every later one. Later Shells write copies of these values back,
		/// so each session starts from the same statics.
		/// </summary>
		static Dictionary<FieldInfo, object> statics;
		/// <summary>
		/// The scene name last reported; Execute compares it with the loaded level after every
		/// command and prints "-&gt; scene" once for each change.
		/// </summary>
		string scene = "start";

		public Shell(string dataDir, int seed, TextWriter output, string language = "English")
		{
			// The statics are restored before the engine reset and the scene builds, so that these
			// run against first values rather than against values left by an earlier session.
			RestoreStatics();
			EngineHost.Out = output;
			EngineHost.Reset(dataDir, seed);
			// The language is matched case-insensitively, so "english" works; a name that is not a
			// SystemLanguage member makes Enum.Parse throw.
			EngineHost.Language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), language, true);
			Scenes.Register();
			// The scenes must be registered before this call, because LoadScene looks them up by
			// build index.
			EngineHost.LoadScene(0);
		}

		// The game's static fields start from their first values in every session, as in a fresh app.
		static void RestoreStatics()
		{
			// Takes every type in the game's assembly, plus the types in UIWidget's assembly
			// outside the UnityEngine namespaces. UnityEngine.Purchasing types, types named Social
			// and types with no namespace are kept.
			IEnumerable<Type> types = typeof(PrefManager).Assembly.GetTypes()
				.Concat(typeof(UIWidget).Assembly.GetTypes().Where(t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine") || t.Namespace.StartsWith("UnityEngine.Purchasing") || t.Name == "Social"));
			// The first call only records the values and returns. Every later call writes the
			// recorded values back.
			if (statics == null) {
				statics = new Dictionary<FieldInfo, object>();
				foreach (Type t in types) {
					// Open generic types are skipped, because their static fields cannot be read
					// without type arguments.
					if (t.IsGenericTypeDefinition) continue;
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						// Constants and readonly statics are skipped, so only fields that can be
						// reassigned go into the snapshot.
						if (f.IsLiteral || f.IsInitOnly) continue;
						statics[f] = Copy(f.GetValue(null));
					}
				}
				return;
			}
			// Each restore hands out a fresh copy, so the game changing an array or list during a
			// session never alters the snapshot.
			foreach (KeyValuePair<FieldInfo, object> s in statics) s.Key.SetValue(null, Copy(s.Value));
		}

		/// <summary>
		/// A shallow copy: arrays are cloned and a List&lt;T&gt; is rebuilt through its copying
		/// constructor, while the elements themselves stay shared. Any other object, such as a
		/// dictionary, is returned as the same instance.
		/// </summary>
		static object Copy(object v)
		{
			if (v is Array a) return a.Clone();
			if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(v.GetType(), v);
			return v;
		}

		public bool Execute(string line)
		{
			// Empty entries are dropped, so repeated spaces are harmless. A blank line, or a line
			// whose first word starts with "#", does nothing.
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return true;
			switch (w[0]) {
			case "wait": EngineHost.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			case "look": Look(); break;
			case "prefs": Prefs(); break;
			// The remaining words are joined back together, so object names and paths that contain
			// spaces still match.
			case "tap": Tap(string.Join(" ", w.Skip(1))); break;
			case "press": Trigger(string.Join(" ", w.Skip(1)), true); break;
			case "release": Trigger(string.Join(" ", w.Skip(1)), false); break;
			// Numbers are parsed with the invariant culture, so "0.5" reads the same on any
			// locale.
			case "drag": Drag(w.Skip(1).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray()); break;
			case "key":
				if (w.Length > 1 && w[1] == "escape") { Input.PressKey(KeyCode.Escape); EngineHost.Frame(); }
				else Say("?");
				break;
			case "pause": EngineHost.SendApplicationPause(true); EngineHost.Frame(); break;
			case "resume": EngineHost.SendApplicationPause(false); EngineHost.Frame(); break;
			// Returns at once, so no scene change is reported after a quit.
			case "quit": EngineHost.SendApplicationQuit(); return false;
			default: Say("?"); break;
			}
			if (Application.loadedLevelName != scene) Say("-> scene " + (scene = Application.loadedLevelName));
			// Game code can ask to quit during the frames this command ran; returning false ends
			// the read loop in Main.
			return !EngineHost.QuitRequested;
		}

		static void Say(string s) { EngineHost.Print(s); }

		public static string PathOf(Transform t)
		{
			// Builds a path by walking up the parents, e.g. "Managers/BGM" for the BGM child of
			// Managers.
			return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
		}

		/// <summary>
		/// Prints one line per enabled label, sprite, raw image, slider or 2D collider on each
		/// active object. An object holding several of these prints several lines, in the order
		/// EngineHost.AllObjects gives.
		/// </summary>
		void Look()
		{
			Say("scene " + Application.loadedLevelName + (Time.timeScale == 0 ? " (paused)" : ""));
			foreach (GameObject go in EngineHost.AllObjects()) {
				if (!go.activeInHierarchy) continue;
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && label.enabled)
					Say("  " + PathOf(go.transform) + ": \"" + label.text + "\"" + Colour(label.color));
				UISprite sprite = go.GetComponent<UISprite>();
				if (sprite != null && sprite.enabled)
					Say("  " + PathOf(go.transform) + ": [" + sprite.spriteName + "]" + Colour(sprite.color));
				UnityEngine.UI.RawImage raw = go.GetComponent<UnityEngine.UI.RawImage>();
				if (raw != null && raw.enabled)
					Say("  " + PathOf(go.transform) + ": <" + (raw.texture == null ? "" : raw.texture.width + "x" + raw.texture.height) + ">" + Colour(raw.color));
				UISlider slider = go.GetComponent<UISlider>();
				if (slider != null && slider.enabled)
					Say("  " + PathOf(go.transform) + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture) + Colour(slider.color));
				Collider2D box = go.GetComponent<Collider2D>();
				if (box != null && box.enabled)
					Say(string.Format(CultureInfo.InvariantCulture, "  {0} at ({1:0.#}, {2:0.#})", PathOf(go.transform), go.transform.position.x, go.transform.position.y));
			}
		}

		static string Colour(Color c)
		{
			// Opaque white is left out. For example, the popup images from MarketingPopup are
			// clear until shown and print " rgba(1,1,1,0)".
			if (c.r == 1 && c.g == 1 && c.b == 1 && c.a == 1) return "";
			return string.Format(CultureInfo.InvariantCulture, " rgba({0:0.##},{1:0.##},{2:0.##},{3:0.##})", c.r, c.g, c.b, c.a);
		}

		void Prefs()
		{
			string file = Path.Combine(Application.persistentDataPath, "prefs.txt");
			if (!File.Exists(file)) { Say("no prefs"); return; }
			foreach (string l in File.ReadAllLines(file)) {
				string[] p = l.Split('\t');
				// The prefs file is tab-separated; only the first and third fields are printed,
				// and lines with fewer than three fields are skipped.
				if (p.Length >= 3) Say("  " + p[0] + " = " + p[2]);
			}
		}

		/// <summary>
		/// Matches either the exact name or a path that ends in "/" plus the name, and the first
		/// match in AllObjects order wins. For example, "BuyButton" exists in several store
		/// dialogs, while "MagicDialog/BuyButton" picks one of them.
		/// </summary>
		public static GameObject Find(string name, bool activeOnly)
		{
			foreach (GameObject go in EngineHost.AllObjects()) {
				if (activeOnly && !go.activeInHierarchy) continue;
				if (go.name == name || PathOf(go.transform).EndsWith("/" + name)) return go;
			}
			return null;
		}

		GameObject Target(string name)
		{
			GameObject go = Find(name, true);
			// Tells an object that exists but is inactive apart from one that does not exist at
			// all.
			if (go == null) Say(Find(name, false) != null ? name + " is inactive" : "no " + name);
			return go;
		}

		void Tap(string name)
		{
			GameObject go = Target(name);
			if (go == null) return;
			UIButton button = go.GetComponent<UIButton>();
			// A disabled button stops the whole tap, including the OnClick message and the frame.
			if (button != null && !button.isEnabled) { Say(name + " is disabled"); return; }
			// The delegate lists are copied with ToArray before running, so handlers that change
			// the list do not break the loop. The button's onClick runs first, then the trigger's
			// onClick, then the OnClick message, then one frame.
			if (button != null) foreach (EventDelegate d in button.onClick.ToArray()) d.Execute();
			UIEventTrigger trigger = go.GetComponent<UIEventTrigger>();
			if (trigger != null) foreach (EventDelegate d in trigger.onClick.ToArray()) d.Execute();
			go.SendMessage("OnClick");
			EngineHost.Frame();
		}

		void Trigger(string name, bool press)
		{
			GameObject go = Target(name);
			if (go == null) return;
			UIEventTrigger trigger = go.GetComponent<UIEventTrigger>();
			// Press and release run only the trigger's own lists and send no message, then advance
			// one frame.
			if (trigger != null) foreach (EventDelegate d in (press ? trigger.onPress : trigger.onRelease).ToArray()) d.Execute();
			EngineHost.Frame();
		}

		// drag X1 Y1 X2 Y2 S: one finger from the first screen point to the second over S seconds.
		void Drag(float[] a)
		{
			if (a.Length < 5) { Say("?"); return; }
			Vector2 from = new Vector2(a[0], a[1]), to = new Vector2(a[2], a[3]), last = from;
			// The frame count is S divided by EngineHost.FrameTime, rounded, and at least 1. The
			// loop makes frames+1 samples: Began at the first point, Ended exactly at the second,
			// and Moved in between.
			int frames = Math.Max(1, (int)Math.Round(a[4] / EngineHost.FrameTime));
			for (int i = 0; i <= frames; i++) {
				Vector2 p = Vector2.Lerp(from, to, (float)i / frames);
				TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames ? TouchPhase.Ended : TouchPhase.Moved;
				Input.SetTouches(new Touch { position = p, deltaPosition = p - last, phase = phase, fingerId = 0 });
				// The mouse is held for every sample except the last, so mouse-driven code sees
				// the release at the end point.
				Input.SetMouse(i < frames, p);
				last = p;
				EngineHost.Frame();
			}
			// Touches are cleared and the mouse is released afterwards, without running another
			// frame.
			Input.SetTouches();
			Input.SetMouse(false, to);
		}
	}
}
