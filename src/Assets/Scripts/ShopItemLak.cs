/*
 * Shows one LakItem in a shop slot as a three-part preview (ChinaGlazeLak, ChinaGlazeStaklo and
 * poklopac) and handles clicks on it. setShopItem reuses the preview clone already under
 * itemHolder when there is one, then applies material, color and meshes from the item. clikOnMe
 * follows the same open-holder, buy and apply sequence as the other shop items, coordinated
 * through the static ShopKarticeManager.pressedShopItem. To apply an item, it hands the preview's
 * three materials and the item's color and type to farbanjeManager. Refresh reapplies the item the
 * slot holds.
 */
using UnityEngine;

public class ShopItemLak : ShopItem {

	private LakItem dataItem;

	/*
	 * -----------------------------------------------------------------------
	 * clikOnMe <override>
	 * izveslani Lak iscrtavamo objektu
	 * -----------------------------------------------------------------------
	 */
	public override void clikOnMe(){
		if(dataItem == null)
			return;
		SoundManager.PlayClick();
		// This is the buy-or-apply branch: either the holder is open or the item is already owned
		// at price 0.
		if(isInBuyMode || dataItem.price == 0) {	//prikazan je buy holder i nalazi nam se u shopu
			if(dataItem.price != 0){
				if(Parser.buyItem(dataItem.idLak, dataItem.price)){
					GameObject.Find("Bljesak Gem kupovina").transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z-10.0f);
					GameObject.Find("Bljesak Gem kupovina").GetComponent<ParticleSystem>().Emit(1);
					GameObject.Find("Bljesak Gem kupovina").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(100);
					GameObject.Find("Kreditna kartica").GetComponent<Animation>().PlayFromStart("Kreditna kartica placa");
					itemHolder.GetComponent<Animation>().PlayFromStart("Kupljen item");
					// Once the price is 0 the item counts as owned, so the apply block below runs
					// in this same click.
					dataItem.price = 0;
					cena.text = string.Empty;
					GetComponent<SpriteRenderer>().sprite = spriteKupljen;
				}
			}
			// This is also reached after a failed purchase. The holder closes, and because the
			// price is unchanged nothing is applied.
			ShopKarticeManager.pressedShopItem = null;
			isInBuyMode = false;

			transform.Find("BUY holder").GetComponent<Animation>().SetOnStart("Buy izlazi");

			if(dataItem.price == 0){
				// These materials come from the preview clone that setShopItem placed as the first
				// child of itemHolder.
				farbanjeManager.ChangeMeshBocica(dataItem,
					itemHolder.transform.GetChild(0).Find("ChinaGlazeLak").GetComponent<Renderer>().material,
					itemHolder.transform.GetChild(0).Find("ChinaGlazeStaklo").GetComponent<Renderer>().material,
					itemHolder.transform.GetChild(0).Find("poklopac").GetComponent<Renderer>().material);
				farbanjeManager.ChangeColor(dataItem.mainColor, dataItem.type);
				base.clikOnMe();
				Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Cliknuo sam na thumb Lakovi!");
			}
		}

		else if(ShopKarticeManager.pressedShopItem == null) {
			ShowBuyHolder();
		} else if(ShopKarticeManager.pressedShopItem != this) {  //crta buy holder iza prethodnog
			// Another item's holder is closed before this one opens. If this item is already
			// pressed but not in buy mode, nothing happens.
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

		GameObject lakItem = null;
		// Unity names a copy after its source plus "(Clone)". This check therefore detects a
		// bottle preview left by an earlier call and reuses it. clearItem and a new clone happen
		// only when no such child is first.
		if(itemHolder.transform.childCount != 0 && itemHolder.transform.GetChild(0).name == "LAK za instancu(Clone)") {
			lakItem = itemHolder.transform.GetChild(0).gameObject;
		} else{
			clearItem();
			lakItem = (GameObject)Instantiate(GameObject.Find("LAK za instancu"));
			lakItem.transform.parent = itemHolder.transform;
			lakItem.transform.localPosition = new Vector3(0.0f, 0.9f, -0.5f);
			lakItem.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
		}
		
		// On the reuse path clearItem was skipped, so the field is simply overwritten here.
		dataItem = (LakItem) item;
		if(dataItem.price == 0) {
			cena.text = string.Empty;
			GetComponent<SpriteRenderer>().sprite = spriteKupljen;
		}
		else {
			cena.text = dataItem.price.ToString();
			GetComponent<SpriteRenderer>().sprite = spriteCena;
		}

		// The body material is chosen by type: for example, type "regular" loads
		// "Material/Lak_regular".
		Material lakMaterial = (Material) Resources.Load("Material/Lak_" + dataItem.type);
		lakItem.transform.Find("ChinaGlazeLak").GetComponent<Renderer>().material = lakMaterial;
		
		// Any type other than "regular" gets the glitter cap material.
		if(dataItem.type == "regular"){
			Material poklopacRegular = (Material) Resources.Load("Material/lorealpoklopac_regular_11");
			lakItem.transform.Find("poklopac").GetComponent<Renderer>().material = poklopacRegular;
		} else {
			Material poklopacGlitter = (Material) Resources.Load("Material/lorealpoklopac_glitter");
			lakItem.transform.Find("poklopac").GetComponent<Renderer>().material = poklopacGlitter;
		}

		// The tint must come after the material swap above. If it were set before the swap, the
		// newly assigned material would replace it.
		lakItem.transform.Find("ChinaGlazeLak").GetComponent<Renderer>().material.SetColor("_BaseColor",dataItem.mainColor);

		lakItem.transform.Find("ChinaGlazeLak").GetComponent<MeshFilter>().mesh = Parser.GetMeshLak(dataItem.meshBocica);
		lakItem.transform.Find("ChinaGlazeStaklo").GetComponent<MeshFilter>().mesh = Parser.GetMeshStaklo(dataItem.meshBocica);
		// meshPoklopac is stored as a string and parsed here. A non-numeric value makes int.Parse
		// throw a FormatException, and the cap mesh is then not set.
		lakItem.transform.Find("poklopac").GetComponent<MeshFilter>().mesh = Parser.getMeshPoklopca(int.Parse (dataItem.meshPoklopac));	
	}
	
	/*
	 * -----------------------------------------------------------------------
	 * clearItem <override>
	 * -----------------------------------------------------------------------
	 */
	public override void clearItem(){
		dataItem = null;
		base.clearItem();
		// An empty slot shows the price sprite.
		GetComponent<SpriteRenderer>().sprite = spriteCena;
	}
	
	/*
	 * -----------------------------------------------------------------------
	 * refresh <override>
	 * -----------------------------------------------------------------------
	 */
	public override void Refresh(){
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Refresujemo item cirkon!");
		// The preview is rebuilt only if an item is held. Since the clone is reused, this
		// reapplies the price, materials and meshes onto it.
		if(dataItem != null)
			setShopItem(dataItem);
	}
	

}
