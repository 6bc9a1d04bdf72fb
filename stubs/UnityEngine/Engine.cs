// Stands in for the Unity engine: the objects alive in the player, and the parts of the frame loop
// that EngineHost.Step runs in order. Lifecycle methods are private in the scripts, so they are found
// by name through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Engine {
		internal static bool inStep;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		private static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		/// <summary>The method of that name and number of parameters on the behaviour's class or a base.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int paramCount) {
			string key = type.AssemblyQualifiedName + ":" + name + ":" + paramCount;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) {
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition) {
						found = m;
						break;
					}
				}
				if (found != null) {
					break;
				}
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls the method if the behaviour has it; an IEnumerator it returns runs as a coroutine.
		/// An exception is logged and the loop goes on, as in the player.</summary>
		internal static void Call(MonoBehaviour mb, string name, params object[] args) {
			MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
			if (m == null) {
				return;
			}
			try {
				object ret = m.Invoke(mb, args.Length == 0 ? null : args);
				IEnumerator routine = ret as IEnumerator;
				if (routine != null) {
					mb.StartCoroutine(routine);
				}
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e);
			}
		}

		internal static List<MonoBehaviour> LiveBehaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				if (go.destroyed || !go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && mb.awoken && mb.enabled) {
						list.Add(mb);
					}
				}
			}
			return list;
		}

		internal static void RunStarts() {
			foreach (MonoBehaviour mb in LiveBehaviours()) {
				if (!mb.started && IsRunning(mb)) {
					mb.started = true;
					Call(mb, "Start");
				}
			}
		}

		private static bool IsRunning(MonoBehaviour mb) {
			return !mb.destroyed && !mb.gameObject.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		/// <summary>Update and LateUpdate go to started behaviours; the application events go to all.</summary>
		internal static void Broadcast(string name, params object[] args) {
			bool frameMethod = name == "Update" || name == "LateUpdate";
			foreach (MonoBehaviour mb in LiveBehaviours()) {
				if (frameMethod && !mb.started) {
					continue;
				}
				if (IsRunning(mb)) {
					Call(mb, name, args);
				}
			}
		}

		internal static void RunCoroutines(bool endOfFrame) {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.finished) {
					continue;
				}
				if (co.owner.destroyed || co.owner.gameObject.destroyed || !co.owner.gameObject.activeInHierarchy) {
					co.Stop();
					continue;
				}
				if (co.Ready(endOfFrame)) {
					co.Resume();
				}
			}
			coroutines.RemoveAll(c => c.finished);
		}

		internal static void Destroy(Object obj) {
			if ((object)obj == null || obj.destroyed) {
				return;
			}
			if (inStep) {
				if (!pendingDestroys.Contains(obj)) {
					pendingDestroys.Add(obj);
				}
			} else {
				DestroyNow(obj);
			}
		}

		internal static void FlushDestroys() {
			while (pendingDestroys.Count > 0) {
				Object obj = pendingDestroys[0];
				pendingDestroys.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj) {
			if ((object)obj == null || obj.destroyed) {
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null) {
				DestroyGameObject(go);
				return;
			}
			Component c = obj as Component;
			if (c != null) {
				DestroyComponent(c);
				return;
			}
			obj.destroyed = true;
		}

		private static void DestroyGameObject(GameObject go) {
			foreach (Transform child in go.transform.children.ToArray()) {
				DestroyGameObject(child.gameObject);
			}
			if (go.destroyed) {
				return;
			}
			foreach (Component c in go.components.ToArray()) {
				if (c is Transform) {
					continue;
				}
				DestroyComponent(c);
			}
			go.destroyed = true;
			go.transform.destroyed = true;
			Transform parent = go.transform.parent;
			if (parent != null) {
				parent.children.Remove(go.transform);
			}
			objects.Remove(go);
		}

		/// <summary>OnDisable if it had been enabled, OnDestroy if it had woken; its coroutines end.</summary>
		private static void DestroyComponent(Component c) {
			if (c.destroyed) {
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				if (mb.onEnableCalled) {
					mb.onEnableCalled = false;
					Call(mb, "OnDisable");
				}
				if (mb.awoken) {
					Call(mb, "OnDestroy");
				}
				StopCoroutines(mb, null);
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match) {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.owner == (object)owner && (match == null || match(co))) {
					co.Stop();
				}
			}
		}

		/// <summary>Awake and OnEnable of a component whose object is (or becomes) active.</summary>
		internal static void Activate(MonoBehaviour mb) {
			if (!mb.awoken) {
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy && !mb.onEnableCalled) {
				mb.onEnableCalled = true;
				Call(mb, "OnEnable");
			}
		}

		internal static void Deactivate(MonoBehaviour mb) {
			if (mb.onEnableCalled) {
				mb.onEnableCalled = false;
				Call(mb, "OnDisable");
			}
		}
	}
}
