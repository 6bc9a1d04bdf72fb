// Stands in for the Unity engine: MonoBehaviour, the base of the game's scripts, with coroutines run by
// the frame loop (EngineHost.Step).
using System;
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
		internal bool onEnableCalled;

		/// <summary>A copy made by Instantiate has not woken or started yet.</summary>
		internal void ResetEngineState() {
			awoken = false;
			started = false;
			onEnableCalled = false;
		}

		/// <summary>Runs the routine at once up to its first yield; the loop resumes it later.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine co = new Coroutine(this, routine);
			Engine.coroutines.Add(co);
			co.Resume();
			return co;
		}

		public Coroutine StartCoroutine(string methodName) {
			System.Reflection.MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public void StopCoroutine(string methodName) {
			Engine.StopCoroutines(this, co => co.methodName == methodName);
		}

		public void StopAllCoroutines() {
			Engine.StopCoroutines(this, null);
		}
	}
}
