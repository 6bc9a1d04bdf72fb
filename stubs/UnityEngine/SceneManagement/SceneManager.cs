// Stands in for the Unity engine: scenes. Scenes are engine data, so the host registers which
// components each build index's object carries (EngineHost.RegisterScene); a load runs at the start of
// the next frame, destroys what DontDestroyOnLoad did not keep and makes the new scene's object.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode {
		Single = 0
	}

	public struct Scene {
		internal int handle;
		internal int index;

		/// <summary>-1 before any scene is loaded.</summary>
		public int buildIndex {
			get { return handle == 0 ? -1 : index; }
		}
	}

	public static class SceneManager {
		private class Registration {
			public string name;
			public Type[] components;
		}

		private class PendingLoad {
			public int buildIndex;
			public AsyncOperation operation;
		}

		private static readonly Dictionary<int, Registration> registered = new Dictionary<int, Registration>();
		private static readonly List<PendingLoad> pending = new List<PendingLoad>();
		private static Scene active;
		private static int nextHandle;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;
		public static event UnityAction<Scene, Scene> activeSceneChanged;

		internal static void Register(int buildIndex, string name, Type[] components) {
			registered[buildIndex] = new Registration { name = name, components = components ?? new Type[0] };
		}

		public static Scene GetActiveScene() {
			return active;
		}

		/// <summary>Loads the scene (in place of the others) at the start of the next frame.</summary>
		public static void LoadScene(int sceneBuildIndex) {
			Queue(sceneBuildIndex);
		}

		/// <summary>As LoadScene; the operation is done once the scene is loaded.</summary>
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) {
			return Queue(sceneBuildIndex);
		}

		private static AsyncOperation Queue(int buildIndex) {
			if (!registered.ContainsKey(buildIndex)) {
				Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded because it has not been registered (EngineHost.RegisterScene)");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			pending.Add(new PendingLoad { buildIndex = buildIndex, operation = op });
			return op;
		}

		/// <summary>Runs the queued loads (start of a frame).</summary>
		internal static void ProcessPending() {
			while (pending.Count > 0) {
				PendingLoad load = pending[0];
				pending.RemoveAt(0);
				Load(load.buildIndex);
				load.operation.isDone = true;
			}
		}

		/// <summary>Destroys the root objects not kept, raises sceneUnloaded, makes the new scene's object
		/// (Awake and OnEnable of its components run), then raises activeSceneChanged and sceneLoaded.</summary>
		private static void Load(int buildIndex) {
			Registration reg = registered[buildIndex];
			Scene old = active;
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) {
					Engine.DestroyNow(go);
				}
			}
			if (old.handle != 0) {
				Raise(() => sceneUnloaded?.Invoke(old));
			}
			Scene scene = new Scene { handle = ++nextHandle, index = buildIndex };
			active = scene;
			// As in the player, every component is on the object before the first Awake runs.
			GameObject sceneObject = new GameObject(reg.name);
			sceneObject.SetActive(false);
			foreach (Type t in reg.components) {
				sceneObject.AddComponent(t);
			}
			sceneObject.SetActive(true);
			Raise(() => activeSceneChanged?.Invoke(old, scene));
			Raise(() => sceneLoaded?.Invoke(scene, LoadSceneMode.Single));
		}

		/// <summary>An exception in a handler is logged, as the player does.</summary>
		private static void Raise(Action raise) {
			try {
				raise();
			} catch (Exception e) {
				Debug.LogException(e);
			}
		}
	}
}
