// Stands in for the Unity engine: UnityEngine.Object, the base of every engine object. As in the player,
// a destroyed object compares equal to null.
using System;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		private string _name;

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		public HideFlags hideFlags { get; set; }

		public static void Destroy(Object obj) {
			Engine.Destroy(obj);
		}

		/// <summary>Keeps the object (its root) through scene loads.</summary>
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			if (go == null && target is Component) {
				go = ((Component)target).gameObject;
			}
			if (go != null) {
				go.transform.root.gameObject.keptOnLoad = true;
			}
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Instantiate((Object)original);
		}

		/// <summary>A copy of a GameObject (or of a component's object) named "(Clone)", with new instances
		/// of its components (their fields copied) whose Awake and OnEnable run as for any new object;
		/// other objects are copied field by field.</summary>
		internal static Object Instantiate(Object original) {
			if (original == null) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject;
			Component c = original as Component;
			if (go != null || c != null) {
				GameObject copy = (go ?? c.gameObject).Clone(null);
				copy.name += "(Clone)";
				return go != null ? (Object)copy : copy.GetComponent(c.GetType());
			}
			return (Object)original.MemberwiseClone();
		}

		/// <summary>The first component of that type on an active object of the scene.</summary>
		public static T FindObjectOfType<T>() where T : Object {
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (go.destroyed || !go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components) {
					T found = c as T;
					if (found != null && !c.destroyed) {
						return found;
					}
				}
			}
			return null;
		}

		public int GetInstanceID() {
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			Object o = other as Object;
			if (o == null && other != null) {
				return false;
			}
			return this == o;
		}

		public override int GetHashCode() {
			return GetInstanceID();
		}

		public override string ToString() {
			return (name ?? "") + " (" + GetType().FullName + ")";
		}
	}

	[Flags]
	public enum HideFlags {
		None = 0,
		HideInHierarchy = 1
	}
}
