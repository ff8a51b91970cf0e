// Stands in for Unity's engine: the frame loop that the host drives, input, time, levels, saved
// values, sound and the GUI, which writes what it draws as lines of text.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>The engine's part that a host program drives: scenes by name, templates and frames.</summary>
	public static class Host {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		/// <summary>What the last frame drew and said, a line each.</summary>
		public static readonly List<string> said = new List<string>();
		/// <summary>The collider under the mouse, if any.</summary>
		public static Collider mouseOver;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static bool templates;
		internal static string level, button;
		internal static int mouseButton = -1;
		static Collider hovered;

		/// <summary>Objects built inside are templates outside the scene, like prefabs.</summary>
		public static T Template<T>(Func<T> build) {
			templates = true;
			try { return build(); } finally { templates = false; }
		}

		/// <summary>Destroys every object of the scene and builds the scene of that name.</summary>
		public static void Load(string scene) {
			foreach (GameObject g in objects.ToArray()) Kill(g);
			mouseOver = hovered = null;
			said.Add("load: " + scene);
			scenes[scene]();
		}

		/// <summary>One frame: its input and length, the messages, then the destroys and a level load.</summary>
		public static void Step(float deltaTime, string buttonUp = null, int mouseButtonUp = -1) {
			said.Clear();
			Time.deltaTime = deltaTime;
			button = buttonUp;
			mouseButton = mouseButtonUp;
			MonoBehaviour[] live = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour b in live.Where(b => !b.started && b.enabled)) {
				b.started = true;
				b.Send("Start");
			}
			Collider hit = mouseOver is not null && !mouseOver.destroyed && mouseOver.enabled ? mouseOver : null;
			if (hovered is not null && !ReferenceEquals(hovered, hit) && !hovered.destroyed) hovered.gameObject.Send("OnMouseExit");
			hovered = hit;
			hit?.gameObject.Send("OnMouseOver");
			foreach (MonoBehaviour b in live.Where(b => b.started && b.enabled)) b.Send("Update");
			foreach (MonoBehaviour b in live.Where(b => b.started && b.enabled)) b.Send("OnGUI");
			foreach (GameObject g in doomed.ToArray()) Kill(g);
			doomed.Clear();
			string next = level;
			level = null;
			if (next != null) Load(next);
			button = null;
			mouseButton = -1;
		}

		/// <summary>OnDestroy for each behaviour, then the object leaves its parent and the scene.</summary>
		static void Kill(GameObject g) {
			if (g.destroyed) return;
			g.destroyed = true;
			foreach (Component c in g.components) {
				if (g.live && c is MonoBehaviour b) b.Send("OnDestroy");
				c.destroyed = true;
			}
			foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
			g.transform.SetParent(null);
			objects.Remove(g);
		}
	}

	public static class Input {
		/// <summary>True in the one frame that the host says.</summary>
		public static bool GetButtonUp(string name) { return name == Host.button; }
		public static bool GetMouseButtonUp(int button) { return button == Host.mouseButton; }
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public static class Screen {
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static bool lockCursor { get; set; }
	}

	public static class Application {
		/// <summary>The load happens at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.level = name; }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
	}

	public static class Debug {
		public static void Log(object message) { Host.said.Add("log: " + message); }
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play() {
			if (clip is not null) Host.said.Add("sound: " + clip.name);
		}
	}

	public class Texture : Object {
		public int width, height;
	}

	public class GUIStyle {}

	/// <summary>The stand-in renderer: each label or texture drawn is a line of text.</summary>
	public static class GUI {
		public static void Label(Rect position, string text, GUIStyle style) { Host.said.Add("label: " + text); }
		public static void DrawTexture(Rect position, Texture image) { Host.said.Add("texture: " + image.name); }
	}
}
