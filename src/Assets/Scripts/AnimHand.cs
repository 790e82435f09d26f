using UnityEngine;

// Komande za ruku ("Hand", "HandRight") odlaze; kad odu (i next) dolaze komande za novi zoom.
public class AnimHand : MonoBehaviour {

	bool odlazi;
	bool next;

	public void PlayAnimDugmiciOdlaze(bool next)
	{
		this.next = next;
		odlazi = true;
		GetComponent<Animation>().PlayFromEnd("Edit izlazi");
	}

	void Update()
	{
		if (!odlazi)
		{
			return;
		}
		Animation anim = GetComponent<Animation>();
		if (!anim.IsPlaying("Edit izlazi") || anim["Edit izlazi"].normalizedTime <= 0)
		{
			odlazi = false;
			if (next)
			{
				// "Hand" i "HandRight" odlaze zajedno: samo handComand vraca komande, da dodju jednom
				InterfejsAnimacije interfejsAnimacije = GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>();
				if (gameObject == interfejsAnimacije.handComand)
				{
					interfejsAnimacije.ModZoomOutComand(Parser.isZoomOut);
				}
			}
		}
	}
}
