/*
 * One thumbnail slot in the load album. setLoadItem stores a SaveItem and shows its PNG from the
 * data path, or no picture if the file is missing. clikOnMe selects the slot through the static
 * InterfejsMain.pressedLoadItem and reverses the previous slot's selection clip. LoadItemData
 * hands the item to Parser and loads scene 1. DeleteItemData removes the item from the list, its
 * files and the XML, then rebuilds the album.
 */
using UnityEngine;
using System.IO;

public class LoadItem : MonoBehaviour {

	public SaveItem item;

	// slika dizajna ucitana iz Save/Textures/<name>.png
	private Texture2D slika;

	public void setLoadItem(SaveItem saveItem)
	{
		item = saveItem;
		Texture2D novaSlika = null;
		string putanja = Path.Combine(Parser.GetDataPath(), "Save/Textures/" + item.name + ".png");
		if (File.Exists(putanja))
		{
			// LoadImage replaces the 2x2 size with the image's own size.
			novaSlika = new Texture2D(2, 2);
			novaSlika.LoadImage(File.ReadAllBytes(putanja));
		}
		PostaviSliku(novaSlika);
	}

	public void clearItem()
	{
		item = null;
		PostaviSliku(null);
	}

	/// <summary>
	/// The old texture is destroyed only after the material points at the new one; each slot owns
	/// the texture it loaded.
	/// </summary>
	private void PostaviSliku(Texture2D novaSlika)
	{
		transform.Find("Slika").GetComponent<Renderer>().material.mainTexture = novaSlika;
		if (slika != null)
		{
			Destroy(slika);
		}
		slika = novaSlika;
	}

	public void Restart()
	{
		GetComponent<Animation>().SetOnStart("slika load delete");
		GetComponent<Animation>().SetOnStart("Selektovana slika load");
		// Clears the shared selection only when it is this slot.
		if (InterfejsMain.pressedLoadItem == this)
		{
			InterfejsMain.pressedLoadItem = null;
		}
	}

	public void clikOnMe()
	{
		// Empty slots and the slot already selected ignore clicks.
		if (item == null || InterfejsMain.pressedLoadItem == this)
		{
			return;
		}
		Debug.Log("Izabran dizajn " + item.name);
		SoundManager.PlayClick();
		if (InterfejsMain.pressedLoadItem != null)
		{
			InterfejsMain.pressedLoadItem.GetComponent<Animation>().PlayFromEnd("Selektovana slika load");
		}
		GetComponent<Animation>().PlayFromStart("Selektovana slika load");
		InterfejsMain.pressedLoadItem = this;
	}

	public void LoadItemData()
	{
		if (item == null)
		{
			return;
		}
		Debug.Log("LoadItemData " + item.name);
		// Set before the scene load starts, so the item is in place when scene 1 begins.
		Parser.saveItemPressed = item;
		Application.LoadLevelAsync(1);
	}

	public void DeleteItemData()
	{
		if (item == null)
		{
			return;
		}
		Debug.Log("DeleteItemData " + item.name);
		Parser.listSaveItem.Remove(item);

		string folder = Path.Combine(Parser.GetDataPath(), "Save/Textures");
		// File.Delete does not throw when a file is absent, so the main picture and the _1 to _5
		// images are deleted without checks.
		File.Delete(Path.Combine(folder, item.name + ".png"));
		for (int i = 1; i <= 5; i++)
		{
			File.Delete(Path.Combine(folder, item.name + "_" + i + ".png"));
		}
		Parser.SaveXMLsavedDesign();
		clearItem();

		// album prikazuje ostale dizajne
		LoadKarticeManager loadKarticeManager = GameObject.Find("Load Album").GetComponent<LoadKarticeManager>();
		loadKarticeManager.Restart();
		if (Parser.listSaveItem.Count == 0)
		{
			loadKarticeManager.ClearKartice();
		}
		else
		{
			// Ceiling division: 9 designs with thumbCount 4 give 2 + 1 = 3 kartice.
			loadKarticeManager.countKartice = Parser.listSaveItem.Count / loadKarticeManager.thumbCount + (Parser.listSaveItem.Count % loadKarticeManager.thumbCount == 0 ? 0 : 1);
			for (int i = 0; i < 4; i++)
			{
				// Each of the four LOAD_red rows runs its SetStartNum coroutine with 0f.
				loadKarticeManager.transform.Find("LOAD_red_" + i).GetComponent<LoadKartica>().StartCoroutine("SetStartNum", 0f);
			}
			loadKarticeManager.setStartPosition();
		}
	}
}
