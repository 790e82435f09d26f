// Stand-in for UnityEngine (plain, no rendering): Animation and AnimationState (time, speed, effects and end events).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public float length = 1f;
		public float speed = 1f;
		public float normalizedTime;
		internal bool playing;
		internal Action<GameObject, float> effect;
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	internal class AnimationEvent
	{
		internal bool atEnd;
		internal string method, arg;
		internal GameObject target;
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();

		// The clip's state, made on first use (1 s) unless the scene gave it (SetClip).
		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.name == name) return s;
				var made = new AnimationState { name = name };
				states.Add(made);
				return made;
			}
		}

		// Host: the clip's length and its effect, effect(gameObject, normalizedTime), applied each frame it plays.
		public AnimationState SetClip(string clip, float length = 1f, Action<GameObject, float> effect = null)
		{
			AnimationState s = this[clip];
			s.length = length;
			s.effect = effect;
			return s;
		}

		// Host: a message sent (SendMessage, to target or this object) when a playing state reaches that end.
		public void SetEvent(string clip, bool atEnd, string method, string arg = null, GameObject target = null)
		{
			this[clip].events.Add(new AnimationEvent { atEnd = atEnd, method = method, arg = arg, target = target });
		}

		// Plays the clip from its current time; the other clips of this Animation stop (Unity's default PlayMode).
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			foreach (AnimationState other in states)
				if (other != s) other.playing = false;
			s.playing = true;
			Apply(s);
			return true;
		}

		// Stopping rewinds the clip to its start; what it moved stays where it is.
		public void Stop(string name)
		{
			AnimationState s = this[name];
			s.playing = false;
			s.normalizedTime = 0f;
		}

		public bool IsPlaying(string name)
		{
			foreach (AnimationState s in states)
				if (s.name == name) return s.playing;
			return false;
		}

		void Apply(AnimationState s)
		{
			if (s.effect == null) return;
			try { s.effect(gameObject, s.normalizedTime); }
			catch (Exception e) { Engine.LogException(e); }
		}

		// Player.Frame: playing states move on; at an end they stop there and fire that end's events.
		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.playing) continue;
				if (s.speed == 0f) { Apply(s); continue; }
				s.normalizedTime += s.length > 0f ? s.speed * dt / s.length : Math.Sign(s.speed);
				bool atEnd = s.speed > 0f && s.normalizedTime >= 1f, atStart = s.speed < 0f && s.normalizedTime <= 0f;
				if (atEnd) s.normalizedTime = 1f;
				if (atStart) s.normalizedTime = 0f;
				if (atEnd || atStart) s.playing = false;
				Apply(s);
				if (!atEnd && !atStart) continue;
				foreach (AnimationEvent ev in s.events.ToArray())
				{
					if (ev.atEnd != atEnd) continue;
					GameObject to = (object)ev.target != null ? ev.target : gameObject;
					if (to.destroyed) continue;
					if (ev.arg == null) to.SendMessage(ev.method);
					else to.SendMessage(ev.method, ev.arg);
				}
			}
		}

		internal static void AdvanceAll(float dt)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.comps.ToArray())
					if (c is Animation a && !a.destroyed && a.enabled) a.Advance(dt);
			}
		}

		internal override void OnCloned(Dictionary<Object, Object> map)
		{
			var copies = new List<AnimationState>();
			foreach (AnimationState s in states)
			{
				AnimationState c = s.Copy();
				c.events = s.events.ConvertAll(e => new AnimationEvent
				{
					atEnd = e.atEnd, method = e.method, arg = e.arg,
					target = (object)e.target != null && map.TryGetValue(e.target, out Object t) ? (GameObject)t : e.target
				});
				copies.Add(c);
			}
			states = copies;
		}
	}
}
