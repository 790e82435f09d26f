using UnityEngine;

// Paleta (cirkoni, jewel, stikeri) odlazi; kad ode javlja InterfejsAnimacije.
public class AnimPaleteOdlaze : MonoBehaviour {

	bool odlazi;
	bool changeMode;

	public void PlayAnimPaleteOdlaze(bool changeMode)
	{
		this.changeMode = changeMode;
		odlazi = true;
		GetComponent<Animation>().PlayFromEnd("Cirkoni izlaze");
	}

	void Update()
	{
		if (!odlazi)
		{
			return;
		}
		Animation anim = GetComponent<Animation>();
		if (!anim.IsPlaying("Cirkoni izlaze") || anim["Cirkoni izlaze"].normalizedTime <= 0)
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
