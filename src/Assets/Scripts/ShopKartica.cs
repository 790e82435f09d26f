/*
 * One card holding three shop slots, which it fills from ModeManager.listCurrentModeItems
 * according to its card number. SetTypeThumb binds the slots to the ShopItem subclass of the
 * current category. SetStartNum later reads the card number from the object's name and assigns
 * MyCurrentCardNum; that setter wraps the number into range and loads the items for this card,
 * using the manager's thumbCount as the step per card. Update closes an open buy holder that
 * belongs to this card once the card moves outside a fixed vertical band, sharing
 * ShopKarticeManager.pressedShopItem with the slots.
 */
using UnityEngine;
using System;
using System.Collections;

public class ShopKartica : MonoBehaviour {
	// reference na ShopKarticeManager
	private ShopKarticeManager shopKarticaManager;

	// reference na ShopItem
	public ShopItem shopItem0, shopItem1, shopItem2;

	// da li se kartica postavlja na pocetni broj
	private bool isSetStartNum;

	// broj kartice
	private int myCurrentCardNum = -1;

	
	public int MyCurrentCardNum {
		get {
			return myCurrentCardNum;
		}
		
		set 
		{
			int curentNum = myCurrentCardNum;
			myCurrentCardNum = value;
			// Wraps negative and large values into the range 0 to countKartice-1. With
			// countKartice 5, -7 becomes -2 and then 3, and 12 becomes 2.
			while (myCurrentCardNum < 0) {
				myCurrentCardNum = shopKarticaManager.countKartice+myCurrentCardNum;
			}
			myCurrentCardNum = myCurrentCardNum % shopKarticaManager.countKartice;
			// The slots reload only when the card changes or right after SetStartNum.
			if(curentNum != myCurrentCardNum || isSetStartNum)
			{
				// Card n shows list entries n*thumbCount through n*thumbCount+2. With thumbCount
				// 3, card 2 uses indices 6, 7 and 8; a list of 7 entries fills slot 0 and clears
				// the other two.
				if((myCurrentCardNum*shopKarticaManager.thumbCount) < ModeManager.listCurrentModeItems.Count){
					shopItem0.setShopItem(ModeManager.listCurrentModeItems[myCurrentCardNum*shopKarticaManager.thumbCount]);
				} else {
					shopItem0.clearItem();
				}
				if((myCurrentCardNum*shopKarticaManager.thumbCount+1) < ModeManager.listCurrentModeItems.Count){
					shopItem1.setShopItem(ModeManager.listCurrentModeItems[myCurrentCardNum*shopKarticaManager.thumbCount+1]);
				} else {
					shopItem1.clearItem();
				}
				if((myCurrentCardNum*shopKarticaManager.thumbCount+2) < ModeManager.listCurrentModeItems.Count){
					shopItem2.setShopItem(ModeManager.listCurrentModeItems[myCurrentCardNum*shopKarticaManager.thumbCount+2]);
				} else {
					shopItem2.clearItem();
				}
				isSetStartNum = false;
			}
		}
	}

	void Awake () 
	{
		// The card expects a ShopKarticeManager on its parent. SetStartNum waits until this
		// reference is non-null.
		shopKarticaManager = gameObject.transform.parent.GetComponent<ShopKarticeManager> ();
	}

	/* 
	 * -----------------------------------------------------------------------
	 * setTipeThumb 
	 * Podešavanje tipa thumb-a( cirkon, lak, patern...)
	 * i referenci na tri itema unutar jedne kartice. 
	 * -----------------------------------------------------------------------
	*/
	public void SetTypeThumb(string category){
		// The slots are reset first, so a category not listed below leaves all three null.
		shopItem0 = null;
		shopItem1 = null;
		shopItem2 = null;
		Debug.Log("category = "+category);
		switch(category){
		case "CIRKONI":
			// GetComponent with the category's subclass returns null when a child lacks that
			// component, which leaves that slot null.
			shopItem0 = transform.Find("Predmet za kupovinu1").GetComponent<ShopItemCirkon>();
			shopItem1 = transform.Find("Predmet za kupovinu2").GetComponent<ShopItemCirkon>();
			shopItem2 = transform.Find("Predmet za kupovinu3").GetComponent<ShopItemCirkon>();
			break;
		case "JEWELS":
			shopItem0 = transform.Find("Predmet za kupovinu1").GetComponent<ShopItemJewel>();
			shopItem1 = transform.Find("Predmet za kupovinu2").GetComponent<ShopItemJewel>();
			shopItem2 = transform.Find("Predmet za kupovinu3").GetComponent<ShopItemJewel>();
			break;
		case "LAKOVI":
			shopItem0 = transform.Find("Predmet za kupovinu1").GetComponent<ShopItemLak>();
			shopItem1 = transform.Find("Predmet za kupovinu2").GetComponent<ShopItemLak>();
			shopItem2 = transform.Find("Predmet za kupovinu3").GetComponent<ShopItemLak>();
			break;
		case "STICKERS":
			shopItem0 = transform.Find("Predmet za kupovinu1").GetComponent<ShopItemStiker>();
			shopItem1 = transform.Find("Predmet za kupovinu2").GetComponent<ShopItemStiker>();
			shopItem2 = transform.Find("Predmet za kupovinu3").GetComponent<ShopItemStiker>();
			break;
		case "PATERNS":
			shopItem0 = transform.Find("Predmet za kupovinu1").GetComponent<ShopItemPatern>();
			shopItem1 = transform.Find("Predmet za kupovinu2").GetComponent<ShopItemPatern>();
			shopItem2 = transform.Find("Predmet za kupovinu3").GetComponent<ShopItemPatern>();
			break;
		}
	}

