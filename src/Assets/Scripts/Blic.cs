using UnityEngine;

// Na "Blic": blic i slikanje ekrana za deljenje.
public class Blic : MonoBehaviour {

	public void opaliBlic()
	{
		GetComponent<Animation>().PlayFromStart("Blic");
		GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().StartCoroutine("SetScreenShootShare");
	}
}
