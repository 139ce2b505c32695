// Stand-in for the Unity engine, not Unity itself: only the members the scripts call. It has no screen,
// so each change a player would see (a text, a sprite, an object shown or hidden, a sound) prints a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class HideInInspector : Attribute {}

	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine(message); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt (string key) { return ints.GetValueOrDefault(key); }
		public static void SetInt (string key, int value) { ints[key] = value; }
	}

	public class Sprite { public string name; }
	public class AudioClip { public string name; }

	public class GameObject {
		public string name;
		public bool activeSelf = true;
		public Transform transform;
		List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
		}

		// as Unity does, adding a component calls its Awake and OnEnable
		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			Call(c, "Awake");
			Call(c, "OnEnable");
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }

		public void SetActive (bool value) {
			Console.WriteLine(name + (value ? ": shown" : ": hidden"));
			if (value == activeSelf) return;
			activeSelf = value;
			foreach (Component c in components) Call(c, value ? "OnEnable" : "OnDisable");
		}

		static void Call (Component c, string method) {
			c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
		}
	}

	public class Component {
		public GameObject gameObject;
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component {}

	public class Transform : Component {
		List<Transform> children = new List<Transform>();
		/// <summary>
		/// Unlike Unity, which moves the transform out of its old parent and sets its parent, this
		/// only appends it to the new parent's children list.
		/// </summary>
		public void SetParent (Transform parent) { parent.children.Add(this); }
		/// <summary>
		/// Matches direct children by exact name only; Unity's Find also accepts a slash-separated
		/// path.
		/// </summary>
		public Transform Find (string name) { return children.Find(c => c.gameObject.name == name); }
	}

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) { Console.WriteLine(gameObject.name + ": sound " + clip.name); }
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		string shown;
		public string text {
			get { return shown; }
			set { shown = value; Console.WriteLine(gameObject.name + ": text \"" + value + "\""); }
		}
	}

	public class Image : Component {
		Sprite shown;
		public Sprite sprite {
			get { return shown; }
			set { shown = value; Console.WriteLine(gameObject.name + ": sprite " + value.name); }
		}
	}
}
