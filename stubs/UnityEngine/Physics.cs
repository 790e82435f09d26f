// Stand-in for UnityEngine (plain, no rendering): orthographic Camera, box Colliders, Physics.Raycast, Input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public DepthTextureMode depthTextureMode = DepthTextureMode.None;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
		}

		// From that point on the camera's plane, looking +z.
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f))); }
	}

	public class Collider : Component
	{
		bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		internal virtual Vector3 BoxCenter { get { return Vector3.zero; } }
		internal virtual Vector3 BoxSize { get { return Vector3.one; } }

		// The box in the world: position + center * lossyScale, size * |lossyScale|.
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, size = BoxSize;
				return new Bounds(transform.position + Vector3.Scale(BoxCenter, s),
					new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 BoxCenter { get { return center; } }
		internal override Vector3 BoxSize { get { return size; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector2 textureCoord;
		public Transform transform { get { return (object)collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = -5; // every layer but Ignore Raycast

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

		// The nearest enabled collider of an active object on a layer in the mask whose box holds the ray's x, y,
		// in front of the ray within maxDistance (equally near: the smaller box).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Collider best = null;
			Bounds bestBox = new Bounds();
			Vector3 o = ray.origin;
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || (layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) continue;
				foreach (Component c in go.comps)
				{
					if (!(c is Collider col) || col.destroyed || !col.enabled) continue;
					Bounds b = col.bounds;
					Vector3 e = b.extents;
					if (Math.Abs(o.x - b.center.x) > e.x || Math.Abs(o.y - b.center.y) > e.y) continue;
					float dz = b.center.z - o.z;
					if (dz < -1E-3f || dz > maxDistance) continue;
					if (best != null && (b.center.z > bestBox.center.z
						|| b.center.z == bestBox.center.z && e.x * e.y >= bestBox.extents.x * bestBox.extents.y)) continue;
					best = col;
					bestBox = b;
				}
			}
			if (best == null) return false;
			Vector3 lo = bestBox.min, size = bestBox.size;
			hitInfo.collider = best;
			hitInfo.textureCoord = new Vector2(size.x > 0 ? (o.x - lo.x) / size.x : 0f, size.y > 0 ? (o.y - lo.y) / size.y : 0f);
			return true;
		}
	}

	// Set by the host for each frame; Player.Frame clears the one-frame flags at its end.
	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static bool mouseDown, mouseHeld, mouseUp;
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		internal static void EndFrame()
		{
			mouseDown = mouseUp = false;
			keysDown.Clear();
			keysUp.Clear();
		}
	}
}
