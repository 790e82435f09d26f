using System;
using System.Collections.Generic;
using UnityEngine;

// Small builders for the scenes: an object with its place, a touchable box, a text, a sprite, a clip.
public static class B
{
	// every object the builders made (show finds inactive ones here)
	public static readonly List<GameObject> all = new List<GameObject>();

	public static GameObject Go(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f, int layer = 0)
	{
		GameObject go = new GameObject(name);
		go.layer = layer;
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		all.Add(go);
		return go;
	}

	// a touchable box w × h with a sprite (layer 0 unless said), "New Text" child when text is given
	public static GameObject Btn(string name, GameObject parent, float x, float y, float w = 0.9f, float h = 0.5f, string text = null, int layer = 0, float z = 0f)
	{
		GameObject go = Go(name, parent, x, y, z, layer);
		Box(go, w, h);
		Spr(go, name);
		if (text != null)
		{
			Txt(go, text);
		}
		return go;
	}

	// a button whose first child holds its "New Text" (in-app buttons)
	public static GameObject Btn2(string name, GameObject parent, float x, float y, float z = 0f)
	{
		GameObject go = Btn(name, parent, x, y, 1.6f, 0.7f, null, 0, z);
		Txt(Go("Dugme", go));
		return go;
	}

	public static BoxCollider Box(GameObject go, float w, float h)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, 0.1f);
		return box;
	}

	public static SpriteRenderer Spr(GameObject go, string sprite, bool on = true)
	{
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = Sprite(sprite);
		r.enabled = on;
		return r;
	}

	public static Sprite Sprite(string name)
	{
		Sprite s = new Sprite();
		s.name = name;
		return s;
	}

	public static GameObject Txt(GameObject parent, string text = "", string name = "New Text", float y = 0f, float size = 0.1f)
	{
		GameObject go = Go(name, parent, 0f, y, -0.05f);
		TextMesh t = go.AddComponent<TextMesh>();
		t.text = text;
		t.characterSize = size;
		go.AddComponent<MeshRenderer>();
		return go;
	}

	// a mesh (named, missing art) with its renderer
	public static GameObject Mesh(string name, GameObject parent, string mesh = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = Go(name, parent, x, y, z, parent != null ? parent.layer : 0);
		Mesh m = new Mesh();
		m.name = mesh ?? name;
		go.AddComponent<MeshFilter>().mesh = m;
		go.AddComponent<MeshRenderer>();
		return go;
	}

	public static Animation Anim(GameObject go)
	{
		return go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
	}

	public static void Clip(GameObject go, string clip, Action<GameObject, float> effect)
	{
		Anim(go).SetClip(clip, 1f, effect);
	}

	// off the screen: 20 above where it stands, out of every camera's view
	static readonly Vector3 Off = new Vector3(0f, 20f, 0f);

	// a control that the clip brings onto the screen when it plays from its start and takes off it at its start again
	public static void OnScreen(GameObject go, string clip)
	{
		Vector3 on = go.transform.localPosition;
		go.transform.localPosition = on + Off;
		Clip(go, clip, (g, t) => g.transform.localPosition = t > 0f ? on : on + Off);
	}

	// the clip's start (atEnd false) or end sends method to target (null: this object)
	public static void Ev(GameObject go, string clip, bool atEnd, string method, GameObject target = null, string arg = null)
	{
		Anim(go).SetEvent(clip, atEnd, method, arg, target);
	}

	public static Font Font(string name)
	{
		Font f = new Font(name);
		f.material = new Material(name);
		return f;
	}

	// effects
	public static void ScaleY(GameObject g, float t)
	{
		Vector3 s = g.transform.localScale;
		g.transform.localScale = new Vector3(s.x, t, s.z);
	}

	public static Action<GameObject, float> MoveY(float from, float to)
	{
		return (g, t) =>
		{
			Vector3 p = g.transform.localPosition;
			g.transform.localPosition = new Vector3(p.x, from + (to - from) * t, p.z);
		};
	}

	// every renderer of g and its children on or off
	public static void Show(GameObject g, bool on)
	{
		foreach (Renderer r in g.GetComponentsInChildren<Renderer>())
		{
			r.enabled = on;
		}
	}
}

