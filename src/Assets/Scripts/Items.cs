/*
 * Plain data holders with public fields and no behaviour; prices are ints, colours are Unity Color
 * values, and list and array fields start non-null.
 */
using UnityEngine;
using System.Collections.Generic;

// Podaci o predmetima iz shopa (XML/ShopItems) i o sacuvanim dizajnima (Save/XML/SavedItems.xml).

public class LakItem
{
	public string idLak;
	public int price;
	/// <summary>
	/// FarbanjeManager.ChangeColor treats any value other than "regular" as glitter.
	/// </summary>
	public string type;
	public Color mainColor;
	public string meshBocica;
	/// <summary>
	/// Parsed as an int by FarbanjeManager.ChangeMeshBocica to pick the cap mesh.
	/// </summary>
	public string meshPoklopac;
}

public class PaternItem
{
	public string idPatern;
	public int price;
	public Color mainColor;
	public int texOffsetX;
	public int texOffsetY;
}

public class CirkonItem
{
	public string idCirkon;
	public int price;
	public string mesh;
	public Color baseColor;
}

public class StikerItem
{
	public string idStiker;
	public int price;
	public int texOffsetX;
	public int texOffsetY;
}

public class JewelItem
{
	public string idJewel;
	public int price;
	public string mesh;
	public string materialDragulj0;
	public string materialDragulj1;
	public string materialDragulj2;
	/// <summary>
	/// Starts empty, so items can be added without a null check.
	/// </summary>
	public List<CirkonItem> listCirkon = new List<CirkonItem>();
}

public class SaveItem
{
	public string name;
	public int bojaKoze;
	public string shape;
	public List<SaveDecoration> decorations = new List<SaveDecoration>();
	/// <summary>
	/// Always four slots, each null until set.
	/// </summary>
	public string[] rings = new string[4];
}

public class SaveDecoration
{
	public int nail;		// 1..5
	public string type;		// "CIRKONI" ili "STICKERS"
	public string id;
	public float x;
	public float y;
	public float rotation;
	public float scale;
}
