/*
 * Creates and removes rhinestones and stickers on the nail held in the static currentNail, which
 * must be set before any Add call. Each Add clones a template object found by name, sets its shop
 * item, and hands it to PostaviNaNokat. That method parents it to the nail and shows it as
 * selected through Stikerovanje. Decorations are recognised as children carrying a Cirkon or
 * Stiker component.
 */
using UnityEngine;
using System.Collections.Generic;

public class StikerManager : MonoBehaviour {

	public static GameObject currentNail;

	private Stikerovanje stikerovanje;

	void Awake()
	{
		stikerovanje = GetComponent<Stikerovanje>();
	}

	public void AddCirkon(CirkonItem item)
	{
		GameObject cirkon = (GameObject)Instantiate(GameObject.Find("RhinestonesInstanca"));
		cirkon.GetComponent<Cirkon>().SetCirkon(item);
		PostaviNaNokat(cirkon);
	}

	public void AddSticker(StikerItem item)
	{
		GameObject stiker = (GameObject)Instantiate(GameObject.Find("StikerInstanca"));
		stiker.GetComponent<Stiker>().SetStiker(item);
		PostaviNaNokat(stiker);
	}

	// ukras ide na trenutni nokat, blizu sredine nokta
	private void PostaviNaNokat(GameObject ukras)
	{
		// Reparenting keeps the world transform, so the template's local scale and rotation are
		// saved here and put back afterwards in the nail's space.
		Vector3 skala = ukras.transform.localScale;
		Vector3 rotacija = ukras.transform.localEulerAngles;
		BoxCollider nokat = currentNail.GetComponent<BoxCollider>();

		ukras.transform.parent = currentNail.transform;
		// The random offset is up to 10% of the collider size on each side of its centre, with z
		// on its front face. For example, with size.x 1 and centre 0, x lands in -0.1..0.1.
		ukras.transform.localPosition = new Vector3(
			nokat.center.x + Random.Range(-0.1f, 0.1f) * nokat.size.x,
			nokat.center.y + Random.Range(-0.1f, 0.1f) * nokat.size.y,
			nokat.center.z - nokat.size.z * 0.5f);
		ukras.transform.localScale = skala;
		ukras.transform.localEulerAngles = rotacija;
		Stikerovanje.PostaviLayer(ukras);

		Debug.Log("Ukras " + ukras.name + " na " + currentNail.name);
		stikerovanje.ShowStikerEditCommandHolder(ukras);
	}

	// ukrasi (cirkoni i stikeri) koji su na noktu
	private List<GameObject> NadjiUkrase(GameObject nokat)
	{
		List<GameObject> ukrasi = new List<GameObject>();
		foreach (Transform child in nokat.transform)
		{
			if (child.GetComponent<Cirkon>() != null || child.GetComponent<Stiker>() != null)
			{
				ukrasi.Add(child.gameObject);
			}
		}
		return ukrasi;
	}

	public bool HaveCirkonStiker()
	{
		for (int i = 1; i <= 5; i++)
		{
			if (NadjiUkrase(GameObject.Find("Nokat_" + i)).Count > 0)
			{
				return true;
			}
		}
		return false;
	}

	public void Clear()
	{
		// Clears only the current nail. ClearAll below covers all five nails.
		foreach (GameObject ukras in NadjiUkrase(currentNail))
		{
			Destroy(ukras);
		}
		stikerovanje.HideStikerEditCommandHolder();
	}

	public void ClearAll()
	{
		for (int i = 1; i <= 5; i++)
		{
			foreach (GameObject ukras in NadjiUkrase(GameObject.Find("Nokat_" + i)))
			{
				Destroy(ukras);
			}
		}
		stikerovanje.HideStikerEditCommandHolder();
	}
}
