// Stand-in for UnityEngine's object model: Object, GameObject, Component, MonoBehaviour, Transform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other && this == other; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Engine.destroys.Add(obj); }

		public static void DontDestroyOnLoad(Object obj) {
			((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;
		}

		/// <summary>
		/// Only a GameObject can be copied in this stub, and a component argument fails the cast;
		/// Unity also takes a component, copies its object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Enable(copy);
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform;
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T found && !c.destroyed) return found;
			}
			return default(T);
		}

		public void SetActive(bool value) {
			var before = new Dictionary<GameObject, bool>();
			foreach (GameObject go in Engine.Tree(this)) before[go] = go.activeInHierarchy;
			activeSelf = value;
			if (Engine.building) return;
			foreach (var pair in before) {
				if (!pair.Value && pair.Key.activeInHierarchy) Engine.Enable(pair.Key, false);
				else if (pair.Value && !pair.Key.activeInHierarchy) Engine.Disable(pair.Key);
			}
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		internal GameObject Copy(Transform parent) {
			var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.components.Clear();
			foreach (Component c in components) {
				Component clone = c.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				if (clone is Transform t) {
					copy.transform = t;
					t.children = new List<Transform>();
					t.parentTransform = parent;
					parent?.children.Add(t);
				}
			}
			foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		internal Component Clone() {
			var clone = (Component)MemberwiseClone();
			clone.awoken = clone.started = false;
			return clone;
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) {
			Engine.invokes.Add((this, methodName, Time.time + time));
		}
	}

	public class Transform : Component, IEnumerable {
		internal Vector3 localPosition;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		public Vector3 position {
			// World position here is the parent's position plus the local offset, leaving out the
			// parent's rotation and scale, which Unity applies.
			get { return parentTransform ? parentTransform.position + localPosition : localPosition; }
			set { localPosition = parentTransform ? value - parentTransform.position : value; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform Find(string name) {
			// Matches only the exact name of a direct child; Unity's Find also takes a
			// slash-separated path.
			return children.Find(child => child.gameObject.name == name);
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
