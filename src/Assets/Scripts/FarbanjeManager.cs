/*
 * Holds the brush settings that Farbanje reads: kind, radius, colour and glitter. The brush
 * methods set kind and radius and play a clip on InterfejsAnimacije.cetkiceHolder, skipping the
 * clip when it was the last one played. The colour and patern methods change the colour, and
 * ChangeMeshBocica swaps meshes and materials on the first child of Lak holder.
 */
using UnityEngine;

public class FarbanjeManager : MonoBehaviour {

	public Farbanje farbanje;

	// cetkica koju Farbanje koristi
	public string vrstaCetkice = "OBICNA";	// "OBICNA" potez, "TACKICA" jedna tacka po dodiru, "SPREJ" rasute tackice
	public int poluprecnik = 4;				// u pikselima teksture nokta
	public Color boja = Color.red;
	public bool glitter = false;

	/// <summary>
	/// Empty at the start, so the first brush choice always plays its clip.
	/// </summary>
	private string poslednjaAnimacija = string.Empty;

	void Awake()
	{
		farbanje = GetComponent<Farbanje>();
	}

	void SetCetkica(string vrsta, int r, string animacija)
	{
		vrstaCetkice = vrsta;
		poluprecnik = r;
		Debug.Log("Cetkica " + vrsta + " " + r);
		// The three TACKICA sizes share one clip, so switching among them changes only the radius.
		if (animacija != poslednjaAnimacija)
		{
			poslednjaAnimacija = animacija;
			GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>().cetkiceHolder.GetComponent<Animation>().PlayFromStart(animacija);
		}
	}

	public void GetSmallBrush()
	{
		SetCetkica("OBICNA", 2, "izabrana tanka cetkica");
	}

	public void GetMediumBrush()
	{
		SetCetkica("OBICNA", 4, "Izlazi srednja cetkica");
	}

	public void GetLargeBrush()
	{
		SetCetkica("OBICNA", 7, "Izabrana velika cetkica");
	}

	public void GetPointBrushFull()
	{
		SetCetkica("TACKICA", 6, "izabrana za tackice");
	}

	public void GetPointBrushHalf()
	{
		SetCetkica("TACKICA", 4, "izabrana za tackice");
	}

	public void GetPointBrushQuater()
	{
		SetCetkica("TACKICA", 2, "izabrana za tackice");
	}

	public void GetSprejCetkicu()
	{
		SetCetkica("SPREJ", 8, "izabran sprej");
	}

	public void ChangeColor(Color novaBoja, string type)
	{
		boja = novaBoja;
		// Any type other than "regular" turns glitter on.
		glitter = type != "regular";
	}

	// boja jednog piksela: glitter menja svetlinu malo
	public Color BojaPiksela()
	{
		if (!glitter)
		{
			return boja;
		}
		// Example: red (1,0,0) times 1.2 is clamped to 1, and times 0.8 gives 0.8; alpha is kept.
		float svetlina = Random.Range(0.8f, 1.2f);
		return new Color(Mathf.Clamp01(boja.r * svetlina), Mathf.Clamp01(boja.g * svetlina), Mathf.Clamp01(boja.b * svetlina), boja.a);
	}

	public void ChangeMeshBocica(LakItem lak, Material lakMaterial, Material staklo, Material poklopac)
	{
		Transform bocica = GameObject.Find("Lak holder").transform.GetChild(0);
		bocica.Find("ChinaGlazeLak").GetComponent<MeshFilter>().mesh = Parser.GetMeshLak(lak.meshBocica);
		bocica.Find("ChinaGlazeStaklo").GetComponent<MeshFilter>().mesh = Parser.GetMeshStaklo(lak.meshBocica);
		// meshPoklopac is a string and is parsed with int.Parse, which throws on non-numeric text.
		bocica.Find("poklopac").GetComponent<MeshFilter>().mesh = Parser.getMeshPoklopca(int.Parse(lak.meshPoklopac));
		bocica.Find("ChinaGlazeLak").GetComponent<Renderer>().material = lakMaterial;
		bocica.Find("ChinaGlazeStaklo").GetComponent<Renderer>().material = staklo;
		bocica.Find("poklopac").GetComponent<Renderer>().material = poklopac;
	}

	public void SetPatern(string polica)
	{
		// Only the patern's main colour is used, and glitter is switched off.
		PaternItem patern = GameObject.Find(polica).GetComponent<Patern>().dataItem;
		boja = patern.mainColor;
		glitter = false;
		Debug.Log("Patern " + patern.idPatern);
	}
}
