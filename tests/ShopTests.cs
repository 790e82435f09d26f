/*
 * Checks the shop shelves, buying with coins, unlocking everything, the offers panel and the daily
 * reward. Run puts the Painting steps before each script, so the program starts on the painting
 * step without the LogInNO click that Play.InPainting sends. Texts pulls the quoted text out of an
 * object's "active" lines. A second run on the same data folder checks what was saved, and one
 * test edits PlayerPrefs.json to move the saved day back.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	static readonly string[] Painting = { "click Dugme New", "wait 3", "click Next", "wait 2", "click Next", "wait 2" };
	const string Red = "Holder kupovina red_";

	static string Run(string data, params string[] commands)
	{
		return Play.Run(data, Painting.Concat(commands).ToArray());
	}

	static string[] Texts(string output, string name)
	{
		// Keeps the lines starting "NAME: active" and takes the text inside the first pair of
		// quotes; Split('"')[1] needs at least one quote on each such line.
		return output.Split('\n').Where(l => l.StartsWith(name + ": active")).Select(l => l.Split('"')[1]).ToArray();
	}

	[Fact] // D4
	public void CategoriesAndShelvesSwitchWhatTheShopSells()
	{
		string item = Red + "0/Predmet za kupovinu1/ItemHolder/";
		// Each category is opened with an item and Change, its shop item is shown, and Escape
		// closes the shop before the next category. The last steps paint Nokat_3 in polish mode.
		string o = Run(Play.NewData(), "click drugaPolica za kupovinu nova_5", "click Change", "wait 2", "show " + item + "PaternInstanca(Clone)", "key Escape",
			"click Tekst cirkoni", "wait 2", "click Rhinestone_0", "click Change", "wait 2", "show " + item + "RhinestonesInstanca(Clone)", "key Escape",
			"click Tekst stikeri", "wait 2", "click StikerInterface_0", "click Change", "wait 2", "show " + item + "StikerInstanca(Clone)", "key Escape",
			"click Tekst nakit", "wait 2", "click RingInterface_0", "click Change", "wait 2", "show " + item + "RingInstanca(Clone)", "key Escape",
			"click Tekst lakovi", "wait 2", "click Nokat_3", "down Nokat_3", "move 10 10", "up", "pixel Nokat_3 0.5 0.5");
		foreach (string shown in new[] { "Patern", "Rhinestones", "Stiker", "Ring" })
		{
			// Each category's shop item holds an instance of that category's item type.
			Assert.Contains("active True", Play.Shown(o, item + shown + "Instanca(Clone)"));
		}
		// Nokat_3's centre is not white after the drag, so painting still works after the shops
		// are closed.
		Assert.DoesNotContain("(1, 1, 1, 1)", Play.Shown(o, "pixel Nokat_3 0.5 0.5"));
	}

	[Fact] // D5
	public void ShopScrollsAppliesFreeItemsAndSellsPricedOnesOnSecondTouch()
	{
		string o = Run(Play.NewData(), "click OPI", "wait 2", "down " + Red + "2/Predmet za kupovinu2", "move 0 150", "up", "wait 3",
			"show " + Red + "0/Predmet za kupovinu1/BUY holder", "down " + Red + "2/Predmet za kupovinu2", "move 0 -300", "up", "wait 3",
			"show " + Red + "0/Predmet za kupovinu1", "click " + Red + "0/Predmet za kupovinu2", "wait 2", "down Nokat_2", "move 10 10", "up",
			"pixel Nokat_2 0.5 0.5", "click OPI", "wait 2", "click " + Red + "1/Predmet za kupovinu2", "show Money", "click " + Red + "1/Predmet za kupovinu2",
			"wait 2", "show Money", "click OPI", "wait 2", "click MaskaScroll", "wait 1", "show MaskaScroll",
			"click drugaPolica za kupovinu nova_5", "click Change", "wait 2", "show MaskaScroll", "key Escape", "wait 1", "show MaskaScroll");
		// The first item of row 0 shows a price of 150; it is printed once.
		Assert.Equal("150", Texts(o, Red + "0/Predmet za kupovinu1/BUY holder").Single());
		Assert.Contains("sprite Predmet za kupovinu Kupljen", Play.Shown(o, Red + "0/Predmet za kupovinu1"));
		// The free item clicked on row 0 was applied: the next drag paints its colour.
		Assert.Contains("(0.98, 0.471, 0.627, 1)", Play.Shown(o, "pixel Nokat_2 0.5 0.5"));
		// The first touch on a priced item keeps 100 coins; the second buys it and leaves 80, so
		// it cost 20.
		Assert.Equal(new[] { "100", "80" }, Texts(o, "Money"));
		// The third space-separated word of "MaskaScroll: active False," is the active flag with
		// its comma. The mask is hidden after its own click, shown while the shelf's shop is open,
		// and hidden again after Escape.
		Assert.Equal(new[] { "False", "True", "False" }, o.Split('\n').Where(l => l.StartsWith("MaskaScroll:")).Select(l => l.Split(' ')[2].TrimEnd(',')));
	}

	[Fact] // D5 buying rules: too few coins, exactly enough, bought before (after a restart)
	public void BuyingNeedsEnoughCoinsAndKeepsBoughtItems()
	{
		string data = Play.NewData();
		string[] jewels = { "click Tekst nakit", "wait 2", "click RingInterface_0", "click Change", "wait 2" };
		// jewel3 and jewel4 are items 1 and 2 on row 1 of the jewel shop; lak10 is item 2 on row 3
		// of the polish shop.
		string jewel3 = "click " + Red + "1/Predmet za kupovinu1", jewel4 = "click " + Red + "1/Predmet za kupovinu2", lak10 = "click " + Red + "3/Predmet za kupovinu2";
		// jewel4 is touched twice without enough coins, which opens the offers. jewel3 is touched
		// twice and bought with exactly enough. lak10 is tried after the coins run out.
		string o = Run(data, jewels.Concat(new[] { jewel4, jewel4, "show IN App Holder desni", "show Money", "click MaskaInAppInterface",
			jewel3, jewel3, "wait 2", "click OPI", "wait 2", lak10, lak10, "wait 2", "show Money" }).ToArray());
		// Too few coins for jewel4 slides the offers panel in to x -167.
		Assert.Contains("position (-167, 0,", Play.Shown(o, "IN App Holder desni"));
		// Coins are 100 after jewel4 and 0 after jewel3, so jewel3 cost exactly 100 and lak10
		// could not be bought.
		Assert.Equal(new[] { "100", "0" }, Texts(o, "Money"));
		o = Run(data, jewels.Concat(new[] { "show " + Red + "1/Predmet za kupovinu1/BUY holder", "show " + Red + "1/Predmet za kupovinu2/BUY holder" }).ToArray());
		// A bought item prints an empty price after the restart. jewel4 still shows 120, more than
		// the 100 coins available when it was touched.
		Assert.Equal("", Texts(o, Red + "1/Predmet za kupovinu1/BUY holder").Single());
		Assert.Equal("120", Texts(o, Red + "1/Predmet za kupovinu2/BUY holder").Single());
	}

	[Fact] // S3 InAppPurchased unlockAll
	public void UnlockAllMakesEveryItemFreeAlsoAfterRestart()
	{
		string data = Play.NewData();
		Host.Start(data);
		// Append returns a new sequence, so the shared Painting array stays as it is.
		foreach (string command in Painting.Append("click OPI").Append("wait 2"))
		{
			Host.Command(command);
		}
		// Calls the purchase callback directly; the price text must be empty at once, without a
		// restart.
		GameObject.Find("ZenvirixCMS").GetComponent<ZenvirixCMS>().InAppPurchased("unlockAll");
		Assert.Equal("", GameObject.Find(Red + "4").transform.Find("Predmet za kupovinu3/BUY holder/Cena").GetComponent<TextMesh>().text);
		// A new process on the same data folder, so the unlock must have been saved.
		string o = Run(data, "click OPI", "wait 2", "show " + Red + "4/Predmet za kupovinu3/BUY holder", "click " + Red + "1/Predmet za kupovinu2", "wait 2",
			"show MaskaScroll", "show Money");
		Assert.Equal("", Texts(o, Red + "4/Predmet za kupovinu3/BUY holder").Single());
		// Clicking a priced item after the unlock applies it without the mask and without
		// spending, so the money stays at 100.
		Assert.Contains("active False", Play.Shown(o, "MaskaScroll"));
		Assert.Equal("100", Texts(o, "Money").Single());
	}

	[Fact] // D13 Money, MaskaInAppInterface
	public void MoneyOpensTheOffersAndTheirMaskClosesThem()
	{
		// Money slides the offers holder in to x -167, and the mask click sends it back out to
		// 333.
		string o = Run(Play.NewData(), "click Money", "show IN App Holder desni", "click MaskaInAppInterface", "show IN App Holder desni");
		string[] holder = o.Split('\n').Where(l => l.StartsWith("IN App Holder desni:")).ToArray();
		Assert.Contains("position (-167, 0,", holder[0]);
		Assert.Contains("position (333, 0,", holder[1]);
	}

	[Fact] // S2
	public void DayOneGivesTheDaysCoinsOncePerDay()
	{
		string data = Play.NewData();
		// Two day1 clicks on the same day pay once: 100 becomes 150.
		Assert.Equal("150", Texts(Play.Run(data, "click day1", "click day1", "show Money"), "Money").Single());
		string prefs = Path.Combine(data, "PlayerPrefs.json");
		// Replaces today's yyyy-MM-dd date in the saved prefs with yesterday's, so the next run
		// sees a new day and pays again: 150 + 50 = 200. If the file holds no such date, Replace
		// changes nothing and the second run pays nothing.
		File.WriteAllText(prefs, File.ReadAllText(prefs).Replace(DateTime.Now.ToString("yyyy-MM-dd"), DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd")));
		Assert.Equal("200", Texts(Play.Run(data, "click day1", "show Money"), "Money").Single());
	}
}
