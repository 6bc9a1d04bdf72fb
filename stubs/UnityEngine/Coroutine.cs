// Stands in for the Unity engine: coroutines and what they may yield (null, WaitForSeconds,
// WaitForEndOfFrame, AsyncOperation, another Coroutine or IEnumerator).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		internal bool finished;
		private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		private object waitFor;
		private int waitFrame;
		private float resumeAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			string typeName = routine.GetType().Name;	// compiler names it <Method>d__N
			if (typeName.StartsWith("<") && typeName.IndexOf('>') > 1) {
				methodName = typeName.Substring(1, typeName.IndexOf('>') - 1);
			}
			stack.Push(routine);
		}

		internal void Stop() {
			finished = true;
			stack.Clear();
		}

		/// <summary>Whether what the routine waits for has come, in this pass of the frame.</summary>
		internal bool Ready(bool endOfFrame) {
			if (waitFor is WaitForEndOfFrame) {
				return endOfFrame;
			}
			if (endOfFrame || Time.frameCount <= waitFrame) {
				return false;
			}
			WaitForSeconds seconds = waitFor as WaitForSeconds;
			if (seconds != null) {
				return Time.time >= resumeAt;
			}
			Coroutine other = waitFor as Coroutine;
			if (other != null) {
				return other.finished;
			}
			AsyncOperation op = waitFor as AsyncOperation;
			if (op != null) {
				return op.isDone;
			}
			return true;
		}

		internal void Resume() {
			while (!finished && stack.Count > 0) {
				IEnumerator top = stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					Stop();
					return;
				}
				if (finished) {
					return;	// stopped from inside the routine
				}
				if (!moved) {
					stack.Pop();
					continue;
				}
				object current = top.Current;
				IEnumerator nested = current as IEnumerator;
				if (nested != null) {
					stack.Push(nested);
					continue;
				}
				waitFor = current;
				waitFrame = Time.frameCount;
				if (current is WaitForSeconds) {
					resumeAt = Time.time + ((WaitForSeconds)current).seconds;
				}
				return;
			}
			finished = true;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	/// <summary>A load or unload that finishes on a later frame.</summary>
	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
	}
}
