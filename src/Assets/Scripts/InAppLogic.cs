using UnityEngine;

// In-app holder ("IN App Holder desni"): ponude za novac. Pojavljuje se na ekranu sa maskom
// "MaskaInAppInterface" (dete holdera; dodir na nju ga sklanja).

public class InAppLogic : MonoBehaviour
{
	public GameObject login;
	public GameObject invate;
	public GameObject share;

	private GameObject maska;

	private Vector3 pozicijaNaEkranu = new Vector3(0f, 0f, 1f);
	private Vector3 pozicijaVanEkrana = new Vector3(500f, 0f, 1f);

	void Awake()
	{
		maska = transform.Find("MaskaInAppInterface").gameObject;
		HideInAppHolder();
	}

	public void ShowInAppHolder()
	{
		transform.localPosition = pozicijaNaEkranu;
		maska.SetActive(true);
	}

	public void HideInAppHolder()
	{
		transform.localPosition = pozicijaVanEkrana;
		maska.SetActive(false);
	}
}
