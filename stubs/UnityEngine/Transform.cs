// Stands in for the Unity engine: Transform, the place of a GameObject in the object tree (its parent,
// children, and local scale).
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		internal Transform parent;
		private Vector3 _localScale = Vector3.one;

		internal Transform() {
		}

		public Vector3 localScale {
			get { return _localScale; }
			set { _localScale = value; }
		}

		internal Transform root {
			get { return parent == null ? this : parent.root; }
		}

		/// <summary>A point of this object's space in world space: scaled, then the parent's turn.</summary>
		public Vector3 TransformPoint(Vector3 p) {
			Vector3 local = Vector3.Scale(_localScale, p);
			return parent == null ? local : parent.TransformPoint(local);
		}

		/// <summary>Puts the object under p, keeping its local values.</summary>
		internal void SetParent(Transform p) {
			bool wasActive = gameObject.activeInHierarchy;
			if (parent != null) {
				parent.children.Remove(this);
			}
			parent = p;
			if (p != null) {
				p.children.Add(this);
			}
			bool nowActive = gameObject.activeInHierarchy;
			if (wasActive != nowActive) {
				gameObject.HierarchyActiveChanged(nowActive);
			}
		}

		internal void CopyFrom(Transform other) {
			_localScale = other._localScale;
		}
	}
}
