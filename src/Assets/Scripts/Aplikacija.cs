using UnityEngine;

// Stranica igre u prodavnici i promovisane aplikacije ("Download").

public class Aplikacija : MonoBehaviour
{
	public string urlRate = "https://play.google.com/store/apps/details?id=com.example.naildesign";

	private string[] urlPromovisane = {
		"https://play.google.com/store/apps/details?id=com.example.hairsalon",
		"https://play.google.com/store/apps/details?id=com.example.makeupsalon"
	};

	public void RateApp()
	{
		Application.OpenURL(urlRate);
	}

	// prva promovisana aplikacija koja jos nije otvorena (Interfejs cuva otvorene u PlayerPrefs), inace "null"
	public string GetUrlDownloadInstall()
	{
		foreach (string url in urlPromovisane)
		{
			if (!PlayerPrefs.HasKey(url))
			{
				return url;
			}
		}
		PlayerPrefs.SetInt("DowloadLimit", 1);
		PlayerPrefs.Save();
		return "null";
	}
}
