/*
 * Moves and sizes an orthographic camera according to Target. Values 0, 6 and 7 use fixed
 * positions and sizes, and any other value centres on Nokat_<target> at size 1.2. Setting Target
 * also sets Parser.isZoomOut, which is false only for 1..5, and for those values also sets
 * Parser.lastPrstPresed and StikerManager.currentNail. In edit mode at Target 0, a press and
 * release on the same layer-9 collider zooms in on it. Update also notices zoom changes and asks
 * InterfejsAnimacije to move the zoom commands.
 */
using UnityEngine;

public class AnimationSaka : MonoBehaviour {

	private int target = 0;				// 0 cela saka, 1-5 nokat tog prsta, 6 copy, 7 photo
	private bool prikazanZoomOut = true;	// zoom za koji su komande vec podesene
	private Camera kamera;
	private GameObject kliknutNokat = null;

	public int Target
	{
		get { return target; }
		set
		{
			target = value;
			PostaviKameru();
			// Example: Target 3 gives isZoomOut false, lastPrstPresed 3 and currentNail Nokat_3;
			// Target 6 gives isZoomOut true and leaves both unchanged.
			Parser.isZoomOut = !(target >= 1 && target <= 5);
			if (!Parser.isZoomOut)
			{
				Parser.lastPrstPresed = target;
				StikerManager.currentNail = GameObject.Find("Nokat_" + target);
			}
			Debug.Log("AnimationSaka Target = " + target);
		}
	}

	void Awake()
	{
		kamera = GetComponent<Camera>();
		Parser.isZoomOut = true;
		PostaviKameru();
	}

	void PostaviKameru()
	{
		// Keeps the camera's own z, so only x, y and size change.
		float z = transform.localPosition.z;
		switch (target)
		{
		case 0:
			transform.localPosition = new Vector3(0f, 0f, z);
			kamera.orthographicSize = 5f;
			break;
		case 6:
			transform.localPosition = new Vector3(0f, -0.5f, z);
			kamera.orthographicSize = 5.5f;
			break;
		case 7:
			transform.localPosition = new Vector3(0f, 0.5f, z);
			kamera.orthographicSize = 6f;
			break;
		default:
			Vector3 nokat = GameObject.Find("Nokat_" + target).transform.position;
			transform.localPosition = new Vector3(nokat.x, nokat.y, z);
			kamera.orthographicSize = 1.2f;
			break;
		}
	}

	void Update()
	{
		// kamera je stigla: komande za zoom se menjaju kad se zoom promeni dok se edituje
		if (Parser.isZoomOut != prikazanZoomOut)
		{
			prikazanZoomOut = Parser.isZoomOut;
			if (InterfejsAnimacije.isInEditMode)
			{
				GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>().MoveCurrentZoomOutComand();
			}
		}

		// Taps are ignored and any pending press is dropped while zoomed in, outside edit mode,
		// during copy, in JEWELS mode, or while an active object named MaskaScroll exists.
		if (target != 0 || !InterfejsAnimacije.isInEditMode || Interfejs.copyActiveState != -1 || ModeManager.mode == "JEWELS" || GameObject.Find("MaskaScroll") != null)
		{
			kliknutNokat = null;
			return;
		}

		if (Input.GetMouseButtonDown(0))
		{
			kliknutNokat = PronadjiNokat(Input.mousePosition);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			GameObject pusten = PronadjiNokat(Input.mousePosition);
			if (pusten != null && pusten == kliknutNokat)
			{
				// Substring(6) skips the first six characters of the name, so "Nokat_4" gives
				// Target 4.
				Target = int.Parse(pusten.name.Substring(6));
			}
			kliknutNokat = null;
		}
	}

	GameObject PronadjiNokat(Vector3 pozicija)
	{
		// Only colliders on layer 9 within 500 units are hit.
		int layerMask = 1 << 9;
		RaycastHit pogodak;
		if (Physics.Raycast(kamera.ScreenPointToRay(pozicija), out pogodak, 500.0f, layerMask))
		{
			return pogodak.collider.gameObject;
		}
		return null;
	}
}
