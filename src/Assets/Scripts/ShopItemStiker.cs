/*
 * Shows one StikerItem in a shop slot and handles clicks on it. setShopItem clones the scene's
 * "StikerInstanca" under itemHolder and lets its Stiker component display the item. clikOnMe uses
 * the same open-holder, buy and apply sequence as the other shop items, shared through
 * ShopKarticeManager.pressedShopItem. To apply, it sets the item on the "StikerInterface_" object
 * chosen by Parser.lastCirkonPresed and then registers it with StikerManager.
 */
using UnityEngine;

public class ShopItemStiker : ShopItem {

	private StikerItem dataItem;

	/*
	 * -----------------------------------------------------------------------
	 * clikOnMe <override>
	 * izabrani stiker iscrtavamo objektu
	 * -----------------------------------------------------------------------
	 */
	public override void clikOnMe(){
		if(dataItem == null)
			return;
		SoundManager.PlayClick();
		// Buy or apply runs only with the holder open or an owned item at price 0.
		if(isInBuyMode || dataItem.price == 0) {	//prikazan je buy holder i nalazi nam se u shopu
			if(dataItem.price != 0){
				if(Parser.buyItem(dataItem.idStiker, dataItem.price)){
					GameObject.Find("Bljesak Gem kupovina").transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z-10.0f);
					GameObject.Find("Bljesak Gem kupovina").GetComponent<ParticleSystem>().Emit(1);
					GameObject.Find("Bljesak Gem kupovina").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(100);
					GameObject.Find("Kreditna kartica").GetComponent<Animation>().PlayFromStart("Kreditna kartica placa");
					itemHolder.GetComponent<Animation>().PlayFromStart("Kupljen item");
					// The zero price lets the apply block below run in this same click.
					dataItem.price = 0;
					cena.text = string.Empty;
					GetComponent<SpriteRenderer>().sprite = spriteKupljen;
				}
			}
			// This runs after a failed purchase as well, closing the holder without applying the
			// sticker.
			ShopKarticeManager.pressedShopItem = null;
			isInBuyMode = false;

			transform.Find("BUY holder").GetComponent<Animation>().SetOnStart("Buy izlazi");

			if(dataItem.price == 0){ 
				// For example, lastCirkonPresed 1 targets "StikerInterface_1".
				GameObject.Find("StikerInterface_" + Parser.lastCirkonPresed.ToString()).GetComponent<Stiker>().SetStiker(dataItem);
				if(Parser.isZoomOut){
					GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = Parser.lastPrstPresed;
				}
				StikerManager stikerManager = GameObject.Find("Farbanje").GetComponent<StikerManager>();
				// dataItem is read back from the interface's Stiker, so this line must follow
				// SetStiker above. The manager receives whatever that component holds at this
				// point.
				stikerManager.AddSticker(GameObject.Find("StikerInterface_" + Parser.lastCirkonPresed.ToString()).GetComponent<Stiker>().dataItem);
				base.clikOnMe();

				Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Cliknuo sam na thumb stiker!");
			}
		}
		
		else if(ShopKarticeManager.pressedShopItem == null) {
			ShowBuyHolder();
		} else if(ShopKarticeManager.pressedShopItem != this) {  //crta buy holder iza prethodnog
			// The other item's holder closes first, then this one opens.
			ShopKarticeManager.pressedShopItem.HideBuyHolder();
			ShowBuyHolder();
		}
	}
	
	/*
	 * -----------------------------------------------------------------------
	 * setShopItem <override>
	 * -----------------------------------------------------------------------
	 */
	public override void setShopItem(object item){
		base.setShopItem(item);

		// dataItem is reset here, but the parameter still carries the item.
		clearItem();
		
		dataItem = (StikerItem) item;
		if(dataItem.price == 0) {
			cena.text = string.Empty;
			GetComponent<SpriteRenderer>().sprite = spriteKupljen;
		}
		else {
			cena.text = dataItem.price.ToString();
			GetComponent<SpriteRenderer>().sprite = spriteCena;
		}

		GameObject stickerItem = (GameObject)Instantiate(GameObject.Find("StikerInstanca"));
		stickerItem.transform.parent = itemHolder.transform;
		stickerItem.transform.localPosition = new Vector3(0.0f, 0.33f, -0.3f);
		stickerItem.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);

		// The preview's own Stiker component displays the item, using the same call as on the
		// interface object.
		stickerItem.GetComponent<Stiker>().SetStiker(dataItem);
	}
	
	/*
	 * -----------------------------------------------------------------------
	 * clearItem <override>
	 * -----------------------------------------------------------------------
	 */
	public override void clearItem(){
		dataItem = null;
		base.clearItem();
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Brisemo item!");
		// The empty-slot state shows the price sprite.
		GetComponent<SpriteRenderer>().sprite = spriteCena;
	}
	
	/*
	 * -----------------------------------------------------------------------
	 * refresh <override>
	 * -----------------------------------------------------------------------
	 */
	public override void Refresh(){
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Refresujemo item cirkon!");
		// The preview is rebuilt only while an item is held.
		if(dataItem != null)
			setShopItem(dataItem);
	}
	

}
