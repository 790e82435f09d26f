using UnityEngine;

// Level 0, the menu (InterfejsMain). Its interface camera stands at x -108.92 (where FacebookManager shows
// the log-in popup); the album stands in its right half, the menu buttons in its left half.
public static class Menu
{
	const float X = -108.92f;
	static readonly string[] meni = { "Dugme New", "Dugme Load" };
	static readonly string[] podesavanja = { "Dugme Sound", "Dugme Back", "Dugme Rate" };

	public static void Build()
	{
		// kept singletons (they DontDestroyOnLoad themselves; a later menu's copies go again)
		B.Go("Server").AddComponent<FacebookManager>();
		LanguageManager jezik = B.Go("LanguageManager").AddComponent<LanguageManager>();
		jezik.regularFont = B.Font("Regular");
		jezik.fallBackFont = B.Font("FallBack");
		jezik.ludFont = B.Font("Lud");
		jezik.koreanFont = B.Font("Korean");
		GameObject cms = B.Go("ZenvirixCMS");
		cms.AddComponent<Input>();
		cms.AddComponent<ZenvirixCMS>();

		// "Meni ide ka load" moves the camera past x 0.1 (InterfejsMain's Escape reads it)
		GameObject main = B.Go("Main Camera", null, 0f, 0f, -10f);
		main.AddComponent<Camera>();
		B.Clip(main, "Meni ide ka load", (g, t) => g.transform.localPosition = new Vector3(10f * t, 0f, -10f));

		GameObject kamera = B.Go("Interfejs kamera", null, X, 0f, -10f);
		kamera.AddComponent<Camera>();
		B.Anim(kamera);
		kamera.AddComponent<InterfejsMain>();

		// the menu and the settings swap: "Meni izlazi" shows the menu towards its end, "Settings izlazi" the settings
		GameObject meni = B.Go("MENI prvi", null, -114.5f, 0f, 30f);
		B.Clip(meni, "Meni izlazi", (g, t) => Swap(g, t > 0.5f));
		B.Clip(meni, "Settings izlazi", (g, t) => Swap(g, t <= 0.5f));
		B.Btn("Dugme New", meni, -1.2f, 2f, 2f, 0.6f, "NEW");
		B.Btn("Dugme Load", meni, -1.2f, 1.2f, 2f, 0.6f, "LOAD");
		B.Btn("Dugme inventori", meni, -1.2f, 0.4f, 2f, 0.6f, "SETTINGS");
		B.Btn("Dugme RemoveAds", meni, -1.2f, -0.4f, 2f, 0.6f);
		B.Btn("Dugme Restore", meni, -1.2f, -1.2f, 2f, 0.6f);
		B.Btn("Dugme Sound", meni, 1.2f, 2f, 2f, 0.6f, "SOUND ON");
		B.Btn("Dugme Back", meni, 1.2f, 1.2f, 2f, 0.6f, "LOG IN");
		B.Btn("Dugme Rate", meni, 1.2f, 0.4f, 2f, 0.6f, "RATE");

		// language: the chosen flag, and the 20 flags that come out ("Zastava izlazi": renderer on)
		B.Btn("Izabrana zastava", null, -116.9f, 4.3f, 0.7f, 0.5f, null, 0, 30f);
		// the 20th is looked up only for its Animation and sprite (LanguageManager maps flags 1..19): no collider
		for (int i = 1; i <= 20; i++)
		{
			GameObject flag = B.Go("Izabrana zastava" + i, null, -115.9f + 0.75f * ((i - 1) % 10), i <= 10 ? 4.3f : 3.6f, 30f);
			if (i < 20)
			{
				B.Box(flag, 0.65f, 0.5f);
			}
			B.Spr(flag, flag.name, false);
			B.Clip(flag, "Zastava izlazi", (g, t) => g.GetComponent<SpriteRenderer>().enabled = t > 0f);
		}

		B.Anim(B.Btn("BackToMain", null, -116.5f, -4.3f, 1.4f, 0.5f, "BACK", 0, 30f));
		B.Btn("day1", null, -114.5f, -4.3f, 1.2f, 0.5f, null, 0, 30f);
		B.Txt(B.Go("Money", null, -112.5f, -4.3f, 30f), "");

		// intro: Loading_0 is off (InterfejsMain takes touches only then)
		GameObject intro = B.Go("LOADING", B.Go("intro paket", null, X - 25f, 0f, 3f));
		B.Anim(intro);
		B.Spr(B.Go("Loading_1", intro), "Loading_1");
		B.Spr(B.Go("Loading_0", intro), "Loading_0", false);

		Album(kamera);
		Scene.Shared(kamera, X, false);
	}

	static void Swap(GameObject meniPrvi, bool meniNaEkranu)
	{
		foreach (string ime in meni)
		{
			Show(meniPrvi.transform.Find(ime).gameObject, meniNaEkranu);
		}
		foreach (string ime in podesavanja)
		{
			Show(meniPrvi.transform.Find(ime).gameObject, !meniNaEkranu);
		}
	}

	// a hidden button takes no touch: its collider follows its renderer
	static void Show(GameObject dugme, bool on)
	{
		B.Show(dugme, on);
		dugme.GetComponent<Collider>().enabled = on;
	}

	// four rows of two saved designs; "Load scroll" moves a row up with its time (the snap row, 90/220, at y 0)
	static void Album(GameObject kamera)
	{
		GameObject album = B.Go("Load Album", null, -104.5f, 0f, 30f);
		LoadKarticeManager manager = album.AddComponent<LoadKarticeManager>();
		manager.kamera = kamera;
		for (int r = 0; r < 4; r++)
		{
			GameObject red = B.Go("LOAD_red_" + r, album, 0f, (0.25f * r - 90f / 220f) * 12f);
			B.Clip(red, "Load scroll", (g, t) => g.transform.localPosition = new Vector3(0f, (t - 90f / 220f) * 12f, 0f));
			for (int k = 0; k < 2; k++)
			{
				GameObject kartica = B.Btn("KARTICA LOAD " + k, red, k == 0 ? -1.9f : 1.9f, 0f, 3.4f, 2.6f);
				B.Anim(kartica);
				B.Clip(kartica, "slika load delete", (g, t) =>
				{
					g.transform.Find("Pitanje/Load?").GetComponent<Renderer>().enabled = t < 0.5f;
					g.transform.Find("Pitanje/Delete?").GetComponent<Renderer>().enabled = t >= 0.5f;
				});
				kartica.AddComponent<LoadItem>();
				B.Mesh("Slika", kartica, "Quad", 0f, 0.2f, -0.05f);
				B.Btn("Delete", kartica, 1.3f, 1f, 0.6f, 0.5f, null, 0, -0.5f);
				GameObject pitanje = B.Go("Pitanje", kartica, 0f, -0.7f, -0.3f, 2);
				B.Box(pitanje, 3.2f, 1f);
				B.Txt(pitanje, "LOAD", "Load?", 0.2f);
				B.Txt(pitanje, "DELETE", "Delete?", 0.2f).GetComponent<Renderer>().enabled = false;
				B.Btn("Textura Dugmici_11", pitanje, -0.8f, -0.25f, 1f, 0.45f, null, 0, -0.2f);
				B.Btn("Textura Dugmici_12", pitanje, 0.8f, -0.25f, 1f, 0.45f, null, 0, -0.2f);
			}
			red.AddComponent<LoadKartica>();
		}
	}
}
