// Stands in for the Unity engine: the player's frame loop, which the host program and the tests drive.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class EngineHost {
		/// <summary>Time.deltaTime of every frame (fixed, so that runs are repeatable).</summary>
		public static float frameTime = 1f / 30f;
		/// <summary>Raised once a frame after the Updates, coroutines and LateUpdates.</summary>
		public static event Action onFrame;
		/// <summary>Set by Application.Quit.</summary>
		public static bool quitRequested;

		/// <summary>What the object of the scene with this build index carries.</summary>
		public static void RegisterScene(int buildIndex, string name, params Type[] components) {
			SceneManager.Register(buildIndex, name, components);
		}

		/// <summary>One frame: a pending scene load, new components' Start, Update, coroutines,
		/// LateUpdate, end-of-frame coroutines, pending destroys, then onFrame.</summary>
		public static void Step() {
			Time.Advance(frameTime);
			Engine.inStep = true;
			try {
				SceneManager.ProcessPending();
				Engine.RunStarts();
				Engine.Broadcast("Update");
				Engine.RunCoroutines(false);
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

		static readonly List<Action> later = new List<Action>();
		static bool laterHooked;

		/// <summary>Runs the action in the next frame's onFrame: the SDK stand-ins' callbacks,
		/// which come later, as the SDKs' own do.</summary>
		internal static void Later(Action action) {
			if (!laterHooked) {
				laterHooked = true;
				onFrame += () => {
					Action[] due = later.ToArray();
					later.Clear();
					foreach (Action a in due) a();
				};
			}
			later.Add(action);
		}

		public static void RaiseApplicationQuit() {
			Engine.Broadcast("OnApplicationQuit");
			PlayerPrefs.SaveIfLoaded();
		}
	}
}
