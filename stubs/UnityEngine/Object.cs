// Stand-in for the Unity engine (not Unity's code): scene objects, components and their hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// A destroyed object counts as null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			return ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
		}
		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static GameObject Instantiate(GameObject original) {
			return Instantiate(original, original.transform.position, Quaternion.identity);
		}
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject clone = original.Copy(null);
			clone.name += "(Clone)";
			// Clones are always made active, unlike Unity, where a clone keeps the original's
			// activeSelf.
			clone.active = true;
			clone.transform.position = position;
			Player.Wake(clone.GetComponentsInChildren<MonoBehaviour>());
			return clone;
		}

		/// <summary>
		/// Takes effect at once, so the object is null and out of Player.objects for the rest of
		/// the frame; Unity defers destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(GameObject obj) {
			obj.destroyed = true;
			foreach (Component c in obj.components) {
				c.destroyed = true;
			}
			Player.objects.Remove(obj);
			obj.transform.p?.children.Remove(obj.transform);
			foreach (Transform child in obj.transform.children.ToArray()) {
				Destroy(child.gameObject);
			}
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.p == null || transform.p.gameObject.activeInHierarchy);

		/// <summary>
		/// Sends no OnEnable or OnDisable, as Unity does.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}
		public T GetComponentInChildren<T>() {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}
		// Self first, then the children; inactive objects are left out, as by Unity's default.
		public T[] GetComponentsInChildren<T>() {
			IEnumerable<T> found = components.OfType<T>();
			foreach (Transform child in transform.children) {
				found = found.Concat(child.gameObject.GetComponentsInChildren<T>());
			}
			return activeInHierarchy ? found.ToArray() : new T[0];
		}

		// Copies the object and its children, components field by field.
		internal GameObject Copy(Transform parent) {
			// Fields are copied shallowly, and references into the copied hierarchy still point at
			// the originals, unlike Unity, which remaps them to the clone.
			GameObject g = (GameObject)MemberwiseClone();
			g.components = components.Select(c => c.CopyTo(g)).ToList();
			g.transform.children = new List<Transform>();
			g.transform.p = parent;
			parent?.children.Add(g.transform);
			Player.objects.Add(g);
			foreach (Transform child in transform.children) {
				child.gameObject.Copy(g.transform);
			}
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}
		public T GetComponentInParent<T>() {
			T c = GetComponent<T>();
			return c != null || transform.p == null ? c : transform.p.GetComponentInParent<T>();
		}

		internal Component CopyTo(GameObject owner) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour m) {
				m.awoken = m.started = false;
			}
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) {
			Player.Resume(this, routine);
		}
	}

	public class Transform : Component {
		internal Transform p;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 local;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Vector3 position {
			get => p == null ? local : p.position + local;
			set => local = p == null ? value : value - p.position;
		}
		// Setting the parent keeps the world position.
		public Transform parent {
			get => p;
			set {
				Vector3 world = position;
				p?.children.Remove(this);
				p = value;
				p?.children.Add(this);
				position = world;
			}
		}

		// Nothing is drawn, so no rotation is kept.
		public void Rotate(Vector3 axis, float angle) {
		}
	}
}
