using UnityEngine;

// Komande za ruku ("Hand", "HandRight") odlaze kao "Copy"; kad odu (i next) dolaze komande za novi zoom.
public class AnimHand : AnimCopy {

	// "Hand" i "HandRight" odlaze zajedno: samo handComand vraca komande, da dodju jednom
	protected override bool VracaKomande()
	{
		return gameObject == GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>().handComand;
	}
}
