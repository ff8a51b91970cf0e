// Stands in for Unity's engine: objects, components and the scene hierarchy, only as far as the
// scripts and the example use them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b) {
			return ReferenceEquals(a, b) || (a is null ? b.destroyed : b is null && a.destroyed);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) {
			Transform source = original is GameObject g ? g.transform : ((Component) original).transform;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source.gameObject, null, map);
			foreach (var pair in map) {
				if (pair.Key is Component) {
					// Only public fields are copied, so private state starts at its defaults.
					// Unity also copies serialized private fields.
					foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
					}
				}
			}
			copy.name = source.gameObject.name + "(Clone)";
			copy.transform.localPosition = source.position;
			copy.transform.localRotation = source.rotation;
			foreach (MonoBehaviour b in copy.transform.GetComponentsInChildren<MonoBehaviour>()) {
				if (b.enabled) b.Send("OnEnable");
			}
			return map[original];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object copy = Instantiate(original);
			Transform t = copy is GameObject g ? g.transform : ((Component) copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(source.name, true);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1)) {
				map[c] = copy.Attach((Component) Activator.CreateInstance(c.GetType()));
			}
			if (parent is not null) copy.transform.SetParent(parent);
			foreach (Transform child in source.transform.children) Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>References into the cloned hierarchy point at the copy's own objects.</summary>
		static object Remap(object value, Dictionary<Object, Object> map) {
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Object[] array) {
				var copy = (Object[]) array.Clone();
				for (int i = 0; i < copy.Length; i++) copy[i] = (Object) Remap(copy[i], map);
				return copy;
			}
			return value;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			// A component passed here throws an InvalidCastException, while Unity's Destroy
			// removes just that component.
			Host.doomed.Add((GameObject) obj);
		}

		/// <summary>The live objects in creation order, as an array of exactly that type.</summary>
		public static Object[] FindObjectsOfType(Type type) {
			Component[] found = Host.objects.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			var result = (Object[]) Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return result;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool live;

		/// <summary>Joins the scene, unless the host is building templates.</summary>
		public GameObject(string name) : this(name, !Host.templates) {}

		internal GameObject(string name, bool live) {
			this.name = name;
			this.live = live;
			if (live) Host.objects.Add(this);
			Attach(new Transform());
		}

		public Transform transform { get { return (Transform) components[0]; } }
		public Renderer renderer { get { return transform.renderer; } }

		public T AddComponent<T>() where T : Component, new() {
			T c = Attach(new T());
			// Unity also sends Awake before OnEnable; this stub never sends Awake.
			if (live && c is MonoBehaviour b) b.Send("OnEnable");
			return c;
		}

		internal T Attach<T>(T c) where T : Component {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		internal void Send(string message) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) b.Send(message);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(string type) {
			return gameObject.components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public T GetComponentInChildren<T>() where T : Component {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>This object and its children, depth first, disabled components included.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component {
			var found = new List<T>(gameObject.components.OfType<T>());
			foreach (Transform child in transform.children) found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}
	}

	public sealed class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent(Transform value) {
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		public Transform GetChild(int index) { return children[index]; }
		public int GetChildCount() { return children.Count; }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>Calls the message by name, private methods included.</summary>
		internal void Send(string message) {
			MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) ((Action) Delegate.CreateDelegate(typeof(Action), this, m))();
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
		bool ownMaterial;

		/// <summary>The first read after a material is set gives this renderer its own copy.</summary>
		public Material material {
			get {
				if (!ownMaterial && sharedMaterial is not null) {
					sharedMaterial = new Material(sharedMaterial);
					ownMaterial = true;
				}
				return sharedMaterial;
			}
			set {
				sharedMaterial = value;
				ownMaterial = false;
			}
		}
	}

	public class MeshRenderer : Renderer {}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {}

	public class Material : Object {
		public Color color;

		public Material() {}

		public Material(Material source) {
			name = source.name;
			color = source.color;
		}

		public void SetColor(string property, Color value) {
			// Other property names are ignored here, while Unity stores them on the material.
			if (property == "_Color") color = value;
		}
	}
}
