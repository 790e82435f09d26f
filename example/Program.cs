/*
 * Runs the game from standard input. Main picks the data directory, and Start points persistent
 * data at it, registers Scene.Build as the level builder and loads level 0. Each input line then
 * goes to Command, which echoes it, splits off the verb and dispatches it. Pointer commands first
 * aim through Lookup and Aim, then set the Input mouse flags for single frames and run Second
 * extra frames. Failures print an "error:" line and the loop goes on; only quit or the end of
 * input stops it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

// The host: Unity's part. `dotnet run --project example -- --data DIR` (default ./player-data) builds the menu
// and plays frames from commands on standard input, one a line (NAME: rest of the line, quotes allowed,
// "Parent/Child" for a child of a found object):
//   click NAME | down NAME | move DX DY | up | key Escape|Return | type TEXT | wait SECONDS
//   send OBJECT METHOD [ARG] | show NAME | pixel NAME U V | quit
public static class Host
{
	/// <summary>
	/// The frame count after a touch, key, type or send; wait instead converts its seconds through
	/// Player.deltaTime, so this equals a second only when deltaTime is 1/30.
	/// </summary>
	const int Second = 30;

	public static void Main(string[] args)
	{
		string data = "player-data";
		// Stopping at i + 1 ignores a trailing "--data" that has no value; if the flag is given
		// twice, the last one wins.
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data")
			{
				data = args[i + 1];
			}
		}
		Start(data);
		string line;
		while ((line = Console.ReadLine()) != null && Command(line))
		{
		}
	}

	public static void Start(string data)
	{
		// The path is made absolute and the directory created before LoadLevel, so the level is
		// built with the directory already in place.
		Application.persistentDataPath = Path.GetFullPath(data);
		Directory.CreateDirectory(Application.persistentDataPath);
		Player.LevelBuilder = Scene.Build;
		Player.LoadLevel(0);
	}

	// one command; false after quit
	public static bool Command(string line)
	{
		// Blank lines and "#" lines return true without being echoed.
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return true;
		}
		Console.WriteLine("> " + line);
		// The verb is the text before the first space and the rest is trimmed: "click   \"Dugme
		// New\"" gives verb click and rest "\"Dugme New\"".
		int space = line.IndexOf(' ');
		string verb = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		// Any exception from a handler, such as a bad number in Num or Move given one value,
		// becomes an error line instead of ending the run.
		try
		{
			switch (verb)
			{
			case "click":
				Click(rest);
				break;
			case "down":
				Down(rest);
				break;
			case "move":
				Move(rest);
				break;
			case "up":
				// Up sends the release frame whether or not a down came before it.
				Touch(false, false, true);
				Frames(Second);
				break;
			case "key":
				Key(rest);
				break;
			case "type":
				if (TouchScreenKeyboard.current == null)
				{
					Console.WriteLine("error: no keyboard is open");
					break;
				}
				TouchScreenKeyboard.current.text = Unquote(rest);
				Frames(Second);
				break;
			case "wait":
				// With deltaTime 1/30, "wait 0.5" runs 15 frames; Max keeps at least one frame for
				// zero or negative seconds.
				Frames(Mathf.Max(1, Mathf.RoundToInt(Num(rest) / Player.deltaTime)));
				break;
			case "send":
				Send(rest);
				break;
			case "show":
				Show(rest);
				break;
			case "pixel":
				Pixel(rest);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("error: unknown command " + verb);
				break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
		}
		return true;
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Player.Frame();
		}
	}

	static void Touch(bool down, bool held, bool up)
	{
		UnityEngine.Input.mouseDown = down;
		UnityEngine.Input.mouseHeld = held;
		UnityEngine.Input.mouseUp = up;
		Frames(1);
	}

	static void Click(string name)
	{
		if (!Aim(name))
		{
			return;
		}
		// One pressed-and-held frame, then one release frame, both at the point Aim set.
		Touch(true, true, false);
		Touch(false, false, true);
		Frames(Second);
	}

	static void Down(string name)
	{
		if (Aim(name))
		{
			Touch(true, true, false);
		}
	}

	// the held touch moves DX, DY pixels over five frames
	static void Move(string args)
	{
		// The distance is split into five equal held frames: "move 100 -50" moves 20, -10 per
		// frame.
		string[] p = args.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Vector3 step = new Vector3(Num(p[0]) / 5f, Num(p[1]) / 5f, 0f);
		for (int i = 0; i < 5; i++)
		{
			UnityEngine.Input.mousePosition = UnityEngine.Input.mousePosition + step;
			Touch(false, true, false);
		}
	}

	static void Key(string name)
	{
		// The parse ignores case, so "escape" works; an unknown name throws, and Command reports
		// it.
		KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), name.Trim(), true);
		UnityEngine.Input.keysDown.Add(key);
		UnityEngine.Input.keysUp.Add(key);
		Frames(1);
		Frames(Second);
	}

	// a purchase is the store's word: no run gives it
	static void Send(string args)
	{
		List<string> t = Tokens(args);
		if (t.Count < 2)
		{
			Console.WriteLine("error: send OBJECT METHOD [ARG]");
			return;
		}
		// These names are refused before any lookup, so no object receives them.
		if (t[1] == "InAppPurchased" || t[1] == "Parse_NewInApps")
		{
			Console.WriteLine("refused: " + t[1] + " is the store's word, not the player's");
			return;
		}
		GameObject go = Lookup(t[0], true);
		if (go == null)
		{
			return;
		}
		if (t.Count > 2)
		{
			// Everything after METHOD is rejoined with single spaces, so a quoted ARG keeps its
			// inner spaces.
			go.SendMessage(t[1], string.Join(" ", t.Skip(2)));
		}
		else
		{
			go.SendMessage(t[1]);
		}
		Frames(Second);
	}

	// puts the pointer on the object's collider centre through the camera that has it on screen
	static bool Aim(string name)
	{
		GameObject go = Lookup(name, true);
		if (go == null)
		{
			return false;
		}
		Collider c = go.GetComponent<Collider>();
		// An object without a collider is aimed at its transform position.
		Vector3 w = c != null ? c.bounds.center : go.transform.position;
		foreach (Camera cam in UnityEngine.Object.FindObjectsOfType<Camera>())
		{
			if (!cam.enabled)
			{
				continue;
			}
			Vector3 s = cam.WorldToScreenPoint(w);
			// The first enabled camera that puts the point inside the screen, edges included, and
			// not behind itself (z below 0) wins.
			if (s.x >= 0f && s.x <= Screen.width && s.y >= 0f && s.y <= Screen.height && s.z >= 0f)
			{
				UnityEngine.Input.mousePosition = new Vector3(s.x, s.y, 0f);
				return true;
			}
		}
		Console.WriteLine("error: " + Unquote(name) + " is on no screen (at " + V(w) + ")");
		return false;
	}

	// NAME or "Parent/Child/...": the first part an active object by name (or, for show, any built one)
	static GameObject Lookup(string name, bool active)
	{
		name = Unquote(name);
		string[] parts = name.Split('/');
		// GameObject.Find sees only active objects; show and pixel fall back to the first built
		// object with that name in B.all.
		GameObject go = GameObject.Find(parts[0]);
		if (go == null && !active)
		{
			go = B.all.Find(g => g != null && g.name == parts[0]);
		}
		if (go != null && parts.Length > 1)
		{
			// The remaining parts are joined again, so Transform.Find walks the rest of the path
			// in one call.
			Transform child = go.transform.Find(string.Join("/", parts.Skip(1)));
			go = child == null ? null : child.gameObject;
		}
		if (go != null && active && !go.activeInHierarchy)
		{
			Console.WriteLine("error: " + name + " is not active");
			return null;
		}
		if (go == null)
		{
			Console.WriteLine("error: no " + (active ? "active " : "") + "object " + name);
		}
		return go;
	}

	static void Show(string name)
	{
		GameObject go = Lookup(name, false);
		if (go == null)
		{
			return;
		}
		List<string> texts = new List<string>();
		List<string> renderers = new List<string>();
		// Only the object and its direct children are listed, not deeper descendants.
		foreach (GameObject g in new[] { go }.Concat(go.transform.Cast<Transform>().Select(t => t.gameObject)))
		{
			TextMesh text = g.GetComponent<TextMesh>();
			if (text != null)
			{
				texts.Add("\"" + text.text + "\"");
			}
			Renderer r = g.GetComponent<Renderer>();
			if (r != null)
			{
				renderers.Add((g == go ? "self" : g.name) + (r.enabled ? " on" : " off"));
			}
		}
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		Renderer own = go.GetComponent<Renderer>();
		MeshFilter mesh = go.GetComponent<MeshFilter>();
		Console.WriteLine(Unquote(name) + ": active " + go.activeInHierarchy + ", position " + V(go.transform.position)
			+ ", scale " + V(go.transform.localScale) + ", rotation " + V(go.transform.localEulerAngles) + ", children " + go.transform.childCount
			+ ", text " + (texts.Count > 0 ? string.Join(" ", texts) : "-")
			+ ", renderers " + (renderers.Count > 0 ? string.Join(", ", renderers) : "-")
			+ ", sprite " + (sprite != null && sprite.sprite != null ? sprite.sprite.name : "-")
			+ ", color " + (own != null && own.sharedMaterial != null ? C(own.sharedMaterial.color) : "-")
			+ ", mesh " + (mesh != null && mesh.mesh != null ? mesh.mesh.name : "-"));
	}

	static void Pixel(string args)
	{
		List<string> t = Tokens(args);
		if (t.Count < 3)
		{
			Console.WriteLine("error: pixel NAME U V");
			return;
		}
		// The name is every token except the last two, rejoined with spaces, so an unquoted name
		// with spaces still works.
		string name = string.Join(" ", t.Take(t.Count - 2));
		GameObject go = Lookup(name, false);
		if (go == null)
		{
			return;
		}
		Renderer r = go.GetComponent<Renderer>();
		Texture2D tex = r != null && r.sharedMaterial != null ? r.sharedMaterial.mainTexture as Texture2D : null;
		if (tex == null)
		{
			Console.WriteLine("error: " + name + " shows no texture");
			return;
		}
		float u = Num(t[t.Count - 2]), v = Num(t[t.Count - 1]);
		// (int) truncates toward zero and the clamp keeps the index in range: u 1.0 on a 64-wide
		// texture gives 64, clamped to 63, and u -0.5 gives 0.
		int x = Mathf.Clamp((int)(u * tex.width), 0, tex.width - 1);
		int y = Mathf.Clamp((int)(v * tex.height), 0, tex.height - 1);
		Console.WriteLine("pixel " + name + " " + u.ToString(CultureInfo.InvariantCulture) + " " + v.ToString(CultureInfo.InvariantCulture) + ": " + C(tex.GetPixel(x, y)));
	}

	// words, "quoted words" kept together
	static List<string> Tokens(string s)
	{
		List<string> tokens = new List<string>();
		int i = 0;
		while (i < s.Length)
		{
			if (s[i] == ' ')
			{
				i++;
				continue;
			}
			if (s[i] == '"')
			{
				// An unclosed quote takes the rest of the string; with end set to s.Length, the
				// substring still stops at the last character.
				int end = s.IndexOf('"', i + 1);
				if (end < 0)
				{
					end = s.Length;
				}
				tokens.Add(s.Substring(i + 1, end - i - 1));
				i = end + 1;
			}
			else
			{
				int end = s.IndexOf(' ', i);
				if (end < 0)
				{
					end = s.Length;
				}
				tokens.Add(s.Substring(i, end - i));
				i = end;
			}
		}
		return tokens;
	}

	static string Unquote(string s)
	{
		s = s.Trim();
		// Quotes are stripped only when both ends have one, so a lone "\"" is returned unchanged.
		return s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;
	}

	static float Num(string s)
	{
		return float.Parse(s.Trim(), CultureInfo.InvariantCulture);
	}

	static string V(Vector3 v)
	{
		// Invariant culture and up to three decimals keep the output the same on every locale.
		return string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", v.x, v.y, v.z);
	}

	static string C(Color c)
	{
		return string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", c.r, c.g, c.b, c.a);
	}
}
