/*
 * Plays clip backwards from its end; Update waits until it stops or reaches time 0, clears odlazi
 * so it reports once, then calls the change-mode or prev/next callback on InterfejsAnimacije, as
 * chosen by the flag passed to PlayAnimPaleteOdlaze.
 */
using UnityEngine;

// Paleta (cirkoni, jewel, stikeri) odlazi; kad ode javlja InterfejsAnimacije.
public class AnimPaleteOdlaze : MonoBehaviour {

	/// <summary>
	/// Subclasses replace the clip name in their constructor, so it is set before any
	/// PlayAnimPaleteOdlaze call.
	/// </summary>
	protected string clip = "Cirkoni izlaze";
	bool odlazi;
	bool changeMode;

	public void PlayAnimPaleteOdlaze(bool changeMode)
	{
		this.changeMode = changeMode;
		odlazi = true;
		GetComponent<Animation>().PlayFromEnd(clip);
	}

	void Update()
	{
		if (!odlazi)
		{
			return;
		}
		Animation anim = GetComponent<Animation>();
		if (!anim.IsPlaying(clip) || anim[clip].normalizedTime <= 0)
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
