using UnityEngine;

// Na "Ceo SHOP": maska iza shopa je aktivna tacno dok je shop izasao ("SHOP izlazi").
public class AnimCeoShop : MonoBehaviour {

	public GameObject maskaScroll;

	void Awake()
	{
		maskaScroll.SetActive(false);
	}

	void Update()
	{
		Animation anim = GetComponent<Animation>();
		AnimationState stanje = anim["SHOP izlazi"];
		// napolju: pusten unapred ili jos nije stigao nazad na pocetak
		bool shopIzasao = stanje.normalizedTime > 0 || (stanje.speed > 0 && anim.IsPlaying("SHOP izlazi"));
		if (maskaScroll.activeSelf != shopIzasao)
		{
			maskaScroll.SetActive(shopIzasao);
		}
	}
}
