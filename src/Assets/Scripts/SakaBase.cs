/*
 * Runs the hand in the design scene: skin colour, nail shape, copying one nail onto another, and
 * saving or restoring a whole design. Start checks Parser.saveItemPressed and keeps the defaults
 * when it is null. Otherwise it rebuilds the saved design by loading each nail's PNG, re-adding
 * decorations through StikerManager and restoring rings. SaveDesign does the reverse: it writes
 * the PNGs and a five-nail strip image, then puts a SaveItem at the front of Parser.listSaveItem
 * and rewrites the XML. Nails are found as Nokat_1 to Nokat_5 and rings as RingInstanca_0 to
 * RingInstanca_3.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class SakaBase : MonoBehaviour {

	// boje koze za "BojaKoze_1".."BojaKoze_6"
	private static Color[] bojeKoze = {
		new Color(1.00f, 0.87f, 0.77f),
		new Color(0.96f, 0.80f, 0.69f),
		new Color(0.87f, 0.69f, 0.55f),
		new Color(0.76f, 0.57f, 0.42f),
		new Color(0.55f, 0.38f, 0.26f),
		new Color(0.36f, 0.24f, 0.16f)
	};

	/// <summary>
	/// A 1-based index into bojeKoze, so valid values are 1 to 6.
	/// </summary>
	private int bojaKoze = 1;
	private string oblik = "Oval";

	void Start()
	{
		SaveItem item = Parser.saveItemPressed;
		if (item == null)
		{
			SetBojaKoze(bojaKoze);
			return;
		}
		Debug.Log("Ucitavam dizajn " + item.name);
		SetBojaKoze(item.bojaKoze);
		SetShape(item.shape);

		string folder = Path.Combine(Parser.GetDataPath(), "Save/Textures");
		// A nail without a saved PNG keeps the white texture from NokatBase.Awake.
		for (int i = 1; i <= 5; i++)
		{
			string putanja = Path.Combine(folder, item.name + "_" + i + ".png");
			if (File.Exists(putanja))
			{
				GameObject.Find("Nokat_" + i).GetComponent<NokatBase>().tekstura.LoadImage(File.ReadAllBytes(putanja));
			}
		}

		StikerManager stikerManager = GameObject.Find("Farbanje").GetComponent<StikerManager>();
		// AddCirkon and AddSticker place onto the static currentNail, so it is pointed at each
		// decoration's nail in turn and restored after the loop.
		GameObject prethodniNokat = StikerManager.currentNail;
		foreach (SaveDecoration dekoracija in item.decorations)
		{
			StikerManager.currentNail = GameObject.Find("Nokat_" + dekoracija.nail);
			if (dekoracija.type == "CIRKONI")
			{
				foreach (object o in Parser.GetCategoryShop("CIRKONI"))
				{
					if (((CirkonItem)o).idCirkon == dekoracija.id)
					{
						stikerManager.AddCirkon((CirkonItem)o);
						break;
					}
				}
			}
			else
			{
				foreach (object o in Parser.GetCategoryShop("STICKERS"))
				{
					if (((StikerItem)o).idStiker == dekoracija.id)
					{
						stikerManager.AddSticker((StikerItem)o);
						break;
					}
				}
			}
			Transform nokat = StikerManager.currentNail.transform;
			// Setting a parent in Unity appends the object as the last child, so the last child is
			// the decoration just added.
			Transform novi = nokat.GetChild(nokat.childCount - 1);
			novi.localPosition = new Vector3(dekoracija.x, dekoracija.y, novi.localPosition.z);
			novi.localEulerAngles = new Vector3(novi.localEulerAngles.x, novi.localEulerAngles.y, dekoracija.rotation);
			// Scales uniformly so that x equals the saved scale. For example, (0.2, 0.2, 1) with a
			// saved scale of 0.3 becomes (0.3, 0.3, 1.5).
			novi.localScale = novi.localScale * (dekoracija.scale / novi.localScale.x);
		}
		StikerManager.currentNail = prethodniNokat;
		// Each Add call above showed the edit holder for its decoration, so the holder is hidden
		// once at the end.
		if (item.decorations.Count > 0)
		{
			// ukras postavljen pri ucitavanju nije izabran
			GameObject.Find("Farbanje").GetComponent<Stikerovanje>().HideStikerEditCommandHolder();
		}

		bool imaPrsten = false;
		// Checks the four ring fingers, 0 to 3. Ids not found in JEWELS leave that finger empty.
		for (int i = 0; i < 4; i++)
		{
			if (item.rings[i] == null)
			{
				continue;
			}
			foreach (object o in Parser.GetCategoryShop("JEWELS"))
			{
				if (((JewelItem)o).idJewel == item.rings[i])
				{
					GameObject.Find("RingInstanca_" + i).GetComponent<Jewel>().SetJewel((JewelItem)o);
					imaPrsten = true;
					break;
				}
			}
		}
		if (imaPrsten)
		{
			// prsten postavljen pri ucitavanju nije izabran
			GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().SetJewelEditComandHolder(new Vector3(500f, 500f, 0f));
		}
	}

	public void SetBojaKoze(int n)
	{
		bojaKoze = n;
		// The value n is 1-based. For example, n=1 uses the first colour, and anything outside
		// 1..6 throws.
		GetComponent<Renderer>().material.color = bojeKoze[n - 1];
	}

	/// <summary>
	/// Returns whether the shape changed. On a change, each nail gets a new Mesh named after the
	/// shape and the painting texture is reset through FarbanjeManager.
	/// </summary>
	public bool SetShape(string shape)
	{
		if (shape == oblik)
		{
			return false;
		}
		oblik = shape;
		for (int i = 1; i <= 5; i++)
		{
			Mesh mesh = new Mesh();
			mesh.name = shape;
			GameObject.Find("Nokat_" + i).GetComponent<MeshFilter>().mesh = mesh;
		}
		GameObject.Find("Farbanje").GetComponent<FarbanjeManager>().farbanje.ResetTexture();
		return true;
	}

	public void CopyFromTo(int a, int b)
	{
		Transform izvor = GameObject.Find("Nokat_" + a).transform;
		Transform cilj = GameObject.Find("Nokat_" + b).transform;

		Texture2D teksturaCilj = cilj.GetComponent<NokatBase>().tekstura;
		// SetPixels takes the source pixel array as it is, so both nail textures need the same
		// size.
		teksturaCilj.SetPixels(izvor.GetComponent<NokatBase>().tekstura.GetPixels());
		teksturaCilj.Apply();

		// Removes only the target's decorations. Unity's Destroy takes effect at the end of the
		// frame.
		foreach (Transform dete in cilj)
		{
			if (dete.GetComponent<Cirkon>() != null || dete.GetComponent<Stiker>() != null)
			{
				Destroy(dete.gameObject);
			}
		}
		foreach (Transform dete in izvor)
		{
			if (dete.GetComponent<Cirkon>() != null || dete.GetComponent<Stiker>() != null)
			{
				GameObject kopija = (GameObject)Instantiate(dete.gameObject);
				kopija.name = dete.name;
				kopija.transform.parent = cilj;
				kopija.transform.localPosition = dete.localPosition;
				kopija.transform.localEulerAngles = dete.localEulerAngles;
				kopija.transform.localScale = dete.localScale;
				// Putting the copy on layer 10 keeps it selectable by Stikerovanje's raycast.
				Stikerovanje.PostaviLayer(kopija);
			}
		}
		Debug.Log("Kopiran nokat " + a + " na " + b);
	}

	IEnumerator SaveDesign()
	{
		yield return null;

		// SaveIndex reads 0 when it is absent, so saves are named Design0, Design1 and so on. It
		// is advanced only after the XML is written.
		int index = PlayerPrefs.GetInt("SaveIndex");
		SaveItem item = new SaveItem();
		item.name = "Design" + index;
		item.bojaKoze = bojaKoze;
		item.shape = oblik;
		item.decorations = new List<SaveDecoration>();

		string folder = Path.Combine(Parser.GetDataPath(), "Save/Textures");
		Directory.CreateDirectory(folder);

		// slika za album: pet noktiju jedan do drugog
		Texture2D slika = new Texture2D(5 * 64, 64, TextureFormat.RGB24, false);
		Color[] pikseliSlike = new Color[5 * 64 * 64];

		for (int i = 1; i <= 5; i++)
		{
			Transform nokat = GameObject.Find("Nokat_" + i).transform;
			Texture2D tekstura = nokat.GetComponent<NokatBase>().tekstura;
			File.WriteAllBytes(Path.Combine(folder, item.name + "_" + i + ".png"), tekstura.EncodeToPNG());

			Color[] pikseli = tekstura.GetPixels();
			for (int y = 0; y < 64; y++)
			{
				for (int x = 0; x < 64; x++)
				{
					// The strip is 320 pixels wide. Pixel (x,y) of nail i goes to row y, column
					// (i-1)*64+x. For example, nail 3 at x=10, y=2 lands at 2*320+128+10=778.
					pikseliSlike[y * 5 * 64 + (i - 1) * 64 + x] = pikseli[y * 64 + x];
				}
			}

			foreach (Transform dete in nokat)
			{
				SaveDecoration dekoracija = null;
				if (dete.GetComponent<Cirkon>() != null)
				{
					dekoracija = new SaveDecoration();
					dekoracija.type = "CIRKONI";
					dekoracija.id = dete.GetComponent<Cirkon>().dataItem.idCirkon;
				}
				else if (dete.GetComponent<Stiker>() != null)
				{
					dekoracija = new SaveDecoration();
					dekoracija.type = "STICKERS";
					dekoracija.id = dete.GetComponent<Stiker>().dataItem.idStiker;
				}
				if (dekoracija != null)
				{
					dekoracija.nail = i;
					dekoracija.x = dete.localPosition.x;
					dekoracija.y = dete.localPosition.y;
					dekoracija.rotation = dete.localEulerAngles.z;
					// Only x is stored as the scale, and Start rescales uniformly from it.
					dekoracija.scale = dete.localScale.x;
					item.decorations.Add(dekoracija);
				}
			}
		}
		slika.SetPixels(pikseliSlike);
		slika.Apply();
		File.WriteAllBytes(Path.Combine(folder, item.name + ".png"), slika.EncodeToPNG());

		for (int i = 0; i < 4; i++)
		{
			JewelItem prsten = GameObject.Find("RingInstanca_" + i).GetComponent<Jewel>().GetJewel();
			item.rings[i] = prsten == null ? null : prsten.idJewel;
		}

		// Inserting at index 0 puts the newest design first, in load row 0.
		Parser.listSaveItem.Insert(0, item);
		Parser.SaveXMLsavedDesign();
		PlayerPrefs.SetInt("SaveIndex", index + 1);
		PlayerPrefs.Save();
		Debug.Log("Sacuvan dizajn " + item.name);

		// Returns to the main menu only after everything has been written.
		GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>().GotoMainMenu();
	}
}
