/*
 * Paints into the texture of a nail hit by a layer-9 raycast from Main Camera, using the brush
 * kind, radius and colour from FarbanjeManager. Each press that hits a nail pushes a snapshot of
 * that texture onto an undo stack, then paints a dot or a spray. Dragging keeps painting only on
 * the same nail, and TACKICA paints only on the press. Painting runs only when zoomed in, in edit
 * and paint mode, with no MaskaScroll and no copy active. UndoAction restores snapshots newest
 * first, and Clear and ResetTexture fill textures with white.
 */
using UnityEngine;
using System.Collections.Generic;

public class Farbanje : MonoBehaviour {

	public static bool isInFarbanjeMode = true;	// mod "LAKOVI" je prvi (ModeManager.mode)

	private class UndoKorak
	{
		public NokatBase nokat;
		public Color[] pikseli;
	}

	/// <summary>
	/// One entry per press that hit a nail, holding that nail's full pixel array from before the
	/// stroke.
	/// </summary>
	private Stack<UndoKorak> undoKoraci = new Stack<UndoKorak>();
	private FarbanjeManager farbanjeManager;
	private Camera kamera;
	private NokatBase nokatPoteza = null;	// nokat koji se trenutno farba
	private int prethodniX;
	private int prethodniY;

	void Awake()
	{
		farbanjeManager = GetComponent<FarbanjeManager>();
		kamera = GameObject.Find("Main Camera").GetComponent<Camera>();
	}

	void Update()
	{
		if (!isInFarbanjeMode || !InterfejsAnimacije.isInEditMode || Parser.isZoomOut || GameObject.Find("MaskaScroll") != null || Interfejs.copyActiveState != -1)
		{
			// Dropping the stroke means painting after a block needs a new press.
			nokatPoteza = null;
			return;
		}

		if (Input.GetMouseButtonDown(0))
		{
			nokatPoteza = null;
			RaycastHit pogodak;
			if (PronadjiNokat(Input.mousePosition, out pogodak))
			{
				nokatPoteza = pogodak.collider.GetComponent<NokatBase>();
				UndoKorak korak = new UndoKorak();
				korak.nokat = nokatPoteza;
				// The snapshot is taken before any pixel changes, so undo returns the texture to
				// its state before this stroke.
				korak.pikseli = nokatPoteza.tekstura.GetPixels();
				undoKoraci.Push(korak);
				GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().ShowUndoButton();

				int x, y;
				Piksel(pogodak, out x, out y);
				prethodniX = x;
				prethodniY = y;
				if (farbanjeManager.vrstaCetkice == "SPREJ")
				{
					Sprej(x, y);
				}
				else
				{
					Tacka(x, y, farbanjeManager.poluprecnik);
				}
				// Apply uploads the SetPixel changes; until then the nail shows the old texture.
				nokatPoteza.tekstura.Apply();
			}
		}
		else if (Input.GetMouseButton(0) && nokatPoteza != null)
		{
			if (farbanjeManager.vrstaCetkice == "TACKICA")
			{
				return;
			}
			RaycastHit pogodak;
			// Moving off the nail or onto another paints nothing and keeps the last point.
			if (PronadjiNokat(Input.mousePosition, out pogodak) && pogodak.collider.gameObject == nokatPoteza.gameObject)
			{
				int x, y;
				Piksel(pogodak, out x, out y);
				if (farbanjeManager.vrstaCetkice == "SPREJ")
				{
					Sprej(x, y);
				}
				else
				{
					// potez bez rupa od prethodne tacke do ove
					int r = farbanjeManager.poluprecnik;
					float duzina = Mathf.Sqrt((x - prethodniX) * (x - prethodniX) + (y - prethodniY) * (y - prethodniY));
					// Dots are placed about every r/2 pixels. Example: r 4 from (10,10) to (20,10)
					// gives length 10, step 2, and 5 dots at x 12, 14, 16, 18 and 20.
					int koraci = Mathf.Max(1, (int)(duzina / Mathf.Max(1, r / 2)));
					for (int i = 1; i <= koraci; i++)
					{
						Tacka(prethodniX + (x - prethodniX) * i / koraci, prethodniY + (y - prethodniY) * i / koraci, r);
					}
				}
				prethodniX = x;
				prethodniY = y;
				nokatPoteza.tekstura.Apply();
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			nokatPoteza = null;
		}
	}

	bool PronadjiNokat(Vector3 pozicija, out RaycastHit pogodak)
	{
		int layerMask = 1 << 9;
		return Physics.Raycast(kamera.ScreenPointToRay(pozicija), out pogodak, 500.0f, layerMask);
	}

	void Piksel(RaycastHit pogodak, out int x, out int y)
	{
		Texture2D tekstura = nokatPoteza.tekstura;
		// Coordinates are scaled to pixels and clamped, so a texture coordinate of 1.0 lands on
		// the last column or row.
		x = Mathf.Clamp((int)(pogodak.textureCoord.x * tekstura.width), 0, tekstura.width - 1);
		y = Mathf.Clamp((int)(pogodak.textureCoord.y * tekstura.height), 0, tekstura.height - 1);
	}

	// okrugla tacka poluprecnika r
	void Tacka(int cx, int cy, int r)
	{
		Texture2D tekstura = nokatPoteza.tekstura;
		for (int x = cx - r; x <= cx + r; x++)
		{
			for (int y = cy - r; y <= cy + r; y++)
			{
				// Pixels outside the texture are skipped, so dots near an edge are cut off.
				if (x >= 0 && y >= 0 && x < tekstura.width && y < tekstura.height && (x - cx) * (x - cx) + (y - cy) * (y - cy) <= r * r)
				{
					tekstura.SetPixel(x, y, farbanjeManager.BojaPiksela());
				}
			}
		}
	}

	// rasute sitne tackice u krugu cetkice
	void Sprej(int cx, int cy)
	{
		int r = farbanjeManager.poluprecnik;
		for (int i = 0; i < 12; i++)
		{
			// Integer Random.Range excludes its upper bound, hence r + 1; of the 12 tries, those
			// outside the circle are dropped.
			int dx = Random.Range(-r, r + 1);
			int dy = Random.Range(-r, r + 1);
			if (dx * dx + dy * dy <= r * r)
			{
				// Radius 0 sets a single pixel.
				Tacka(cx + dx, cy + dy, 0);
			}
		}
	}

	public void UndoAction()
	{
		if (undoKoraci.Count > 0)
		{
			UndoKorak korak = undoKoraci.Pop();
			korak.nokat.tekstura.SetPixels(korak.pikseli);
			korak.nokat.tekstura.Apply();
		}
		// Checked even when nothing was popped, so the button hides whenever the stack is empty.
		if (undoKoraci.Count == 0)
		{
			GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().HideUndoButton();
		}
	}

	void Ocisti(NokatBase nokat)
	{
		Color[] pikseli = new Color[nokat.tekstura.width * nokat.tekstura.height];
		for (int i = 0; i < pikseli.Length; i++)
		{
			pikseli[i] = Color.white;
		}
		nokat.tekstura.SetPixels(pikseli);
		nokat.tekstura.Apply();
	}

	public void Clear()
	{
		Ocisti(StikerManager.currentNail.GetComponent<NokatBase>());
	}

	public void ResetTexture()
	{
		for (int i = 1; i <= 5; i++)
		{
			Ocisti(GameObject.Find("Nokat_" + i).GetComponent<NokatBase>());
		}
		// Dropping the stack means undo cannot bring back painting from before the reset.
		undoKoraci.Clear();
	}
}
