using UnityEngine;

// Cetkice odlaze kao paleta ("Izlaze cetkice"); kad odu javlja InterfejsAnimacije.
public class AnimCetkiceOdlaze : AnimPaleteOdlaze {

	public AnimCetkiceOdlaze()
	{
		clip = "Izlaze cetkice";
	}

	public void PlayAnimCetkiceOdlaze(bool changeMode)
	{
		PlayAnimPaleteOdlaze(changeMode);
	}
}
