// Stand-in for UnityEngine (plain, no rendering): Transform (positions and scales through parents, no rotation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 _localPosition;
		Vector3 _localScale = Vector3.one;
		Vector3 _localEulerAngles;

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Vector3 localEulerAngles { get { return _localEulerAngles; } set { _localEulerAngles = value; } }

		public Vector3 lossyScale
		{
			get { return (object)_parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
		}

		// The parents' positions plus localPosition scaled by the parents' scale; rotation plays no part.
		public Vector3 position
		{
			get { return (object)_parent == null ? _localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, _localPosition); }
			set
			{
				if ((object)_parent == null) { _localPosition = value; return; }
				Vector3 s = _parent.lossyScale, d = value - _parent.position;
				_localPosition = new Vector3(s.x != 0 ? d.x / s.x : _localPosition.x,
					s.y != 0 ? d.y / s.y : _localPosition.y,
					s.z != 0 ? d.z / s.z : _localPosition.z);
			}
		}

		public Vector3 eulerAngles
		{
			get { return (object)_parent == null ? _localEulerAngles : _parent.eulerAngles + _localEulerAngles; }
		}

		// Setting the parent keeps localPosition/localScale as they are (the scripts set them right after).
		public Transform parent { get { return _parent; } set { Attach(value); } }

		/// <summary>
		/// Unlike Unity, where setting parent keeps the world position, Attach leaves localPosition
		/// and localScale unchanged, so the world position moves with the new parent.
		/// </summary>
		internal void Attach(Transform p)
		{
			for (Transform t = p; (object)t != null; t = t._parent)
				if ((object)t == this) { Debug.LogError("Can't make " + name + " a child of itself"); return; }
			if ((object)_parent != null) Engine.RemoveRef(_parent.children, this);
			_parent = p;
			if ((object)p != null) p.children.Add(this);
		}

		public Transform root { get { return (object)_parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
			return children[index];
		}

		// A direct child by name (active or not); "a/b" goes down a path.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.children)
					if (child.name == part) { next = child; break; }
				if ((object)next == null) return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class UnityException : System.Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
