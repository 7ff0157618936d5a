// Stands in for the engine's coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>
	/// Unity's WaitForSecondsRealtime is a CustomYieldInstruction whose waitTime can be changed.
	/// This one only carries a fixed number of seconds, which the runner turns into a due time on
	/// the unscaled clock when a coroutine yields it.
	/// </summary>
	public class WaitForSecondsRealtime {
		internal readonly float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float due;
		internal int resumeFrame;
		internal bool done;
	}

	internal static class Coroutines {
		static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine) {
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			running.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co) {
			while (!co.done) {
				IEnumerator top = co.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Engine.Report(e);
					co.done = true;
					return;
				}
				if (!more) {
					co.stack.Pop();
					if (co.stack.Count == 0) Finish(co);
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.wait = y;
				co.resumeFrame = Time.frameCount + 1;
				if (y is WaitForSecondsRealtime wr) co.due = Time.unscaledTime + wr.seconds;
				return;
			}
		}

		// Coroutines waiting on this one go on in the same frame.
		static void Finish(Coroutine co) {
			co.done = true;
			foreach (Coroutine waiter in running.ToArray()) {
				if (waiter.wait == co && !waiter.done) {
					waiter.wait = null;
					Advance(waiter);
				}
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame) {
			object w = co.wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSecondsRealtime) return Time.unscaledTime >= co.due;
			if (w is Coroutine other) return other.done;
			return Time.frameCount >= co.resumeFrame;
		}

		internal static void Tick(bool endOfFrame) {
			foreach (Coroutine co in running.ToArray()) {
				if (co.done) continue;
				if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (Ready(co, endOfFrame)) Advance(co);
			}
			running.RemoveAll(c => c.done);
		}

		internal static void StopAll(MonoBehaviour owner) {
			foreach (Coroutine co in running) if (co.owner == owner) co.done = true;
		}

		internal static void Clear() {
			foreach (Coroutine co in running) co.done = true;
			running.Clear();
		}
	}
}
