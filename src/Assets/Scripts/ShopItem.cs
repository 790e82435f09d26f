/*
 * Base behaviour for one shop thumbnail. Awake caches its item holder, buy panel, price text, two
 * shared price sprites and scene meshes. Subclasses fill the thumbnail through setShopItem and
 * react to taps in clikOnMe. The static ShopKarticeManager.pressedShopItem records which item has
 * its buy panel open.
 */
using UnityEngine;
using System.Collections;


public class ShopItem : MonoBehaviour {

	protected TextMesh cena;
	protected GameObject buyHolder;
	protected GameObject itemHolder;
	protected FarbanjeManager farbanjeManager;
	
	 protected Transform rhinstoneMesh;
	 protected Transform ringsMesh;

	public bool isInBuyMode = false;

	protected Sprite spriteCena;
	protected Sprite spriteKupljen;



	/// <summary>
	/// Closes the shop half a second later, through HideScroll.
	/// </summary>
	public virtual void clikOnMe()
	{
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Cliknuo sam na thumb!");

		Invoke("HideScroll",0.5f);

	}

	private void HideScroll()
	{
		GameObject.Find("Ceo SHOP").GetComponent<Animation>().PlayFromEnd("SHOP izlazi");
	}

	/// <summary>
	/// Resets the buy panel to the start pose of "Buy izlazi" and leaves buy mode; subclasses call
	/// this first.
	/// </summary>
	public virtual void setShopItem(object item)
	{
		buyHolder.GetComponent<Animation>().SetOnStart("Buy izlazi");
		isInBuyMode = false;
	}
	
	/// <summary>
	/// Empties the price and destroys every child of the item holder. Unity destroys them at the
	/// end of the frame, so until then they still count as children.
	/// </summary>
	public virtual void clearItem()
	{
	    cena.text = string.Empty;
		
		foreach(Transform child in itemHolder.transform) 
		{
			Destroy(child.gameObject);
		}
	}
	
	/// <summary>
	/// Marks this as the pressed shop item, so a later tap on another item can close this panel.
	/// </summary>
	public void ShowBuyHolder()
	{
		Debug.Log("ShowBuyHolder : "+this.gameObject.name);
		isInBuyMode = true;
		ShopKarticeManager.pressedShopItem = this;
		transform.Find("BUY holder").GetComponent<Animation>().PlayFromStart("Buy izlazi");

	}
	
	public void HideBuyHolder()
	{
		Debug.Log("HideBuyHolder : "+this.gameObject.name);
		isInBuyMode = false;
		transform.Find("BUY holder").GetComponent<Animation>().PlayFromEnd("Buy izlazi");
	}
	
	void Awake()
	{
		itemHolder = transform.Find ("ItemHolder").gameObject;
		buyHolder = transform.Find("BUY holder").gameObject;
		cena = buyHolder.transform.Find("Cena").GetComponent<TextMesh>();
		farbanjeManager = GameObject.Find("Farbanje").GetComponent<FarbanjeManager>();
		rhinstoneMesh = GameObject.Find("RhinestonesMesh").transform;
		ringsMesh = GameObject.Find("RingsMesh").transform; 
		
		spriteCena = GameObject.Find("Predmet za kupovinu Cena").GetComponent<SpriteRenderer>().sprite;
		spriteKupljen = GameObject.Find("Predmet za kupovinu Kupljen").GetComponent<SpriteRenderer>().sprite;
	}

	/// <summary>
	/// Poses the buy panel at the clip start so its label can be updated, then waits one frame and
	/// moves it to the clip end.
	/// </summary>
	private IEnumerator SetLanguage()
	{
		transform.Find("BUY holder").GetComponent<Animation>().SetOnStart("Buy izlazi");
		GameObject.Find("LanguageManager").GetComponent<LanguageManager>().SetBuyItemShop(buyHolder.transform.Find("BUY ?").GetChild(0).gameObject);


		yield return null;
		transform.Find("BUY holder").GetComponent<Animation>().SetOnEnd("Buy izlazi");
	}
	
	public virtual void Refresh()
	{
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Refresujemo item!");
		
	}
}
