/*
 * Acts as a static store shared by the menu, shop and design scenes. readXMLShopItems loads the
 * shop XML from Resources into a dictionary keyed by category name, and each list there holds item
 * objects of that category's own type. GetCategoryShop hands those lists out, and pricing goes
 * through buyItem and SetAllPricesZero. ReadXMLsavedDesign and SaveXMLsavedDesign convert
 * listSaveItem to and from SavedItems.xml under the persistent data path. The other static fields
 * carry design-scene state between scenes, and ClearAll resets them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Linq;

// Podaci shopa (Resources XML/ShopItems), sacuvani dizajni (Save/XML/SavedItems.xml) i stanje scene dizajna.

public static class Parser
{
	/// <summary>
	/// List order is display order. SakaBase inserts new saves at index 0, and LoadKartica indexes
	/// this list by row.
	/// </summary>
	public static List<SaveItem> listSaveItem = new List<SaveItem>();
	public static SaveItem saveItemPressed = null;		// dizajn koji se ucitava (null za New)
	public static int lastCirkonPresed = -1;			// slot 0-2 palete, 3 i 4 police paterna
	public static int lastPrstPresed = 1;				// nokat na koji je poslednji zumirano
	public static bool isZoomOut = true;
	/// <summary>
	/// Evaluated once, when Parser is first used. It stays true only while PlayerPrefs has no
	/// "isFirstStart" key.
	/// </summary>
	public static bool isFirstStart = !PlayerPrefs.HasKey("isFirstStart");	// dok se intro menija ne odigra

	/// <summary>
	/// Keys are the Category name attributes. Each value is a list of LakItem, PaternItem,
	/// CirkonItem, StikerItem or JewelItem objects.
	/// </summary>
	private static Dictionary<string, List<object>> dicShopItems = new Dictionary<string, List<object>>();

	// mesta "cirkon interfejs" (Change/Place) pored slotova "Rhinestone_0..2" i polica paterna (lokalno u "Interfejs RIGHT")
	private static Vector3[] interfaceChangePlace = {
		new Vector3(-2.6f, 1.5f, -0.5f),
		new Vector3(-2.6f, 0f, -0.5f),
		new Vector3(-2.6f, -1.5f, -0.5f),
		new Vector3(-2.6f, 1f, -0.5f),
		new Vector3(-2.6f, -1f, -0.5f)
	};

	/*
	 * -----------------------------------------------------------------------
	 * Shop
	 * -----------------------------------------------------------------------
	 */
	public static void readXMLShopItems()
	{
		TextAsset shopXml = (TextAsset)Resources.Load("XML/ShopItems");
		XElement root = XElement.Parse(shopXml.text);
		// The dictionary is rebuilt, so reading again replaces the earlier data instead of adding
		// to it.
		dicShopItems = new Dictionary<string, List<object>>();
		foreach (XElement category in root.Elements("Category"))
		{
			List<object> listItems = new List<object>();
			string cat = (string)category.Attribute("name");
			foreach (XElement item in category.Elements("Item"))
			{
				string id = (string)item.Attribute("id");
				// The explicit XAttribute cast throws if an item has no price attribute.
				int price = (int)item.Attribute("price");
				// An item is free when its id is already a PlayerPrefs key, which buyItem sets, or
				// when unlock-all has been stored.
				if (PlayerPrefs.HasKey(id) || PlayerPrefs.HasKey("unlockAll"))
				{
					price = 0;
				}
				// A category with any other name gets no items, but its empty list is still stored
				// under that name below.
				switch (cat)
				{
				case "LAKOVI":
					LakItem lak = new LakItem();
					lak.idLak = id;
					lak.price = price;
					lak.type = (string)item.Attribute("type");
					lak.mainColor = ReadColor((string)item.Attribute("color"));
					lak.meshBocica = (string)item.Attribute("meshBocica");
					lak.meshPoklopac = (string)item.Attribute("meshPoklopac");
					listItems.Add(lak);
					break;
				case "PATERNS":
					PaternItem patern = new PaternItem();
					patern.idPatern = id;
					patern.price = price;
					patern.mainColor = ReadColor((string)item.Attribute("color"));
					patern.texOffsetX = (int)item.Attribute("texOffsetX");
					patern.texOffsetY = (int)item.Attribute("texOffsetY");
					listItems.Add(patern);
					break;
				case "CIRKONI":
					listItems.Add(ReadCirkon(item, id, price));
					break;
				case "STICKERS":
					StikerItem stiker = new StikerItem();
					stiker.idStiker = id;
					stiker.price = price;
					stiker.texOffsetX = (int)item.Attribute("texOffsetX");
					stiker.texOffsetY = (int)item.Attribute("texOffsetY");
					listItems.Add(stiker);
					break;
				case "JEWELS":
					JewelItem jewel = new JewelItem();
					jewel.idJewel = id;
					jewel.price = price;
					jewel.mesh = (string)item.Attribute("mesh");
					jewel.materialDragulj0 = (string)item.Attribute("material0");
					jewel.materialDragulj1 = (string)item.Attribute("material1");
					jewel.materialDragulj2 = (string)item.Attribute("material2");
					foreach (XElement cirkon in item.Elements("Cirkon"))
					{
						// Rhinestones nested inside a jewel are priced 0 and belong to that jewel
						// only. They are not added to the CIRKONI list.
						jewel.listCirkon.Add(ReadCirkon(cirkon, (string)cirkon.Attribute("id"), 0));
					}
					listItems.Add(jewel);
					break;
				}
			}
			// If two categories share a name, the later one replaces the earlier one.
			dicShopItems[cat] = listItems;
		}
		Debug.Log("readXMLShopItems: " + dicShopItems.Count + " kategorija");
	}

	private static CirkonItem ReadCirkon(XElement item, string id, int price)
	{
		CirkonItem cirkon = new CirkonItem();
		cirkon.idCirkon = id;
		cirkon.price = price;
		cirkon.mesh = (string)item.Attribute("mesh");
		cirkon.baseColor = ReadColor((string)item.Attribute("color"));
		return cirkon;
	}

	// "r,g,b" 0..255
	private static Color ReadColor(string text)
	{
		// Example: "255,128,0" gives the colour (1, 0.502, 0). A missing color attribute arrives
		// as null, and Split then throws.
		string[] rgb = text.Split(',');
		return new Color(int.Parse(rgb[0]) / 255f, int.Parse(rgb[1]) / 255f, int.Parse(rgb[2]) / 255f);
	}

	public static List<object> GetCategoryShop(string category)
	{
		// Throws KeyNotFoundException for an unknown category, or for any category before
		// readXMLShopItems has run.
		return dicShopItems[category];
	}

	public static void SetFirstItemsFromDictionary()
	{
		// Needs at least three CIRKONI, STICKERS and JEWELS items and two PATERNS items, plus
		// scene objects carrying these exact names.
		for (int i = 0; i < 3; i++)
		{
			GameObject.Find("Rhinestone_" + i).GetComponent<Cirkon>().SetCirkon((CirkonItem)GetCategoryShop("CIRKONI")[i]);
			GameObject.Find("StikerInterface_" + i).GetComponent<Stiker>().SetStiker((StikerItem)GetCategoryShop("STICKERS")[i]);
			GameObject.Find("RingInterface_" + i).GetComponent<Jewel>().SetJewel((JewelItem)GetCategoryShop("JEWELS")[i]);
		}
		GameObject.Find("Polica za kupovinu nova_5").GetComponent<Patern>().SetPatern((PaternItem)GetCategoryShop("PATERNS")[0]);
		GameObject.Find("drugaPolica za kupovinu nova_5").GetComponent<Patern>().SetPatern((PaternItem)GetCategoryShop("PATERNS")[1]);
	}

	// svaki predmet shopa kosta 0 (unlock all)
	public static void SetAllPricesZero()
	{
		foreach (List<object> listItems in dicShopItems.Values)
		{
			foreach (object item in listItems)
			{
				// Only the in-memory item objects change here. The unlock-all key itself is stored
				// by MyPlayer.SetUpUnlockAll.
				if (item is LakItem) ((LakItem)item).price = 0;
				else if (item is PaternItem) ((PaternItem)item).price = 0;
				else if (item is CirkonItem) ((CirkonItem)item).price = 0;
				else if (item is StikerItem) ((StikerItem)item).price = 0;
				else if (item is JewelItem) ((JewelItem)item).price = 0;
			}
		}
	}

	public static bool buyItem(string id, int price)
	{
		// Example with 100 money: a price of 40 leaves 60 and returns true, while a price of 150
		// opens the in-app holder and returns false. On success the item's id key is saved so the
		// next readXMLShopItems prices it at 0, but the loaded item's price is left unchanged.
		if (MyPlayer.GetMoney() >= price)
		{
			MyPlayer.AddMoney(-price);
			PlayerPrefs.SetInt(id, 1);
			PlayerPrefs.Save();
			Debug.Log("Kupljen " + id + " za " + price);
			return true;
		}
		Debug.Log("Nema dovoljno novca za " + id);
		GameObject.Find(GetInAppHolderName()).GetComponent<InAppLogic>().ShowInAppHolder();
		return false;
	}

	// meshevi bocice iz "LakMesh": "<meshBocica>", "Staklo<meshBocica>", "Poklopac<n>"
	public static Mesh GetMeshLak(string meshBocica)
	{
		// These three lookups find children of "LakMesh" by name and fail if the object or child
		// is absent.
		return GameObject.Find("LakMesh").transform.Find(meshBocica).GetComponent<MeshFilter>().mesh;
	}

	public static Mesh GetMeshStaklo(string meshBocica)
	{
		return GameObject.Find("LakMesh").transform.Find("Staklo" + meshBocica).GetComponent<MeshFilter>().mesh;
	}

	public static Mesh getMeshPoklopca(int poklopac)
	{
		return GameObject.Find("LakMesh").transform.Find("Poklopac" + poklopac).GetComponent<MeshFilter>().mesh;
	}

	/// <summary>
	/// Records the slot in lastCirkonPresed as a side effect. Valid slots are 0 to 4, the length of
	/// interfaceChangePlace.
	/// </summary>
	public static Vector3 getInterfaceChangePlaceVector(int slot)
	{
		lastCirkonPresed = slot;
		return interfaceChangePlace[slot];
	}

	/*
	 * -----------------------------------------------------------------------
	 * Servisi
	 * -----------------------------------------------------------------------
	 */
	public static void ShowAd(string placement)
	{
		// Ads are skipped once any "RemoveAds" key exists, whatever its value.
		if (!PlayerPrefs.HasKey("RemoveAds"))
		{
			ZenvirixCMS.Instance.StartCMSAction(placement);
		}
	}

	public static GameObject getSakaObject(int i)
	{
		return GameObject.Find("Saka_" + i);
	}

	public static string GetInAppHolderName()
	{
		return "IN App Holder desni";
	}

	public static string GetDataPath()
	{
		return Application.persistentDataPath;
	}

	/*
	 * -----------------------------------------------------------------------
	 * Sacuvani dizajni
	 * <SavedItems><Save name bojaKoze shape><Decoration nail type id x y rotation scale/><Ring finger id/></Save></SavedItems>
	 * -----------------------------------------------------------------------
	 */
	public static void ReadXMLsavedDesign(string xml)
	{
		// Replaces the whole list, keeping the order of Save elements in the XML.
		listSaveItem = new List<SaveItem>();
		XElement root = XElement.Parse(xml);
		foreach (XElement save in root.Elements("Save"))
		{
			SaveItem saveItem = new SaveItem();
			saveItem.name = (string)save.Attribute("name");
			saveItem.bojaKoze = (int)save.Attribute("bojaKoze");
			saveItem.shape = (string)save.Attribute("shape");
			foreach (XElement decoration in save.Elements("Decoration"))
			{
				SaveDecoration saveDecoration = new SaveDecoration();
				saveDecoration.nail = (int)decoration.Attribute("nail");
				saveDecoration.type = (string)decoration.Attribute("type");
				saveDecoration.id = (string)decoration.Attribute("id");
				saveDecoration.x = (float)decoration.Attribute("x");
				saveDecoration.y = (float)decoration.Attribute("y");
				saveDecoration.rotation = (float)decoration.Attribute("rotation");
				saveDecoration.scale = (float)decoration.Attribute("scale");
				saveItem.decorations.Add(saveDecoration);
			}
			foreach (XElement ring in save.Elements("Ring"))
			{
				// The finger attribute is used directly as an index into saveItem.rings.
				saveItem.rings[(int)ring.Attribute("finger")] = (string)ring.Attribute("id");
			}
			listSaveItem.Add(saveItem);
		}
	}

	public static void SaveXMLsavedDesign()
	{
		XElement root = new XElement("SavedItems");
		foreach (SaveItem saveItem in listSaveItem)
		{
			XElement save = new XElement("Save",
				new XAttribute("name", saveItem.name),
				new XAttribute("bojaKoze", saveItem.bojaKoze),
				new XAttribute("shape", saveItem.shape));
			foreach (SaveDecoration decoration in saveItem.decorations)
			{
				save.Add(new XElement("Decoration",
					new XAttribute("nail", decoration.nail),
					new XAttribute("type", decoration.type),
					new XAttribute("id", decoration.id),
					new XAttribute("x", decoration.x),
					new XAttribute("y", decoration.y),
					new XAttribute("rotation", decoration.rotation),
					new XAttribute("scale", decoration.scale)));
			}
			// Fingers without a ring write no Ring element, so reading the file back leaves those
			// slots unset.
			for (int i = 0; i < saveItem.rings.Length; i++)
			{
				if (saveItem.rings[i] != null)
				{
					save.Add(new XElement("Ring", new XAttribute("finger", i), new XAttribute("id", saveItem.rings[i])));
				}
			}
			root.Add(save);
		}
		// Rewrites the whole file from the current list, under the persistent data path.
		root.Save(System.IO.Path.Combine(GetDataPath(), "Save/XML/SavedItems.xml"));
	}

	// zaboravlja stanje scene dizajna pre povratka u meni
	public static void ClearAll()
	{
		lastCirkonPresed = -1;
		lastPrstPresed = 1;
		isZoomOut = true;
		saveItemPressed = null;
		// Also clears StikerManager's static current nail, which otherwise outlives the scene.
		StikerManager.currentNail = null;
	}
}
