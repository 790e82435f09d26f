/*
 * Shows one PaternItem in a shop slot as a textured quad and handles clicks on it. setShopItem
 * clones the scene's "PaternInstanca" under itemHolder and sets the color, texture scale and
 * texture offset on its Quad from the item. clikOnMe uses the open-holder, buy and apply sequence
 * shared through ShopKarticeManager.pressedShopItem. To apply, it sets the pattern on one of two
 * named objects chosen by Parser.lastCirkonPresed and passes that same name to FarbanjeManager.
 * Refresh rebuilds the preview from the item it holds.
 */
using UnityEngine;

public class ShopItemPatern : ShopItem {
	
	private PaternItem dataItem;
	
	/*
	 * -----------------------------------------------------------------------
	 * clikOnMe <override>
	 * izveslani patern iscrtavamo na položen objekat u Sampleu 
	 * -----------------------------------------------------------------------
	 */
	public override void clikOnMe(){
		if(dataItem == null)
			return;
		SoundManager.PlayClick();
		// Buy or apply happens here only when the holder is open or the price is already 0.
		if(isInBuyMode || dataItem.price == 0) {	//prikazan je buy holder i nalazi nam se u shopu
			if(dataItem.price != 0){
				if(Parser.buyItem(dataItem.idPatern, dataItem.price)){
					GameObject.Find("Bljesak Gem kupovina").transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z-10.0f);
					GameObject.Find("Bljesak Gem kupovina").GetComponent<ParticleSystem>().Emit(1);
					GameObject.Find("Bljesak Gem kupovina").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(100);
					GameObject.Find("Kreditna kartica").GetComponent<Animation>().PlayFromStart("Kreditna kartica placa");
					itemHolder.GetComponent<Animation>().PlayFromStart("Kupljen item");
					// The zero price makes the apply block below run in this same click.
					dataItem.price = 0;
					cena.text = string.Empty;
					GetComponent<SpriteRenderer>().sprite = spriteKupljen;
				}
			}
			// Reached after a failed purchase too: the holder closes, and the unchanged price
			// keeps the pattern from being applied.
			ShopKarticeManager.pressedShopItem = null;
			isInBuyMode = false;

			transform.Find("BUY holder").GetComponent<Animation>().SetOnStart("Buy izlazi");

			if(dataItem.price == 0){ 
				// A value of 3 picks "Polica za kupovinu nova_5"; every other value picks
				// "drugaPolica za kupovinu nova_5".
				if(Parser.lastCirkonPresed == 3){
					GameObject.Find("Polica za kupovinu nova_5").GetComponent<Patern>().SetPatern(dataItem);
				} else {
					GameObject.Find("drugaPolica za kupovinu nova_5").GetComponent<Patern>().SetPatern(dataItem);
				}

				// Only when Parser.isZoomOut is set is the main camera's AnimationSaka retargeted
				// to Parser.lastPrstPresed.
				if(Parser.isZoomOut){
					GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = Parser.lastPrstPresed;
				}
				FarbanjeManager farbanjeManager = GameObject.Find("Farbanje").GetComponent<FarbanjeManager>();
				// This makes the same choice as above, so FarbanjeManager gets the name of the
				// object that has just received the pattern.
				if(Parser.lastCirkonPresed == 3){
					farbanjeManager.SetPatern("Polica za kupovinu nova_5");
				} else {
					farbanjeManager.SetPatern("drugaPolica za kupovinu nova_5");
				}
				base.clikOnMe();

				Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Cliknuo sam na thumb patern!");
			}
		}
		
		else if(ShopKarticeManager.pressedShopItem == null) {
			ShowBuyHolder();
		} else if(ShopKarticeManager.pressedShopItem != this) {  //crta buy holder iza prethodnog
			// The previously pressed item's holder is hidden before this one is shown.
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
		
		dataItem = (PaternItem) item;
		if(dataItem.price == 0) {
			cena.text = string.Empty;
			GetComponent<SpriteRenderer>().sprite = spriteKupljen;
		}
		else {
			cena.text = dataItem.price.ToString();
			GetComponent<SpriteRenderer>().sprite = spriteCena;
		}

		GameObject paternItem = (GameObject)Instantiate(GameObject.Find("PaternInstanca"));
		paternItem.transform.parent = itemHolder.transform;
		paternItem.transform.localPosition = new Vector3(0.0f, 0.4f, 0.0f);

		paternItem.transform.Find("Quad").GetComponent<Renderer>().material.SetColor("_node_7", dataItem.mainColor);
		// A texture scale of 0.1 makes the quad show a tenth of the texture along each axis.
		paternItem.transform.Find("Quad").GetComponent<Renderer>().material.SetTextureScale("_node_2", new Vector2(0.1f,0.1f));
		// The offset is 0.25 per step plus 0.075: texOffsetX 2 gives 0.575, and texOffsetY 0 gives
		// 0.075.
		paternItem.transform.Find("Quad").GetComponent<Renderer>().material.SetTextureOffset("_node_2", new Vector2(0.25f*dataItem.texOffsetX+0.075f, 0.25f*dataItem.texOffsetY+0.075f));

	}
	
	/*
	 * -----------------------------------------------------------------------
	 * clearItem <override>
	 * -----------------------------------------------------------------------
	 */
	public override void clearItem(){
		dataItem = null;
		base.clearItem();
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
