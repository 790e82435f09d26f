// Stand-in for UnityEngine (plain, no rendering): renderers, materials, meshes, text, sprites, a sound counter, particles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool _enabled = true;
		Material[] mats = { new Material("Default") };
		bool[] owned = { false };

		public bool enabled { get { return _enabled; } set { _enabled = value; } }

		public Material sharedMaterial
		{
			get { return mats.Length > 0 ? mats[0] : null; }
			set { if (mats.Length == 0) { mats = new Material[1]; owned = new bool[1]; } mats[0] = value; owned[0] = false; }
		}

		// The renderer's own copy, made on the first get after a material was given.
		public Material material
		{
			get
			{
				if (mats.Length == 0 || (object)mats[0] == null) return null;
				if (!owned[0]) { mats[0] = new Material(mats[0]); owned[0] = true; }
				return mats[0];
			}
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			set { mats = (Material[])value.Clone(); owned = new bool[mats.Length]; }
		}

		// Its object's box (a unit quad scaled); a TextMesh's box is its lines: a character is characterSize
		// wide, a line characterSize high (times the object's scale).
		public Bounds bounds
		{
			// Rotation is ignored here, unlike Unity, which gives the world-space box around the
			// rotated mesh or text.
			get
			{
				Vector3 s = transform.lossyScale;
				TextMesh text = gameObject.GetComponent<TextMesh>();
				if ((object)text == null)
					return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
				string[] lines = (text.text ?? "").Split('\n');
				int longest = 0;
				foreach (string line in lines) longest = Math.Max(longest, line.TrimEnd('\r').Length);
				return new Bounds(transform.position, new Vector3(longest * text.characterSize * Math.Abs(s.x),
					lines.Length * text.characterSize * Math.Abs(s.y), 0f));
			}
		}

		internal override void OnCloned(Dictionary<Object, Object> map)
		{
			mats = Array.ConvertAll(mats, m => (object)m == null ? null : new Material(m));
			owned = new bool[mats.Length];
			for (int i = 0; i < owned.Length; i++) owned[i] = true;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };
		public void SetPosition(int index, Vector3 position)
		{
			if (index >= 0 && index < positions.Length) positions[index] = position;
		}
		internal override void OnCloned(Dictionary<Object, Object> map)
		{
			base.OnCloned(map);
			positions = (Vector3[])positions.Clone();
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Mesh : Object
	{
		public Mesh() { name = ""; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(string name) { this.name = name; colors["_Color"] = Color.white; }
		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			scales = new Dictionary<string, Vector2>(source.scales);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.clear; }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
		public void SetTextureScale(string name, Vector2 value) { scales[name] = value; }
		public Vector2 GetTextureScale(string name) { return scales.TryGetValue(name, out Vector2 v) ? v : Vector2.one; }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
		public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }
	}

	public class Sprite : Object { }

	public class Font : Object
	{
		public Material material;
		public Font() { }
		public Font(string name) { this.name = name; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public float characterSize = 1f;
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Emits nothing in this stub, unlike Unity, which spawns the given number of particles.
		/// </summary>
		public void Emit(int count) { }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> ints = new Dictionary<string, int>();
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }
		internal override void OnCloned(Dictionary<Object, Object> map) { ints = new Dictionary<string, int>(ints); }
	}

	public class AudioSource : Behaviour
	{
		public int played;
		/// <summary>
		/// Only counts calls in this stub, unlike Unity, which starts playing the source's clip.
		/// </summary>
		public void Play() { played++; }
	}
}
