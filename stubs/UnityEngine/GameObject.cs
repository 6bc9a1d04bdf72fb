// Stands in for the Unity engine: GameObject, a named object in the scene that carries components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		internal bool isAsset;
		private bool _activeSelf = true;
		private readonly Transform _transform;

		public GameObject(string name) {
			this.name = name;
			_transform = new Transform();
			_transform.gameObject = this;
			components.Add(_transform);
			Engine.objects.Add(this);
		}

		public Transform transform {
			get { return _transform; }
		}

		public bool activeSelf {
			get { return _activeSelf; }
		}

		public bool activeInHierarchy {
			get {
				if (!_activeSelf || isAsset) {
					return false;
				}
				Transform parent = _transform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (_activeSelf == value) {
				return;
			}
			bool wasActive = activeInHierarchy;
			_activeSelf = value;
			bool nowActive = activeInHierarchy;
			if (wasActive != nowActive) {
				HierarchyActiveChanged(nowActive);
			}
		}

		internal void HierarchyActiveChanged(bool nowActive) {
			foreach (Component c in components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) {
					continue;
				}
				if (nowActive) {
					Engine.Activate(mb);
				} else {
					Engine.Deactivate(mb);
				}
			}
			if (!nowActive) {
				foreach (Coroutine co in Engine.coroutines.ToArray()) {
					if (co.owner.gameObject == (object)this) {
						co.Stop();
					}
				}
			}
			foreach (Transform child in _transform.children.ToArray()) {
				if (child.gameObject.activeSelf) {
					child.gameObject.HierarchyActiveChanged(nowActive);
				}
			}
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Makes the component; on an active object its Awake and OnEnable run at once.</summary>
		public Component AddComponent(Type componentType) {
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && activeInHierarchy) {
				Engine.Activate(mb);
			}
			return c;
		}

		public T GetComponent<T>() {
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (!c.destroyed && type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		/// <summary>The first active object of that name in the scene, or null.</summary>
		public static GameObject Find(string name) {
			// Only the whole name is compared, so a path such as "Parent/Child", which Unity's
			// Find resolves through the hierarchy, finds nothing here unless an object bears that
			// exact name.
			foreach (GameObject go in Engine.objects) {
				if (!go.destroyed && go.activeInHierarchy && go.name == name) {
					return go;
				}
			}
			return null;
		}

		/// <summary>Takes the object out of the scene: a loaded prefab, which only its copies join.</summary>
		internal void MakeAsset() {
			isAsset = true;
			Engine.objects.Remove(this);
		}

		/// <summary>A copy of this object and its children, each component a new instance with the
		/// fields of the original.</summary>
		internal GameObject Clone(Transform parent) {
			GameObject copy = new GameObject(name);
			copy._activeSelf = _activeSelf;
			copy._transform.CopyFrom(_transform);
			if (parent != null) {
				copy._transform.SetParent(parent);
			}
			foreach (Component c in components) {
				if (c is Transform || c.destroyed) {
					continue;
				}
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				// Every instance field is copied as it stands, private and unserialized ones
				// included, and references to objects inside the copied hierarchy still point at
				// the originals; Unity copies only serialized fields and remaps such references to
				// the copies.
				for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						f.SetValue(nc, f.GetValue(c));
					}
				}
				MonoBehaviour nmb = nc as MonoBehaviour;
				if (nmb != null) {
					nmb.ResetEngineState();
				}
				nc.gameObject = copy;
				copy.components.Add(nc);
			}
			foreach (Transform child in _transform.children) {
				child.gameObject.Clone(copy._transform);
			}
			if (parent == null && copy.activeInHierarchy) {
				copy.HierarchyActiveChanged(true);
			}
			return copy;
		}
	}
}
