using UnityEngine;

// Zvuk klika i popup-a ("SoundClick", "SoundPopout"); ukljucen/iskljucen se cuva u PlayerPrefs "SoundOn".

public static class SoundManager
{
	public static bool soundOn
	{
		get { return !PlayerPrefs.HasKey("SoundOn") || PlayerPrefs.GetInt("SoundOn") == 1; }
	}

	public static void SoundSwitch()
	{
		PlayerPrefs.SetInt("SoundOn", soundOn ? 0 : 1);
		PlayerPrefs.Save();
	}

	public static void PlayClick()
	{
		if (soundOn)
		{
			GameObject.Find("SoundClick").GetComponent<AudioSource>().Play();
		}
	}

	public static void PlayPopout()
	{
		if (soundOn)
		{
			GameObject.Find("SoundPopout").GetComponent<AudioSource>().Play();
		}
	}
}
