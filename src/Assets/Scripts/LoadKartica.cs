/*
 * Shows one row of the load screen with two saved designs side by side. The row's card number
 * picks which entries of Parser.listSaveItem appear: row n shows entries n*thumbCount and
 * n*thumbCount+1, where thumbCount comes from the parent's LoadKarticeManager. Awake finds that
 * manager on the parent and finds the two LoadItem children. SetStartNum later gives the row its
 * number and forces a refresh.
 */
using UnityEngine;
using System;
using System.Collections;

public class LoadKartica : MonoBehaviour {
	// reference na LoadKarticeManager
	private LoadKarticeManager loadKarticeManager;

	// reference na LoadItem
	public LoadItem loadItem0, loadItem1;

	// da li se kartica postavlja na pocetni broj
	private bool isSetStartNum;

	// broj kartice
	private int myCurrentCardNum = -1;

	/// <summary>
	/// The setter wraps any value into 0..countKartice-1. With countKartice 4, a value of -1
	/// becomes 3 and a value of 5 becomes 1. Both items are reloaded only when the wrapped number
	/// changes or SetStartNum has set isSetStartNum.
	/// </summary>
	public int MyCurrentCardNum {
		get {
			return myCurrentCardNum;
		}

		set
		{
			int curentNum = myCurrentCardNum;
			myCurrentCardNum = value;
			// Adds the count until the value is no longer negative. With a count of 4, -5 becomes
			// -1 and then 3.
			while (myCurrentCardNum < 0) {
				myCurrentCardNum = loadKarticeManager.countKartice + myCurrentCardNum;
			}
			myCurrentCardNum = myCurrentCardNum % loadKarticeManager.countKartice;
			if (curentNum != myCurrentCardNum || isSetStartNum)
			{
				// Example with thumbCount 2 and card 1: indices 2 and 3 are read. If the list
				// holds 3 saves, loadItem1 is cleared.
				if ((myCurrentCardNum * loadKarticeManager.thumbCount) < Parser.listSaveItem.Count) {
					loadItem0.setLoadItem(Parser.listSaveItem[myCurrentCardNum * loadKarticeManager.thumbCount]);
				} else {
					loadItem0.clearItem();
				}
				if ((myCurrentCardNum * loadKarticeManager.thumbCount + 1) < Parser.listSaveItem.Count) {
					loadItem1.setLoadItem(Parser.listSaveItem[myCurrentCardNum * loadKarticeManager.thumbCount + 1]);
				} else {
					loadItem1.clearItem();
				}
				isSetStartNum = false;
			}
		}
	}

	void Awake()
	{
		// The manager must sit on the parent object. SetThumb needs children with exactly these
		// two names.
		loadKarticeManager = gameObject.transform.parent.GetComponent<LoadKarticeManager>();
		SetThumb();
	}

	/*
	 * -----------------------------------------------------------------------
	 * SetThumb
	 * reference na dve kartice u redu
	 * -----------------------------------------------------------------------
	 */
	public void SetThumb()
	{
		loadItem0 = transform.Find("KARTICA LOAD 0").GetComponent<LoadItem>();
		loadItem1 = transform.Find("KARTICA LOAD 1").GetComponent<LoadItem>();
	}

	public void ClearThumb()
	{
		loadItem0.clearItem();
		loadItem1.clearItem();
	}

	public void Restart()
	{
		loadItem0.Restart();
		loadItem1.Restart();
	}

	/*
	 * -----------------------------------------------------------------------
	 * SetLanguage
	 * tekstovi "Load?" i "Delete?" na obe kartice
	 * -----------------------------------------------------------------------
	 */
	public void SetLanguage()
	{
		LanguageManager languageManager = GameObject.Find("LanguageManager").GetComponent<LanguageManager>();
		languageManager.SetLoadSave(loadItem0.transform.Find("Pitanje").Find("Load?").gameObject);
		languageManager.SetDeleteSave(loadItem0.transform.Find("Pitanje").Find("Delete?").gameObject);
		languageManager.SetLoadSave(loadItem1.transform.Find("Pitanje").Find("Load?").gameObject);
		languageManager.SetDeleteSave(loadItem1.transform.Find("Pitanje").Find("Delete?").gameObject);
	}

	/*
	 * -----------------------------------------------------------------------
	 * SetStartNum
	 * kartica dobija broj svog reda (LOAD_red_N)
	 * -----------------------------------------------------------------------
	 */
	public IEnumerator SetStartNum(float wait)
	{
		yield return new WaitForSeconds(wait);
		// Waits frame by frame until Awake has set the manager, because the setter below divides
		// by its count.
		while (loadKarticeManager == null) {
			yield return null;
		}
		// Resetting the number to -1 and setting the flag makes the setter reload both items even
		// if the row number is unchanged.
		myCurrentCardNum = -1;
		isSetStartNum = true;
		string[] imena = gameObject.name.Split(new string[] {"_"}, StringSplitOptions.None);
		// For a name ending in "_3" the row number is 3. int.Parse throws if the last underscore
		// part is not a number.
		MyCurrentCardNum = int.Parse(imena[imena.Length - 1]);
	}
}
