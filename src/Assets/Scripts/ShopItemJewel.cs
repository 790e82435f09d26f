/*
 * Shows one JewelItem in a shop slot as a ring preview and handles clicks on it. setShopItem
 * builds the preview from the item: it sets the price text and sprite, clones the scene's
 * "RingInstanca" with the item's mesh and three materials, and adds an optional rhinestone.
 * clikOnMe runs a two-step flow that it coordinates through the static
 * ShopKarticeManager.pressedShopItem. A first click on a priced item opens its buy holder, a
 * second click tries Parser.buyItem, and once the price is 0 the ring goes onto the ring interface
 * picked by Parser.lastCirkonPresed. Refresh rebuilds the preview from the item it holds.
 */
using UnityEngine;

public class ShopItemJewel : ShopItem {

	private JewelItem dataItem;

	/*
	 * -----------------------------------------------------------------------
	 * clikOnMe <override>
	 * izabrani dragulj postavljamo na izabrani prsten
	 * -----------------------------------------------------------------------
	 */
	public override void clikOnMe(){
		// A cleared slot holds no item, so clicks on it do nothing.
		if(dataItem == null)
			return;
		SoundManager.PlayClick();
		// Entered when the buy holder is open or the item is already owned (price 0). A priced
		// item outside buy mode falls through to the branches below, which only open the buy
		// holder.
		if(isInBuyMode || dataItem.price == 0) {	//prikazan je buy holder i nalazi nam se u shopu
			if(dataItem.price != 0){
				if(Parser.buyItem(dataItem.idJewel, dataItem.price)){
					GameObject.Find("Bljesak Gem kupovina").transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z-10.0f);
					GameObject.Find("Bljesak Gem kupovina").GetComponent<ParticleSystem>().Emit(1);
					GameObject.Find("Bljesak Gem kupovina").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(100);
					GameObject.Find("Kreditna kartica").GetComponent<Animation>().PlayFromStart("Kreditna kartica placa");
					itemHolder.GetComponent<Animation>().PlayFromStart("Kupljen item");
					// A price of 0 marks the item as owned, both for the check further down in
					// this same click and for every later display of the item.
					dataItem.price = 0;
					cena.text = string.Empty;
					GetComponent<SpriteRenderer>().sprite = spriteKupljen;
				}
			}
			// This runs whether or not the purchase went through, so a failed buy still closes the
			// holder. The price then stays nonzero and the ring is not applied.
			ShopKarticeManager.pressedShopItem = null;
			isInBuyMode = false;

			transform.Find("BUY holder").GetComponent<Animation>().SetOnStart("Buy izlazi");

			if(dataItem.price == 0){ 
				// The target interface is looked up by name: for example, lastCirkonPresed 2 finds
				// "RingInterface_2".
				GameObject.Find("RingInterface_" + Parser.lastCirkonPresed.ToString()).GetComponent<Jewel>().SetJewel(dataItem);
				GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().ShowHolderJewelComand();
				base.clikOnMe();
				Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Cliknuo sam na thumb Jewel!");
			}
		}
		
		else if(ShopKarticeManager.pressedShopItem == null) {
			ShowBuyHolder();
		} else if(ShopKarticeManager.pressedShopItem != this) {  //crta buy holder iza prethodnog
			// Another item's holder is open, so it is closed before this one opens. If this item
			// is already the pressed one but not in buy mode, none of the branches runs.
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

		// clearItem resets dataItem to null, but the item still arrives through the parameter.
		// That is why Refresh can pass its own field back in.
		clearItem();
		
		dataItem = (JewelItem) item;
		if(dataItem.price == 0) {
			cena.text = string.Empty;
			GetComponent<SpriteRenderer>().sprite = spriteKupljen;
		}
		else {
			cena.text = dataItem.price.ToString();
			GetComponent<SpriteRenderer>().sprite = spriteCena;
		}
		
		// Each call clones a new preview under itemHolder at a fixed local offset and a scale of
		// 0.65.
		GameObject jewelItem = (GameObject)Instantiate(GameObject.Find("RingInstanca"));
		jewelItem.transform.parent = itemHolder.transform;
		jewelItem.transform.localPosition = new Vector3(0.068828f, 0.6355476f, -0.8609229f);
		jewelItem.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);

		Material mat_ring = (Material) Resources.Load("Material/" + dataItem.materialDragulj0);
		Material mat_hook = (Material) Resources.Load("Material/" + dataItem.materialDragulj1);
		Material mat_letters = (Material) Resources.Load("Material/" + dataItem.materialDragulj2);
		// Material slots 0, 1 and 2 of RingWithStone take these three materials in this order. A
		// name that Resources.Load cannot find leaves null in its slot.
		Material[] mats = { mat_ring, mat_hook, mat_letters };

		//ubacujemo dragulj
		jewelItem.transform.Find("RingWithStone").GetComponent<MeshFilter>().mesh = ringsMesh.Find(dataItem.mesh).GetComponent<MeshFilter>().mesh;
		jewelItem.transform.Find("RingWithStone").GetComponent<MeshRenderer>().materials = mats;
		// Only the first CirkonItem is shown. With an empty list, the Rhinestone renderer is
		// switched off.
		if(dataItem.listCirkon.Count > 0){
			CirkonItem cirkon = dataItem.listCirkon[0];
			jewelItem.transform.Find("Rhinestone").GetComponent<MeshFilter>().mesh = GameObject.Find("RhinestonesMesh").transform.Find(cirkon.mesh).GetComponent<MeshFilter>().mesh;
			// Renderer.material gives this clone its own material instance, so the tint changes
			// only this preview.
			jewelItem.transform.Find("Rhinestone").GetComponent<Renderer>().material.SetColor("_BaseColor",cirkon.baseColor);
			jewelItem.transform.Find("Rhinestone").GetComponent<Renderer>().enabled = true;
			
		} else {
			jewelItem.transform.Find("Rhinestone").GetComponent<Renderer>().enabled = false;
		}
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
		// The slot goes back to the price sprite, which is the default for an empty slot.
		GetComponent<SpriteRenderer>().sprite = spriteCena;
	}
	
	/*
	 * -----------------------------------------------------------------------
	 * refresh <override>
	 * -----------------------------------------------------------------------
	 */
	public override void Refresh(){
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Refresujemo item cirkon!");
		// Only a slot that still holds an item is rebuilt.
		if(dataItem != null)
			setShopItem(dataItem);
	}
	

}