	/* 
	 * -----------------------------------------------------------------------
	 * setLanguage 
	 * Pozivamo sa spolja f(x). koja obnavlja promenjeni jezik.
	 * -----------------------------------------------------------------------
	*/
	public void SetLanguage(){
		// If SetTypeThumb has not run yet, the slots are bound here from ModeManager.mode.
		if(shopItem0 == null){
			SetTypeThumb(ModeManager.mode);
		}
		// Starts the coroutine named SetLanguage on each slot's own MonoBehaviour.
		shopItem0.StartCoroutine("SetLanguage");
		shopItem1.StartCoroutine("SetLanguage");
		shopItem2.StartCoroutine("SetLanguage");
	}

	/*
	 * -----------------------------------------------------------------------
	 * clearThumb 
	 * brise prikazane iteme
	 * -----------------------------------------------------------------------
	*/
	public void ClearThumb(){
		// SetTypeThumb must have bound the slots first; a null slot throws here.
		shopItem0.clearItem();
		shopItem1.clearItem();
		shopItem2.clearItem();
	}

	/* 
	 * -----------------------------------------------------------------------
	 * refreshThumb 
	 * Refreshujemo iteme na trenutnoj kartici na onoliko koliko zelimo da se
	 * vidi prikazanih na strani. <thumbCount>
	 * -----------------------------------------------------------------------
	*/
	public void RefreshThumb(){
		// Each slot rebuilds from the item it already holds, and cleared slots stay empty.
		shopItem0.Refresh();
		shopItem1.Refresh();
		shopItem2.Refresh();
	}
	
	void Start () {}

	/* 
	 * -----------------------------------------------------------------------
	 * SetStartNum 
	 * Postavlamo kartici trenutnu vrednost broja koji ce prikazati u datom 
	 * trenutku.
	 * 
	 * Ovaj broj je ujedno i broj kartice, tako da se sve kartice razlikuju.
	 * -----------------------------------------------------------------------
	*/
	public IEnumerator SetStartNum(float wait){
		// The delay comes first. After it, the loop checks once per frame until Awake has found
		// the manager.
		yield return new WaitForSeconds(wait);
		while(shopKarticaManager == null){
			yield return null;
		}
		// Resetting to -1 and raising isSetStartNum makes the setter reload the slots even when
		// the parsed number equals the current card.
		myCurrentCardNum = -1;
		isSetStartNum = true;
		// The card number is the second "_"-separated part of the object's name, so "X_4" gives 4.
		// A name without "_" makes imena[1] throw IndexOutOfRangeException.
		string[] imena = gameObject.name.Split(new string[] {"_"}, StringSplitOptions.None);
		MyCurrentCardNum = int.Parse(imena[1]);
	}

	/* 
	 * -----------------------------------------------------------------------
	 * Update 
	 * Proveravamo da li je kartica izasla van ekrana, i sklanjamo buy-holder
	 * -----------------------------------------------------------------------
	 */
	void Update () {
		// Every condition must hold: all three slots are bound, some slot is pressed, the card's
		// local y is above 3.0 or below -2.3, and the pressed slot belongs to this card. Then that
		// slot's holder is hidden and the shared selection is cleared.
		if(shopItem0 != null)
		if(shopItem1 != null)
		if(shopItem2 != null)
		if(ShopKarticeManager.pressedShopItem != null)
			if(this.transform.localPosition.y > 3.0f || this.transform.localPosition.y < -2.3f)
				if(ShopKarticeManager.pressedShopItem == shopItem0
				   || ShopKarticeManager.pressedShopItem == shopItem1
				   || ShopKarticeManager.pressedShopItem == shopItem2)
				{
					ShopKarticeManager.pressedShopItem.HideBuyHolder();
					ShopKarticeManager.pressedShopItem = null;
				}
	}
}
