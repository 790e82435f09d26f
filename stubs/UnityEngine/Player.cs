// Stand-in for UnityEngine (plain, no rendering): the player loop the host drives (not a Unity class).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Player
	{
		// The host builds level n: new GameObjects, AddComponent, fields wired.
		public static Action<int> LevelBuilder;
		public static float deltaTime = 1f / 30f;
		// what a service answers on the next frame (the Facebook log-in dialog)
		internal static readonly List<Action> later = new List<Action>();

		// Like a scene load: everything not kept goes, the builder makes the level (Awake deferred until it is done),
		// Awake in creation order, then kept behaviours get OnLevelWasLoaded(level).
		public static void LoadLevel(int level)
		{
			var kept = new List<MonoBehaviour>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.destroyed) continue;
				if (!go.transform.root.gameObject.kept) { Engine.DestroyNow(go); continue; }
				foreach (Component c in go.comps)
					if (c is MonoBehaviour mb) kept.Add(mb);
			}
			Engine.buildList.Clear();
			Engine.building = true;
			try { LevelBuilder?.Invoke(level); }
			finally { Engine.building = false; }
			foreach (MonoBehaviour mb in Engine.buildList.ToArray())
				if (!mb.destroyed && !mb.awoken && mb.gameObject.activeInHierarchy) Engine.CallAwake(mb);
			Engine.buildList.Clear();
			foreach (MonoBehaviour mb in kept)
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) Engine.Run(mb, "OnLevelWasLoaded", level);
			Engine.ProcessDestroys();
		}

		public static void Frame()
		{
			Time.deltaTime = deltaTime;
			Time.t += deltaTime;
			Time.frameCount++;
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour mb in live)
			{
				if (mb.started || !Runs(mb)) continue;
				mb.started = true;
				Engine.Run(mb, "Start");
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Runs(mb)) Engine.Run(mb, "Update");
			Scheduler.RunWaiting();
			Scheduler.RunInvokes();
			foreach (Action answer in later.ToArray())
			{
				later.Remove(answer);
				try { answer(); }
				catch (Exception e) { Engine.LogException(e); }
			}
			Animation.AdvanceAll(deltaTime);
			Scheduler.RunEndOfFrame();
			Engine.ProcessDestroys();
			if (Application.pendingLevel >= 0)
			{
				int level = Application.pendingLevel;
				Application.pendingLevel = -1;
				LoadLevel(level);
			}
			Input.EndFrame();
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in Engine.objects.ToArray())
				foreach (Component c in go.comps)
					if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}
	}
}
