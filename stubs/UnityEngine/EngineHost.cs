// Stands in for the Unity engine: the player's frame loop, which the host program and the tests drive.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class EngineHost {
		/// <summary>Time.deltaTime of every frame (fixed, so that runs are repeatable).</summary>
		public static float frameTime = 1f / 30f;
		/// <summary>Raised once a frame after the Updates, coroutines, Invokes and LateUpdates.</summary>
		public static event Action onFrame;
		/// <summary>Set by Application.Quit.</summary>
		public static bool quitRequested;

		/// <summary>What the object of the scene with this build index carries.</summary>
		public static void RegisterScene(int buildIndex, string name, params Type[] components) {
			SceneManager.Register(buildIndex, name, components);
		}

		/// <summary>One frame: a pending scene load, new components' Start, Update, coroutines, Invoke,
		/// LateUpdate, end-of-frame coroutines, pending destroys, then onFrame.</summary>
		public static void Step() {
			Time.Advance(frameTime);
			Engine.inStep = true;
			try {
				SceneManager.ProcessPending();
				Engine.RunStarts();
				Engine.Broadcast("Update");
				Engine.RunCoroutines(false);
				Engine.RunInvokes();
				Engine.Broadcast("LateUpdate");
				Engine.RunCoroutines(true);
			} finally {
				Engine.inStep = false;
			}
			Engine.FlushDestroys();
			Action handlers = onFrame;
			if (handlers != null) {
				foreach (Action handler in handlers.GetInvocationList()) {
					try {
						handler();
					} catch (Exception e) {
						Debug.LogException(e);
					}
				}
			}
			Engine.FlushDestroys();
		}

		public static void RunFrames(int n) {
			for (int i = 0; i < n; i++) {
				Step();
			}
		}

		public static void RaiseApplicationPause(bool paused) {
			Engine.Broadcast("OnApplicationPause", paused);
		}

		public static void RaiseApplicationFocus(bool focus) {
			Engine.Broadcast("OnApplicationFocus", focus);
		}

		public static void RaiseApplicationQuit() {
			Engine.Broadcast("OnApplicationQuit");
			PlayerPrefs.SaveIfLoaded();
		}

		/// <summary>For tests: destroys every object, drops coroutines, Invokes and pending loads, zeroes
		/// Time. The onFrame handlers and the registered scenes stay.</summary>
		public static void Reset() {
			Engine.DestroyAll();
			SceneManager.ResetState();
			Time.ResetClock();
			quitRequested = false;
		}
	}
}
