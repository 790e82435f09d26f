// Stand-in for UnityEngine (plain, no rendering): MonoBehaviour, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Coroutines and Invoke calls sit in static scheduler lists and advance only when RunWaiting,
	/// RunEndOfFrame and RunInvokes are called. A started coroutine runs to its first yield at
	/// once. It ends when its owner is destroyed or deactivated, or when its routine throws.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartByName(methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartByName(methodName, value, true); }

		Coroutine StartByName(string methodName, object value, bool hasValue)
		{
			foreach (MethodInfo m in Engine.Methods(GetType(), methodName))
			{
				if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length > 1 || (ps.Length == 0 && hasValue && value != null)) continue;
				object[] args = ps.Length == 0 ? new object[0]
					: new[] { value == null || ps[0].ParameterType.IsInstanceOfType(value) ? value
						: Convert.ChangeType(value, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
				if (!CanStart()) return null;
				var routine = (IEnumerator)Engine.Call(m, this, args);
				return Scheduler.Start(this, routine, methodName);
			}
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}

		internal bool CanStart()
		{
			if ((object)go != null && go.activeInHierarchy && !destroyed) return true;
			Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
			return false;
		}

		public void StopCoroutine(string methodName) { Scheduler.Stop(this, co => co.method == methodName); }

		public void Invoke(string methodName, float time) { Scheduler.invokes.Add(new Scheduler.Pending { owner = this, method = methodName, at = Time.t + time }); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal Scheduler.Wait wait;
		internal double resumeAt;
		internal int yieldFrame;
		internal long yieldStamp;
	}

	// Runs coroutines and Invokes for Player.Frame.
	internal static class Scheduler
	{
		internal enum Wait { None, NextFrame, Seconds, EndOfFrame }

		internal class Pending { internal MonoBehaviour owner; internal string method; internal double at; }

		internal static readonly List<Coroutine> running = new List<Coroutine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		static long stamp;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null || !owner.CanStart()) return null;
			var co = new Coroutine { owner = owner, routine = routine, method = method };
			running.Add(co);
			Step(co);
			return co;
		}

		static bool Alive(Coroutine co)
		{
			MonoBehaviour o = co.owner;
			return !o.destroyed && (object)o.go != null && !o.go.destroyed && o.go.activeInHierarchy;
		}

		// Runs the coroutine to its next yield and records what it waits for.
		static void Step(Coroutine co)
		{
			if (co.done) return;
			if (!Alive(co)) { Finish(co); return; }
			co.wait = Wait.None;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Engine.LogException(e); Finish(co); return; }
			if (!more) { Finish(co); return; }
			if (co.done) return;
			object y = co.routine.Current;
			co.yieldFrame = Time.frameCount;
			co.yieldStamp = stamp;
			switch (y)
			{
				case WaitForSeconds w: co.wait = Wait.Seconds; co.resumeAt = Time.t + w.seconds; return;
				case WaitForEndOfFrame _: co.wait = Wait.EndOfFrame; return;
				// Any other yielded value, including a Coroutine or an AsyncOperation, just
				// resumes on the next frame here, whereas Unity waits for that coroutine to finish
				// or that operation to complete.
				default: co.wait = Wait.NextFrame; return;
			}
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			running.Remove(co);
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in running.ToArray())
				if (co.owner == (object)owner && !co.done && which(co)) Finish(co);
		}

		internal static void StopAll(MonoBehaviour owner) { Stop(owner, co => true); }

		internal static void Forget(MonoBehaviour owner)
		{
			StopAll(owner);
			invokes.RemoveAll(p => p.owner == (object)owner);
		}

		// Player.Frame step: coroutines waiting on null, on time, on a level load.
		internal static void RunWaiting()
		{
			long phase = ++stamp;
			foreach (Coroutine co in running.ToArray())
			{
				if (co.done || co.yieldStamp >= phase) continue;
				if (!Alive(co)) { Finish(co); continue; }
				bool due = co.wait == Wait.NextFrame && co.yieldFrame < Time.frameCount
					|| co.wait == Wait.Seconds && co.yieldFrame < Time.frameCount && Time.t >= co.resumeAt - 1e-6;
				if (due) Step(co);
			}
		}

		// Player.Frame step: WaitForEndOfFrame coroutines resume.
		internal static void RunEndOfFrame()
		{
			long phase = ++stamp;
			foreach (Coroutine co in running.ToArray())
			{
				if (co.done || co.yieldStamp >= phase || co.wait != Wait.EndOfFrame) continue;
				Step(co);
			}
		}

		// Player.Frame step: Invokes whose time came.
		internal static void RunInvokes()
		{
			foreach (Pending p in invokes.ToArray())
			{
				if (Time.t < p.at - 1e-6 || !invokes.Contains(p)) continue;
				invokes.Remove(p);
				if (p.owner.destroyed) continue;
				MethodInfo m = Engine.Lifecycle(p.owner.GetType(), p.method);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called."); continue; }
				try { Engine.Call(m, p.owner, new object[0]); }
				catch (Exception e) { Engine.LogException(e); }
			}
		}
	}
}
