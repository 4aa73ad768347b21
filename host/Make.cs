// Small helpers the scene builders share to lay out objects, widgets and their wiring in code, as
// the Unity editor would hold them in a scene.
using UnityEngine;

namespace Host
{
	public static class Make
	{
		public static GameObject Obj(string name, GameObject parent = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			if (!active) go.SetActive(false);
			return go;
		}

		// A new child object holding a component of type T.
		public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
		{
			return Obj(name, parent, active).AddComponent<T>();
		}

		public static UILabel Label(string name, GameObject parent, string text = "")
		{
			UILabel l = Add<UILabel>(name, parent);
			l.text = text;
			return l;
		}

		public static UISprite Sprite(string name, GameObject parent, string sprite = "")
		{
			UISprite s = Add<UISprite>(name, parent);
			s.spriteName = sprite;
			return s;
		}

		public static EventDelegate Call(MonoBehaviour target, string method)
		{
			return new EventDelegate(target, method);
		}

		// A tappable button (UISprite + UIButton) whose onClick calls target.method.
		public static UIButton Button(string name, GameObject parent, MonoBehaviour target, string method, string sprite = "")
		{
			UISprite s = Sprite(name, parent, sprite);
			UIButton b = s.gameObject.AddComponent<UIButton>();
			if (target != null) b.onClick.Add(Call(target, method));
			return b;
		}

		// An object the player presses and releases (NGUI's UIEventTrigger).
		public static UIEventTrigger Trigger(string name, GameObject parent, EventDelegate press, EventDelegate release)
		{
			UIEventTrigger t = Add<UIEventTrigger>(name, parent);
			if (press != null) t.onPress.Add(press);
			if (release != null) t.onRelease.Add(release);
			return t;
		}

		public static BoxCollider2D Box(GameObject go, float width, float height)
		{
			BoxCollider2D c = go.AddComponent<BoxCollider2D>();
			c.size = new Vector2(width, height);
			return c;
		}

		// A dialog window (inactive until shown) with its DialogManager.
		public static DialogManager Dialog(string name, GameObject parent)
		{
			return Add<DialogManager>(name, parent, false);
		}

		// A tween resetter (DoTweenReseter or TweenReseter) over one DOTween animation on the same object.
		public static T Reseter<T>(GameObject go) where T : DoTweenReseter
		{
			T r = go.AddComponent<T>();
			r.tweens = new[] { go.AddComponent<DG.Tweening.DOTweenAnimation>() };
			return r;
		}

		// The toast label every screen has (tag ToastMessenger).
		public static ToastMessenger Toast(GameObject parent)
		{
			ToastMessenger t = Add<ToastMessenger>("Toast", parent);
			t.gameObject.tag = "ToastMessenger";
			t.label = Label("ToastLabel", t.gameObject);
			t.label.gameObject.SetActive(false);
			return t;
		}

		public static Camera Camera(string name, string tag, float size)
		{
			Camera c = Add<Camera>(name);
			c.gameObject.tag = tag;
			c.orthographicSize = size;
			c.orthographic = true;
			return c;
		}
	}
}
