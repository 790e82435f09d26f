/*
 * Handles selecting and editing one decoration at a time. Update raycasts a click only when
 * sticker mode and edit mode are on, no remove/copy/rotate/zoom mode is active, and no MaskaScroll
 * object exists. A hit selects the decoration; a miss hides the command holder. RotateStiker,
 * ZoomStiker, RemoveStiker and CopyStiker act on the selection kept in stiker, and each does
 * nothing when it is null.
 */
using UnityEngine;

public class Stikerovanje : MonoBehaviour {

	private Camera kamera;
	RaycastHit pogodak;
	GameObject stiker;
	public static bool isInStikerovanjeMode = false;

	// granice skaliranja, puta skala sablona (RhinestonesInstanca / StikerInstanca)
	private float minSkala = 0.5f;
	private float maxSkala = 3f;

	void Awake()
	{
		kamera = GameObject.Find("Main Camera").GetComponent<Camera>();
	}

	void Update()
	{
		if (!isInStikerovanjeMode || !InterfejsAnimacije.isInEditMode
			|| Interfejs.isStikerRemovePresed || Interfejs.isStikerCopyPresed
			|| Interfejs.isStikerRotationMode || Interfejs.isStikerZoomMode
			|| GameObject.Find("MaskaScroll") != null)
		{
			return;
		}

		if (Input.GetMouseButtonDown(0))
		{
			GameObject pogodjen = PronadjiStiker(Input.mousePosition);
			if (pogodjen != null)
			{
				ShowStikerEditCommandHolder(pogodjen);
			}
			else
			{
				HideStikerEditCommandHolder();
			}
		}
	}

	GameObject PronadjiStiker(Vector3 rayVector)
	{
		// Bit 10 restricts the ray to layer 10, which is where PostaviLayer puts decorations. The
		// ray reaches 500 units.
		int layerMask = 1 << 10;

		if (Physics.Raycast(kamera.ScreenPointToRay(rayVector), out pogodak, 500, layerMask))
		{
			return pogodak.collider.gameObject;
		}
		return null;
	}

	// izabrani stiker i komande pored njega
	public void ShowStikerEditCommandHolder(GameObject tempStiker)
	{
		stiker = tempStiker;
		Debug.Log("Izabran stiker " + stiker.name);
		// The command holder follows the decoration's screen position.
		GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().SetStikerComandHolder(kamera.WorldToScreenPoint(stiker.transform.position));
	}

	/// <summary>
	/// Hiding moves the holder to (-500,-500) but keeps stiker, so the last selection can still be
	/// edited.
	/// </summary>
	public void HideStikerEditCommandHolder()
	{
		GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().SetStikerComandHolder(new Vector3(-500f, -500f, 0f));
	}

	public void RotateStiker(float dx)
	{
		if (stiker == null)
		{
			return;
		}
		Vector3 rotacija = stiker.transform.localEulerAngles;
		rotacija.z += dx;
		stiker.transform.localEulerAngles = rotacija;
	}

	public void ZoomStiker(float dx)
	{
		if (stiker == null)
		{
			return;
		}
		float sablon = GameObject.Find(stiker.GetComponent<Cirkon>() != null ? "RhinestonesInstanca" : "StikerInstanca").transform.localScale.x;
		float trenutna = stiker.transform.localScale.x;
		// The scale changes by 1% per unit of dx, clamped to 0.5 to 3 times the template's scale.
		// For example, a template and current x of 0.2 with dx 50 gives 0.3, within the range
		// 0.1..0.6.
		float nova = Mathf.Clamp(trenutna * (1f + dx * 0.01f), sablon * minSkala, sablon * maxSkala);
		stiker.transform.localScale = stiker.transform.localScale * (nova / trenutna);
	}

	public void RemoveStiker()
	{
		if (stiker == null)
		{
			return;
		}
		Debug.Log("RemoveStiker " + stiker.name);
		Destroy(stiker);
		stiker = null;
	}

	public void CopyStiker()
	{
		if (stiker == null)
		{
			return;
		}
		Transform nokat = stiker.transform.parent;
		BoxCollider nokatCollider = nokat.GetComponent<BoxCollider>();

		GameObject kopija = (GameObject)Instantiate(stiker);
		kopija.transform.parent = nokat;
		// kopija ide malo u stranu, ka sredini nokta da ostane na noktu
		Vector3 pozicija = stiker.transform.localPosition;
		float pomeraj = 0.2f * nokatCollider.size.x;
		// Moves the copy by 20% of the collider width toward its centre. For example, width 1,
		// centre 0 and x 0.3 gives 0.1.
		pozicija.x += pozicija.x > nokatCollider.center.x ? -pomeraj : pomeraj;
		kopija.transform.localPosition = pozicija;
		kopija.transform.localScale = stiker.transform.localScale;
		kopija.transform.localEulerAngles = stiker.transform.localEulerAngles;
		PostaviLayer(kopija);

		Debug.Log("CopyStiker " + stiker.name);
		ShowStikerEditCommandHolder(kopija);
	}

	// ukras i njegova deca (i collider) na layer 10
	public static void PostaviLayer(GameObject ukras)
	{
		// Only direct children are set; grandchildren keep their layer.
		ukras.layer = 10;
		foreach (Transform child in ukras.transform)
		{
			child.gameObject.layer = 10;
		}
	}
}
