// Stands in for the Unity engine: Component and Behaviour, what a GameObject carries.
using System;

namespace UnityEngine {
	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject != null ? gameObject.name : base.name; }
			set {
				if (gameObject != null) {
					gameObject.name = value;
				} else {
					base.name = value;
				}
			}
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		private bool _enabled = true;

		/// <summary>Turning a behaviour off stops its Update; OnEnable/OnDisable run as it changes.</summary>
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) {
					return;
				}
				_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb == null || destroyed || gameObject == null || !gameObject.activeInHierarchy) {
					return;
				}
				if (value) {
					Engine.Activate(mb);
				} else {
					Engine.Deactivate(mb);
				}
			}
		}
	}
}
