/*
 * Adds nagrada money at most once per local date, comparing the stored yyyy-MM-dd string with
 * today's.
 */
using UnityEngine;
using System;

// Dnevna nagrada: jednom u kalendarskom danu (PlayerPrefs "DailyReward" = datum).

public class DailyRewards : MonoBehaviour
{
	public int nagrada = 50;

	public void GetDailyRewards()
	{
		string danas = DateTime.Now.ToString("yyyy-MM-dd");
		if (PlayerPrefs.HasKey("DailyReward") && PlayerPrefs.GetString("DailyReward") == danas)
		{
			Debug.Log("Dnevna nagrada je vec uzeta danas.");
			return;
		}
		// The date is saved before the money is added, so any later call on the same day returns
		// early.
		PlayerPrefs.SetString("DailyReward", danas);
		PlayerPrefs.Save();
		MyPlayer.AddMoney(nagrada);
		Debug.Log("Dnevna nagrada: " + nagrada);
	}
}
