/*
 * Shop thumbnail for one rhinestone item. setShopItem shows the price or the bought sprite and
 * builds a preview copy of the RhinestonesInstanca object with the item's mesh and colour. A tap
 * on a priced item first opens its buy panel, and a second tap buys it through Parser.buyItem. A
 * free or just-bought item is applied to the last pressed rhinestone and recorded with
 * StikerManager, and then the shop is closed.
 */
using UnityEngine;


public class ShopItemCirkon : ShopItem {
	private CirkonItem dataItem = null;
    public override void clikOnMe()
    {
        // Taps on an empty slot are ignored.
        if (dataItem == null)
        {
            return;
        }
        SoundManager.PlayClick();
        // In buy mode, or when the price is 0, this tap buys or applies the item; otherwise it
        // only opens the buy panel.
        if (isInBuyMode || dataItem.price == 0)
        {
            // Only priced items are charged. If buyItem fails, the price stays unchanged, so the
            // panel closes below and nothing is applied.
            if (dataItem.price != 0 && Parser.buyItem(dataItem.idCirkon, dataItem.price))
            {

                //Bljesak Gem kupovina
                GameObject.Find("Bljesak Gem kupovina").transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - 10);
                GameObject.Find("Bljesak Gem kupovina").GetComponent<ParticleSystem>().Emit(1);
                GameObject.Find("Bljesak Gem kupovina").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(100);

                GameObject.Find("Kreditna kartica").GetComponent<Animation>().PlayFromStart("Kreditna kartica placa");

                itemHolder.GetComponent<Animation>().PlayFromStart("Kupljen item");

                // A price of 0 marks the item as bought, so the apply branch below runs now and
                // later taps apply it without the panel.
                dataItem.price = 0;
                cena.text = string.Empty;
                GetComponent<SpriteRenderer>().sprite = spriteKupljen;

            }

            ShopKarticeManager.pressedShopItem = null;
            isInBuyMode = false;
            buyHolder.GetComponent<Animation>().SetOnStart("Buy izlazi");


            if (dataItem.price == 0)
            {
                // The target rhinestone object is named from Parser.lastCirkonPresed, e.g. 3 gives
                // "Rhinestone_3".
                GameObject.Find("Rhinestone_" + Parser.lastCirkonPresed.ToString()).GetComponent<Cirkon>().SetCirkon(dataItem);
                if (Parser.isZoomOut)
                {
                    GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = Parser.lastPrstPresed;
                }
                StikerManager stikerManager = GameObject.Find("Farbanje").GetComponent<StikerManager>();
                stikerManager.AddCirkon(GameObject.Find("Rhinestone_" + Parser.lastCirkonPresed.ToString()).GetComponent<Cirkon>().dataItem);
                base.clikOnMe();
                Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Cliknuo sam na thumb cirkoni!");
            }

        }
        else
        {
            // With no panel open, this opens one; if another item's panel is open, that one is
            // closed first. A tap on the item whose panel is already open does nothing here.
            if (ShopKarticeManager.pressedShopItem == null)
            {
                ShowBuyHolder();
            }
            else if (ShopKarticeManager.pressedShopItem != this)
            {
                ShopKarticeManager.pressedShopItem.HideBuyHolder();
                ShowBuyHolder();
            }
        }
	}

	public override void setShopItem(object item)
	{
		// clearItem sets dataItem to null, so the new item is assigned only after it.
		base.setShopItem(item);
		clearItem();
		dataItem = (CirkonItem)item;
		if(dataItem.price == 0)
		{
			cena.text = string.Empty;
			GetComponent<SpriteRenderer>().sprite = spriteKupljen;
		}
		else
		{
			cena.text = dataItem.price.ToString();
			GetComponent<SpriteRenderer>().sprite = spriteCena;
		}
		
		// Clones the scene's RhinestonesInstanca under the item holder, 0.4 units up. The clone
		// gets the mesh named by dataItem.mesh from RhinestonesMesh and the item's base colour.
		GameObject cirkonItem = (GameObject)GameObject.Instantiate(GameObject.Find("RhinestonesInstanca"));
		cirkonItem.transform.parent = itemHolder.transform;
		cirkonItem.transform.localPosition = new Vector3(0f,0.4f,0f);
		
		cirkonItem.transform.Find("Rhinestone").GetComponent<MeshFilter>().mesh = rhinstoneMesh.Find(dataItem.mesh).GetComponent<MeshFilter>().mesh; 
		
		
		// Reading material gives this renderer its own material instance, so the colour changes
		// only this preview.
		cirkonItem.transform.Find("Rhinestone").GetComponent<Renderer>().material.SetColor("_BaseColor", dataItem.baseColor);
	}
	
	public override void clearItem()
	{
		dataItem = null;
		base.clearItem();
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Brisemo item!");
		GetComponent<SpriteRenderer>().sprite = spriteCena;
		
	}
	/// <summary>
	/// Rebuilds the thumbnail from the current data; the argument is captured before setShopItem
	/// clears the field. With no item set, nothing happens.
	/// </summary>
	public override void Refresh()
	{
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Refresujemo item cirkon!");
		if(dataItem != null)
		{
			setShopItem (dataItem);
		}


	}
}
