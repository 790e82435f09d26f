using UnityEngine;

// Novac igraca (PlayerPrefs "Money", nov igrac pocinje sa 100) i unlock all.

public static class MyPlayer
{
	public static bool isUnlockAll = false;

	public static int GetMoney()
	{
		if (PlayerPrefs.HasKey("Money"))
		{
			return PlayerPrefs.GetInt("Money");
		}
		return 100;
	}

	public static void SetPlayer()
	{
		isUnlockAll = PlayerPrefs.HasKey("unlockAll");
		ShowMoney();
	}

	public static void AddMoney(int money)
	{
		PlayerPrefs.SetInt("Money", GetMoney() + money);
		PlayerPrefs.Save();
		Debug.Log("Money: " + GetMoney());
		ShowMoney();
	}

	// novac se vidi na "Money" (TextMesh na detetu "New Text") gde ga scena ima
	private static void ShowMoney()
	{
		GameObject money = GameObject.Find("Money");
		if (money != null)
		{
			money.transform.Find("New Text").GetComponent<TextMesh>().text = GetMoney().ToString();
		}
	}

	public static void SetUpUnlockAll()
	{
		PlayerPrefs.SetInt("unlockAll", 1);
		PlayerPrefs.Save();
		isUnlockAll = true;
		Parser.SetAllPricesZero();
		GameObject shop = GameObject.Find("Polica za kupovinu pozadina");
		if (shop != null)
		{
			shop.GetComponent<ShopKarticeManager>().RefreshKartice();
		}
	}
}