// Level n for Player.LevelBuilder.
public static class Scene
{
	public static void Build(int level)
	{
		B.all.RemoveAll(g => g == null);
		if (level == 0)
		{
			Menu.Build();
		}
		else
		{
			Design.Build();
		}
	}

	// what both levels look up and no script keeps: kamera is the level's interface camera
	public static void Shared(GameObject kamera, float x, bool design)
	{
		B.Go("Aplikacija").AddComponent<Aplikacija>();
		B.Go("SoundClick").AddComponent<AudioSource>();
		B.Go("SoundPopout").AddComponent<AudioSource>();

		// alert: shown where it is built (in front of everything), hidden 50 above (AlertMessage)
		GameObject alert = B.Go("PopupAlert", kamera, 0f, 0f, 0.5f, 2);
		B.Box(alert, 6f, 3f);
		B.Txt(alert, "", "New Text", 0.5f);
		B.Btn("AlertClose", alert, 0f, -0.9f, 1.2f, 0.5f, null, 0, -0.1f);
		alert.AddComponent<AlertMessage>();

		// log-in popup: FacebookManager places it (shown on the menu at x -108.92, in the design at -167.026)
		GameObject login = B.Go("Popup  Log in", null, -108.92f, 19.1f, 27.22f, 2);
		B.Box(login, 6f, 3f);
		B.Anim(login);
		B.Txt(login, "", "New Text", 0.5f);
		B.Btn("LogInYES", login, -1.2f, -0.8f, 1.2f, 0.5f, null, 0, -0.5f);
		B.Btn("LogInNO", login, 1.2f, -0.8f, 1.2f, 0.5f, null, 0, -0.5f);

		// loading: the design moves it 56.88 left onto its screen; the menu's second start puts it at x -105.5647
		GameObject loading = B.Go("Loading paket", null, design ? x + 56.88f : x - 20f, 0f, 3f);
		B.Go("LOADING", loading).AddComponent<Animator>();
		B.Anim(B.Go("Loading odvojen", loading));

		// coin offers: InAppLogic shows the holder at local (0, 0, 1) of the interface camera, hidden at x 500
		GameObject inApp = B.Go("IN App Holder desni", kamera, 500f, 0f, 1f);
		// the mask covers the screen behind the offers; its box's centre (a touch on it) is below them
		B.Btn("MaskaInAppInterface", inApp, 0f, 0f, 18f, 16f, null, 0, 5f).GetComponent<BoxCollider>().center = new Vector3(0f, -3f, 0f);
		InAppLogic logic = inApp.AddComponent<InAppLogic>();
		inApp.AddComponent<DailyRewards>();
		if (design)
		{
			B.Btn2("Watch video", inApp, -4.5f, 1.5f, 4f);
			B.Btn2("Download", inApp, -2.5f, 1.5f, 4f);
			logic.login = B.Btn2("Log in", inApp, -0.5f, 1.5f, 4f);
			B.Btn2("Visit", inApp, 1.5f, 1.5f, 4f);
			logic.invate = B.Btn2("Invite", inApp, -4.5f, 0f, 4f);
			logic.share = B.Btn2("Share", inApp, -2.5f, 0f, 4f);
			GameObject day = B.Btn("day1", inApp, -0.5f, 0f, 1.6f, 0.7f, null, 0, 4f);
			B.Txt(day, "", "DailyRewards");
			GameObject ios = B.Go("IN App Holder IOS", inApp, 1.5f, 0f, 4f);
			GameObject card = B.Go("In app kartice_7", B.Go("Ios Inapp1", ios));
			B.Txt(card, "4.99$", "Cena");
			B.Go("Buy coins iOS", inApp, 3.5f, 0f, 4f);
		}
	}
}
