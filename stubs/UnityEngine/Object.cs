// Stand-in for UnityEngine (plain, no rendering): Object, GameObject, Component, Behaviour, attributes.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Object equality treats destroyed objects as null. The Engine class keeps every GameObject in
	/// creation order and defers Destroy to batches that ProcessDestroys runs. It calls Awake at
	/// most once per behaviour and builds Instantiate copies by shallow-cloning each component.
	/// While Engine.building is set, new or cloned behaviours go to buildList instead of being
	/// awoken.
	/// </summary>
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
			return (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : (other == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

		internal Object ShallowClone() { return (Object)MemberwiseClone(); }

		// Destroyed at the end of the frame (Player.Frame).
		public static void Destroy(Object obj)
		{
			if ((object)obj != null && !Engine.pendingDestroy.Exists(o => (object)o == obj)) Engine.pendingDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Marks the hierarchy's root as kept even when target is a child; Unity instead warns
			// and ignores DontDestroyOnLoad for objects that are not at the root.
			if ((object)go != null) go.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be instantiated here: passing a component fails on this cast,
			// whereas Unity clones the component's GameObject and returns the copied component.
			return Engine.CloneTree((GameObject)original);
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.comps)
					if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool active = true;
		internal bool kept;
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.go = this;
			comps.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			// Activation runs only Awake for behaviours not yet awoken, and deactivation only
			// stops coroutines; unlike Unity, no OnEnable or OnDisable is called.
			if (value) Engine.AwakenTree(this);
			else Engine.StopTree(this);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps)
				if (!c.destroyed && c is T t) return t;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in comps)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in comps)
				if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}
		// This object's and its children's (active ones only, unless includeInactive).
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			CollectInChildren(list, includeInactive);
			return list.ToArray();
		}
		void CollectInChildren<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			list.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children) child.gameObject.CollectInChildren(list, includeInactive);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour mb)
			{
				if (Engine.building) Engine.buildList.Add(mb);
				else if (activeInHierarchy) Engine.CallAwake(mb);
			}
			return c;
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true); }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.transform; } }
		public override string name { get { return go?.name; } set { if ((object)go != null) go.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }

		// After Instantiate copied this component field by field: make private copies of owned state.
		internal virtual void OnCloned(Dictionary<Object, Object> map) { }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		/// <summary>
		/// Only a flag: unlike in Unity, changing it calls no OnEnable or OnDisable.
		/// </summary>
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	// The scene: every live GameObject in creation order, pending destroys, Awake, SendMessage, Instantiate.
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static bool building;
		internal static readonly List<MonoBehaviour> buildList = new List<MonoBehaviour>();

		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		// A lifecycle method (no parameters unless given) declared on the class or its bases, any visibility.
		internal static MethodInfo Lifecycle(Type type, string name, int parameters = 0)
		{
			if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(All))
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
				if (found != null) break;
			}
			cache[(type, name)] = found;
			return found;
		}

		// Methods of that name (any visibility, the class and its bases), most derived first.
		internal static IEnumerable<MethodInfo> Methods(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(All))
					if (m.Name == name) yield return m;
		}

		internal static object Call(MethodInfo m, object target, object[] args)
		{
			return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Unity logs an exception thrown by a script and keeps playing.
		internal static void LogException(Exception e)
		{
			string frame = "";
			if (e.StackTrace != null)
			{
				string first = e.StackTrace.Split('\n')[0].Trim();
				frame = " " + (first.StartsWith("at ") ? first : "at " + first);
			}
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + frame);
		}

		// Runs a lifecycle method if the behaviour has it; exceptions are logged.
		internal static object Run(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Lifecycle(mb.GetType(), name, args.Length);
			if (m == null) return null;
			try { return Call(m, mb, args); }
			catch (Exception e) { LogException(e); return null; }
		}

		internal static void CallAwake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Run(mb, "Awake");
		}

		// Awake on every not yet awoken behaviour of an active hierarchy (on activation, after Instantiate).
		internal static void AwakenTree(GameObject go)
		{
			if (building || go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.comps.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && !mb.awoken) CallAwake(mb);
			foreach (Transform child in go.transform.children.ToArray()) AwakenTree(child.gameObject);
		}

		// Deactivating an object stops the coroutines of its hierarchy (as in Unity).
		internal static void StopTree(GameObject go)
		{
			foreach (Component c in go.comps)
				if (c is MonoBehaviour mb) Scheduler.StopAll(mb);
			foreach (Transform child in go.transform.children) StopTree(child.gameObject);
		}

		internal static void Send(GameObject go, string method, object value, bool hasValue)
		{
			bool received = false;
			foreach (Component c in go.comps.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				MethodInfo zero = null, one = null;
				object oneArg = null;
				foreach (MethodInfo m in Methods(mb.GetType(), method))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0) { if (zero == null) zero = m; }
					else if (ps.Length == 1 && one == null && TryConvert(value, ps[0].ParameterType, out object arg)) { one = m; oneArg = arg; }
				}
				MethodInfo best = hasValue ? (one ?? zero) : (zero ?? one);
				object[] args = best == null ? null : best == one ? new[] { oneArg } : new object[0];
				if (best == null) continue;
				received = true;
				try { Call(best, mb, args); }
				catch (Exception e) { LogException(e); }
			}
			if (!received) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		static bool TryConvert(object value, Type type, out object result)
		{
			result = null;
			if (value == null) { result = type.IsValueType ? Activator.CreateInstance(type) : null; return true; }
			if (type.IsInstanceOfType(value)) { result = value; return true; }
			try
			{
				if (type.IsEnum && value is string s) { result = Enum.Parse(type, s); return true; }
				if (value is IConvertible && (type.IsPrimitive || type == typeof(string)))
				{
					result = Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
					return true;
				}
			}
			catch (Exception) { }
			return false;
		}

		// Engine lists compare by reference (Object's == treats every destroyed object as null).
		internal static void RemoveRef<T>(List<T> list, T item) where T : class
		{
			int i = list.FindIndex(x => (object)x == (object)item);
			if (i >= 0) list.RemoveAt(i);
		}

		internal static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			if ((object)go.transform.parent != null) Engine.RemoveRef(go.transform.parent.children, go.transform);
			DestroyTree(go);
		}

		static void DestroyTree(GameObject go)
		{
			go.destroyed = true;
			RemoveRef(objects, go);
			foreach (Component c in go.comps)
			{
				c.destroyed = true;
				// Destroying stops the behaviour's coroutines and Invokes but calls no OnDisable
				// or OnDestroy, unlike Unity, which calls them.
				if (c is MonoBehaviour mb) Scheduler.Forget(mb);
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
		}

		internal static void ProcessDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] now = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in now)
				{
					if (o.destroyed) continue;
					if (o is GameObject go) DestroyNow(go);
					else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
					else if (o is Component c)
					{
						c.destroyed = true;
						if ((object)c.go != null) RemoveRef(c.go.comps, c);
						if (c is MonoBehaviour mb) Scheduler.Forget(mb);
					}
					else o.destroyed = true;
				}
			}
		}

		// Instantiate: a copy of the hierarchy, then Awake.
		internal static GameObject CloneTree(GameObject src)
		{
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyObject(src, null, map, true);
			foreach (Object copy in new List<Object>(map.Values))
			{
				if (!(copy is Component c) || c is Transform) continue;
				c.OnCloned(map);
			}
			root.transform.localPosition = src.transform.position;
			root.transform.localEulerAngles = src.transform.eulerAngles;
			if (building)
			{
				foreach (Object copy in map.Values)
					if (copy is MonoBehaviour mb) buildList.Add(mb);
			}
			else AwakenTree(root);
			return root;
		}

		static GameObject CopyObject(GameObject src, GameObject parent, Dictionary<Object, Object> map, bool isRoot)
		{
			var go = new GameObject(isRoot ? src.name + "(Clone)" : src.name);
			go.layer = src.layer;
			go.active = src.active;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			if ((object)parent != null) go.transform.Attach(parent.transform);
			foreach (Component c in src.comps)
			{
				if (c is Transform || c.destroyed) continue;
				// MemberwiseClone copies every field, private and non-serialized ones too, and
				// references to objects inside the source hierarchy still point at the originals
				// unless an OnCloned override remaps them through map; Unity copies serialized
				// fields and remaps such references to the clones.
				var copy = (Component)c.ShallowClone();
				copy.go = go;
				if (copy is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
				go.comps.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children.ToArray())
				if (!child.gameObject.destroyed) CopyObject(child.gameObject, go, map, false);
			return go;
		}
	}
}
