using UnityEngine;

// Popup poruka ("PopupAlert"): tekst na detetu "New Text", zatvara se na "AlertClose".
// Scena postavlja popup tamo gde se vidi; skriven stoji 50 iznad.

public class AlertMessage : MonoBehaviour
{
	private Vector3 pozicijaNaEkranu;

	void Awake()
	{
		pozicijaNaEkranu = transform.localPosition;
		HideAlert();
	}

	public void SetAlertText(string text)
	{
		transform.localPosition = pozicijaNaEkranu;
		GameObject.Find("LanguageManager").GetComponent<LanguageManager>().SetTextMesh(transform.Find("New Text").gameObject, text);
		Debug.Log("Alert: " + text);
	}

	public void HideAlert()
	{
		transform.localPosition = pozicijaNaEkranu + new Vector3(0f, 50f, 0f);
	}
}
