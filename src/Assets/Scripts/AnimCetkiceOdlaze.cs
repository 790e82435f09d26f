using UnityEngine;

// Cetkice odlaze; kad odu javlja InterfejsAnimacije.
public class AnimCetkiceOdlaze : MonoBehaviour {

	bool odlazi;
	bool changeMode;

	public void PlayAnimCetkiceOdlaze(bool changeMode)
	{
		this.changeMode = changeMode;
		odlazi = true;
		GetComponent<Animation>().PlayFromEnd("Izlaze cetkice");
	}

	void Update()
	{
		if (!odlazi)
		{
			return;
		}
		Animation anim = GetComponent<Animation>();
		if (!anim.IsPlaying("Izlaze cetkice") || anim["Izlaze cetkice"].normalizedTime <= 0)
		{
			odlazi = false;
			InterfejsAnimacije interfejsAnimacije = GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>();
			if (changeMode)
			{
				interfejsAnimacije.ModPaletaZavrsilaAnimacijuChangeMod();
			}
			else
			{
				interfejsAnimacije.ModPaletaZavrsilaAnimacijuPrevNext();
			}
		}
	}
}
