// Stand-in of the Unity engine: running coroutines and Invoke calls along the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Scheduler
	{
		internal enum Phase { Update, Fixed, EndOfFrame }

		class Invocation
		{
			public MonoBehaviour owner;
			public string methodName;
			public MethodInfo method;
			public float time;
			public float rate;
		}

		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		internal static int fixedStep;

		internal static void Reset()
		{
			coroutines.Clear();
			invokes.Clear();
			fixedStep = 0;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			co.methodName = methodName;
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		// Runs the coroutine up to its next wait; a yielded IEnumerator runs nested at once.
		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(co);
					return;
				}
				if (co.done) return;
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator) { co.stack.Push((IEnumerator)current); continue; }
				Coroutine inner = current as Coroutine;
				if (inner != null && inner.done) continue;
				co.waitFor = current;
				co.yieldFrame = Time.frameCount;
				co.yieldFixedStep = fixedStep;
				WaitForSeconds wait = current as WaitForSeconds;
				if (wait != null) co.resumeAt = Time.time + wait.seconds;
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
			foreach (Coroutine waiting in coroutines.ToArray())
				if (waiting.waitFor == co && !waiting.done) Step(waiting);
		}

		static void Kill(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
		}

		internal static void Stop(Coroutine co) { if (co != null && !co.done) Kill(co); }
		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (ReferenceEquals(co.owner, owner) && co.methodName == methodName) Kill(co);
		}
		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (ReferenceEquals(co.owner, owner) && co.routine == routine) Kill(co);
		}
		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (ReferenceEquals(co.owner, owner)) Kill(co);
		}

		static bool Ready(Coroutine co, Phase phase)
		{
			object w = co.waitFor;
			if (phase == Phase.Fixed) return w is WaitForFixedUpdate && co.yieldFixedStep < fixedStep;
			if (phase == Phase.EndOfFrame) return w is WaitForEndOfFrame;
			if (w is WaitForFixedUpdate || w is WaitForEndOfFrame || co.yieldFrame >= Time.frameCount) return false;
			if (w is WaitForSeconds) return Time.time >= co.resumeAt;
			if (w is Coroutine) return false;
			if (w is WWW) return ((WWW)w).isDone;
			return true;
		}

		internal static void Resume(Phase phase)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { Kill(co); continue; }
				if (Ready(co, phase)) Step(co);
			}
		}

		internal static void Invoke(MonoBehaviour owner, string methodName, float time, float rate)
		{
			MethodInfo m = Messages.Find(owner.GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			Invocation inv = new Invocation();
			inv.owner = owner;
			inv.methodName = methodName;
			inv.method = m;
			inv.time = Time.time + time;
			inv.rate = rate;
			invokes.Add(inv);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string methodName)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (methodName == null || i.methodName == methodName));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string methodName)
		{
			return invokes.Exists(i => ReferenceEquals(i.owner, owner) && (methodName == null || i.methodName == methodName));
		}

		internal static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv)) continue;
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (Time.time < inv.time) continue;
				if (inv.rate > 0f) inv.time += inv.rate;
				else invokes.Remove(inv);
				Messages.Call(inv.owner, inv.method, null);
			}
		}

		internal static void Forget(MonoBehaviour owner)
		{
			StopAll(owner);
			CancelInvoke(owner, null);
		}
	}
}
