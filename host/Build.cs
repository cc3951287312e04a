using System;
using UnityEngine;

namespace Host
{
	/// <summary>Helpers that make the scenes' and prefabs' objects with blank art.</summary>
	static class Build
	{
		public static GameObject Go(string name, Transform parent = null, string tag = null, bool active = true, float x = 0, float y = 0)
		{
			var go = new GameObject(name);
			if (tag != null) go.tag = tag;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, 0);
			go.SetActive(active);
			return go;
		}

		public static T Add<T>(this GameObject go, Action<T> init = null) where T : Component
		{
			T c = go.AddComponent<T>();
			init?.Invoke(c);
			return c;
		}

		public static UILabel Label(string name, Transform parent, string text = "", bool active = true)
		{
			return Go(name, parent, active: active).Add<UILabel>(l => l.text = text);
		}

		public static UISprite Sprite(string name, Transform parent, string sprite = "", bool active = true)
		{
			return Go(name, parent, active: active).Add<UISprite>(s => s.spriteName = sprite);
		}

		public static SpriteRenderer Art(this GameObject go, float width = 1, float height = 1)
		{
			return go.Add<SpriteRenderer>(r => r.sprite = new Sprite { bounds = new Bounds { size = new Vector3(width, height, 0) } });
		}

		public static Collider Body(this GameObject go, float radius)
		{
			return go.Add<Collider>(c => c.radius = radius);
		}

		public static AnimationClip Clip(bool loop = false) { return new AnimationClip { loop = loop }; }

		/// <summary>An Animator with clips keyed by state or parameter; the default one plays on activation.</summary>
		public static Animator Anim(this GameObject go, string defaultClip = null, params (string key, AnimationClip clip)[] clips)
		{
			return go.Add<Animator>(a =>
			{
				a.defaultClip = defaultClip;
				foreach (var c in clips) a.clips[c.key] = c.clip;
			});
		}

		/// <summary>A clipping bar as SectionForm and BattleManager use them (UIPanel with a Clip).</summary>
		public static UIPanel Bar(string name, Transform parent, float max, bool vertical = false, bool active = true)
		{
			GameObject go = Go(name, parent, active: active);
			UIPanel panel = go.Add<UIPanel>(p => p.clipRange = new Vector4(0, 0, max, max));
			go.Add<Clip>(c => { c.panel = panel; c.MAX_SIZE = max; c.size = (int)max; c.step = 5; c.isVer = vertical; });
			return panel;
		}

		public static Stars Stars(string name, Transform parent)
		{
			GameObject go = Go(name, parent);
			for (int i = 1; i <= 5; i++) Go(i.ToString(), go.transform).Anim();
			return go.Add<Stars>();
		}

		/// <summary>Wires the button as the scripts wire theirs: its tap sends the handler to the script's object.</summary>
		public static GameObject Tap(this GameObject button, GameObject script, string handler)
		{
			UIEventListener.Get(button).onClick = b => script.SendMessage(handler);
			return button;
		}

		public static AudioSource Sound(this GameObject go) { return go.Add<AudioSource>(); }
	}
}
