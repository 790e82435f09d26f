/*
 * Integration tests of the saved-design album and the first start. Each test makes a fresh data
 * folder with Play.NewData and drives the game on it through Play.Run with a script of commands.
 * It then checks the text the run returns, read per object with Play.Shown, and the files the run
 * leaves behind: SavedItems.xml, the PNG textures and PlayerPrefs.json. Several runs on one folder
 * stand for later starts of the game.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class AlbumTests
{
	static string Xml(string data) => Path.Combine(data, "Save/XML/SavedItems.xml");

	/// <summary>
	/// Path of card k in album row row; for example, Card(1, 0) gives "LOAD_red_1/KARTICA LOAD 0".
	/// </summary>
	static string Card(int row, int k) => "LOAD_red_" + row + "/KARTICA LOAD " + k;

	/// <summary>
	/// Writes a 1×1 PNG of one colour as the texture for a design name, so a pixel read from the
	/// album or a nail can be checked against that colour.
	/// </summary>
	static void Png(string data, string name, Color c)
	{
		Texture2D t = new Texture2D(1, 1);
		t.SetPixel(0, 0, c);
		File.WriteAllBytes(Path.Combine(data, "Save/Textures/" + name + ".png"), t.EncodeToPNG());
	}

	[Fact] // M1
	public void FirstStartMakesStarterDesignsLaterStartSkipsIntro()
	{
		string data = Play.NewData();
		// On the first start Loading_1 is on; the second run on the same folder must show it off.
		Assert.Contains("Loading_1 on", Play.Shown(Play.Run(data, "wait 1", "show intro paket/LOADING"), "intro paket/LOADING"));
		Assert.True(Directory.Exists(Path.Combine(data, "Save/Textures")));
		// After the first start SaveIndex is 2, which matches the two starter designs Design0 and
		// Design1 that the XML must list in that order.
		Assert.Contains("\"SaveIndex\": 2", File.ReadAllText(Path.Combine(data, "PlayerPrefs.json")));
		string xml = File.ReadAllText(Xml(data));
		Assert.Matches("name=\"Design0\"[^\n]*\n(.*\n)*.*name=\"Design1\" bojaKoze=\"3\"", xml);
		Assert.Contains("Loading_1 off", Play.Shown(Play.Run(data, "wait 1", "show intro paket/LOADING"), "intro paket/LOADING"));
	}

	[Fact] // D12
	public void SavedDesignGoesFirstIntoAlbumWithItsFiles()
	{
		string data = Play.NewData();
		string output = Play.Run(data, "click LogInNO", "click Dugme New", "wait 4", "click BojaKoze_3", "click Next", "wait 2",
			"click NoktiShape_Square", "click Next", "wait 2", "click Tekst lakovi", "wait 2", "down Nokat_2", "move 30 30", "up",
			"click Tekst stikeri", "wait 2", "click StikerInterface_0", "wait 1", "click Place", "wait 2", "click Tekst nakit", "wait 2",
			"click RingInterface_1", "wait 1", "click Place", "wait 2", "click Dugme da bira prst_2", "wait 1",
			"click Next", "wait 2", "click Next", "wait 2", "click FinishSaveOK", "wait 4", "click Dugme Load", "wait 1", "pixel " + Card(0, 0) + "/Slika 0.3 0.5");
		// The new design is shown on the first card of row 0, and its picture pixel is red.
		Assert.Contains("Slika 0.3 0.5: (1, 0, 0, 1)", output);
		// The new save Design2 is written ahead of the starter Design0, holding the sticker on
		// nail 2 and the ring on finger 2.
		Assert.Matches("<Save name=\"Design2\" bojaKoze=\"3\" shape=\"Square\">\\s*<Decoration nail=\"2\" type=\"STICKERS\" id=\"Stiker0\"[^>]*>\\s*<Ring finger=\"2\" id=\"Jewel1\" />\\s*</Save>\\s*<Save name=\"Design0\"", File.ReadAllText(Xml(data)));
		// Each save has a main texture plus five numbered ones, _1 to _5.
		foreach (string end in new[] { "", "_1", "_2", "_3", "_4", "_5" })
		{
			Assert.True(File.Exists(Path.Combine(data, "Save/Textures/Design2" + end + ".png")), end);
		}
	}

	[Fact] // M3
	public void AlbumShowsScrollsDeletesAndLoads()
	{
		string data = Play.NewData();
		Play.Run(data);
		File.WriteAllText(Xml(data), "<SavedItems><Save name=\"A\" bojaKoze=\"1\" shape=\"Oval\"/><Save name=\"B\" bojaKoze=\"2\" shape=\"Oval\"><Decoration nail=\"3\" "
			+ "type=\"STICKERS\" id=\"Stiker1\" x=\"0\" y=\"0\" rotation=\"0\" scale=\"0.2\"/></Save><Save name=\"C\" bojaKoze=\"1\" shape=\"Oval\"/></SavedItems>");
		Png(data, "A", Color.red);
		Png(data, "B", Color.green);
		Png(data, "B_2", Color.green);
		Png(data, "C", Color.blue);
		// With saves A, B and C, the album places them on Card(0, 0), Card(0, 1) and Card(1, 0),
		// checked by their red, green and blue pixels, so c is C's card.
		string c = Card(1, 0);
		// Card(1, 1) is dragged 150 pixels up and released, and the run waits for the row to
		// settle. C's Delete is then answered twice: first with Dugmici_12, after which Pitanje
		// shows Load? on and Delete? off, and then with Dugmici_11, which removes C.
		string album = Play.Run(data, "click LogInNO", "click Dugme Load", "wait 1", "pixel " + Card(0, 0) + "/Slika 0 0", "pixel " + Card(0, 1) + "/Slika 0 0",
			"pixel " + c + "/Slika 0 0", "down " + Card(1, 1), "move 0 150", "up", "wait 4", "show LOAD_red_1", "click " + c, "click " + c + "/Delete",
			"click " + c + "/Pitanje/Textura Dugmici_12", "show " + c + "/Pitanje", "click " + c + "/Delete", "click " + c + "/Pitanje/Textura Dugmici_11",
			"click BackToMain", "wait 2", "show Main Camera");
		Assert.Contains(Card(0, 0) + "/Slika 0 0: (1, 0, 0, 1)", album);
		Assert.Contains(Card(0, 1) + "/Slika 0 0: (0, 1, 0, 1)", album);
		Assert.Contains(c + "/Slika 0 0: (0, 0, 1, 1)", album);
		// Takes the third ", "-separated part of the shown LOAD_red_1 line as y; it must lie
		// within 0.06 of zero.
		float y = float.Parse(Play.Shown(album, "LOAD_red_1").Split(", ")[2], CultureInfo.InvariantCulture);
		Assert.True(Math.Abs(y) < 0.06f, "not snapped: " + y);
		Assert.Contains("Load? on, Delete? off", Play.Shown(album, c + "/Pitanje"));
		Assert.Contains("position (0, 0, -10)", Play.Shown(album, "Main Camera"));
		// The confirmed delete removes both C's texture file and C's entry in the XML.
		Assert.False(File.Exists(Path.Combine(data, "Save/Textures/C.png")));
		Assert.DoesNotContain("\"C\"", File.ReadAllText(Xml(data)));
		string later = Play.Run(data, "click LogInNO", "click Dugme Load", "wait 1", "pixel " + c + "/Slika 0 0", "click " + Card(0, 1),
			"click " + Card(0, 1) + "/Pitanje/Textura Dugmici_11", "wait 3", "show Saka_0", "pixel Nokat_2 0.5 0.5", "show Nokat_3");
		// In the next run, with C gone, c shows red.
		Assert.Contains(c + "/Slika 0 0: (1, 0, 0, 1)", later);
		// Loading Card(0, 1) gives the design B: the hand takes this skin colour, B_2's green
		// shows on Nokat_2, and B's one sticker on nail 3 becomes Nokat_3's only child.
		Assert.Contains("color (0.96, 0.8, 0.69, 1)", Play.Shown(later, "Saka_0"));
		Assert.Contains("Nokat_2 0.5 0.5: (0, 1, 0, 1)", later);
		Assert.Contains("children 1", Play.Shown(later, "Nokat_3"));
	}
}
