using UnityEngine;

// Na "Poze i pozadine": red sa pozama ili red sa pozadinama, poza ruke i pozadina slike.
public class AnimPozePozadine : MonoBehaviour {

	GameObject poze;
	GameObject pozadine;

	void Awake()
	{
		// Find ne nalazi neaktivne objekte, zato se redovi pamte odmah
		poze = transform.Find("Poze").gameObject;
		pozadine = transform.Find("Pozadine").gameObject;
	}

	public void OnClickPoze()
	{
		poze.SetActive(true);
		pozadine.SetActive(false);
	}

	public void OnClickPozadine()
	{
		poze.SetActive(false);
		pozadine.SetActive(true);
	}

	public void SetPoza(string imePoze)
	{
		int poza = int.Parse(imePoze.Substring("Poza".Length));
		GameObject.Find("Saka_0").GetComponent<Animator>().SetInteger("Poza", poza);
		Debug.Log("Poza: " + poza);
	}

	public void SetPozadina(string imePozadine)
	{
		GameObject.Find("Pozadina").GetComponent<SpriteRenderer>().sprite = GameObject.Find(imePozadine).GetComponent<SpriteRenderer>().sprite;
		Debug.Log("Pozadina: " + imePozadine);
	}
}
