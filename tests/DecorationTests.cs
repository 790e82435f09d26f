/*
 * Checks decorations on the painting step from end to end. Each test runs a fresh program process
 * through Play.InPainting with a '|'-separated script, then uses Play.Seen to pick that run's
 * printed state lines for one object and compares them in the order they were printed. The tests
 * cover rhinestones, stickers, rings and the copy tool, plus when the sticker command holder moves
 * and when it stays put.
 */
using System.Linq;
using Xunit;

public class DecorationTests
{

	// D7
	[Fact]
	public void RhinestonesAndStickersGoOnTheNailAndObeyTheCommands()
	{
		// Path of the placed rhinestone under Nokat_2. It is shown before and after the rotation
		// and zoom drags, so its two lines show what those drags changed.
		const string gem = "Nokat_2/RhinestonesInstanca(Clone)";
		string o = Play.InPainting("click Tekst cirkoni|wait 2|click Rhinestone_0|click Place|wait 1|show Nokat_2|show StikerComandHolder|show " + gem
			+ "|click Rhinestone_1|show StikerComandHolder|click " + gem + "|show StikerComandHolder|down StikerRotation|move 50 0|up|down StikerZoom|move 50 0|up"
			+ "|show " + gem + "|click StikerCopy|show Nokat_2|click StikerRemove|show Nokat_2|click Rhinestone_2|click Change|wait 2"
			+ "|click Holder kupovina red_0/Predmet za kupovinu1|wait 2|click Tekst stikeri|wait 2|click StikerInterface_0|click Place|wait 1"
			+ "|click StikerInterface_2|click Change|wait 2|click Holder kupovina red_0/Predmet za kupovinu2|wait 2|show Nokat_2");
		// Each Nokat_2 line holds a "children N" count. Taking 10 characters keeps exactly
		// "children 1" for a one-digit count, so a count of 12 would be read as "children 1".
		var nail = Play.Seen(o, "Nokat_2").Select(l => l.Substring(l.IndexOf("children"), 10));
		var holder = Play.Seen(o, "StikerComandHolder");
		var placed = Play.Seen(o, gem);
		// These are the four shows of Nokat_2 in script order: after Place, after StikerCopy,
		// after StikerRemove, and at the end, after a sticker and the shop items are applied.
		Assert.Equal(new[] { "children 1", "children 2", "children 1", "children 4" }, nail);
		// The final line must list a sticker child that is switched on, so the sticker from the
		// later Place lands on the same nail.
		Assert.Contains("StikerInstanca(Clone) on", Play.Seen(o, "Nokat_2")[3]);
		Assert.Contains("position (-16", holder[0]);
		// holder[1] is printed after Rhinestone_1 is chosen and holder[2] after the placed gem is
		// clicked. Choosing another item moves the holder away, and selecting the gem brings it
		// back to exactly where it was.
		Assert.Equal(new[] { false, true }, new[] { holder[1] == holder[0], holder[2] == holder[0] });
		// placed[0] is printed before the drags and placed[1] after them.
		Assert.Contains("scale (0.2, 0.2, 0.2), rotation (0, 0, 0)", placed[0]);
		// The scale and the rotation must both differ afterwards, so each drag changed its own
		// property.
		Assert.DoesNotContain("scale (0.2, 0.2, 0.2)", placed[1]);
		Assert.DoesNotContain("rotation (0, 0, 0)", placed[1]);
	}

	// D8
	[Fact]
	public void RingsGoOnTheChosenFingerAndComeOff()
	{
		// Puts a ring on finger 1, then a shop ring on finger 3, removes the first ring, and
		// finally resets after clicking Nokat_5 in polish mode. Finger 2 is never chosen.
		string o = Play.InPainting("click Tekst nakit|wait 2|click RingInterface_0|click Place|wait 1|click Dugme da bira prst_1|wait 1|show RingInstanca_1"
			+ "|click RingInterface_2|click Change|wait 2|click Holder kupovina red_0/Predmet za kupovinu3|wait 2|click Dugme da bira prst_3|wait 1"
			+ "|click RingInstanca_1|click JewelRemove|show RingInstanca_1|show RingInstanca_3|show RingInstanca_2"
			+ "|click Tekst lakovi|wait 2|click Nokat_5|wait 1|click Reset|show RingInstanca_3");
		// RingInstanca_1 is shown before and after JewelRemove. RingInstanca_3 is shown before and
		// after the Reset, which takes its ring and stone away as well.
		Assert.Equal(new[] { true, false }, Play.Seen(o, "RingInstanca_1").Select(l => l.Contains("RingWithStone on")));
		Assert.Equal(new[] { true, false }, Play.Seen(o, "RingInstanca_3").Select(l => l.Contains("RingWithStone on, Rhinestone on")));
		Assert.Contains("RingWithStone off", Play.Seen(o, "RingInstanca_2")[0]);
	}

	// D9
	[Fact]
	public void CopyGivesNailBTheDesignOfNailA()
	{
		// Paints Nokat_2 red and puts a sticker on it, then copies it only to Nokat_4 (Copy
		// dugme_2, then Copy dugme_4). Copy paste then ends the copy mode.
		string o = Play.InPainting("down Nokat_2|move 40 0|up|click Tekst stikeri|wait 2|click StikerInterface_0|click Place|wait 1|click Hand|wait 1|click Copy|wait 2"
			+ "|click Copy dugme_2|click Copy dugme_4|pixel Nokat_4 0.5 0.5|pixel Nokat_4 0.3 0.5|pixel Nokat_3 0.5 0.5|show Nokat_2|show Nokat_3|show Nokat_4"
			+ "|click Copy paste|wait 2|click Copy dugme_2|show Main Camera");
		// Red at the centre and white at x 0.3 show that the copied paint keeps the stroke's
		// shape. Nokat_3 was never a target, so it stays white.
		Assert.Equal(new[] { "(1, 0, 0, 1)", "(1, 1, 1, 1)", "(1, 1, 1, 1)" }, new[] { "4 0.5 0.5", "4 0.3 0.5", "3 0.5 0.5" }.Select(p => Play.Seen(o, "pixel Nokat_" + p)[0]));
		Assert.Contains("children 1, text -, renderers self on, StikerInstanca(Clone) on", Play.Seen(o, "Nokat_4")[0]);
		Assert.Contains("children 1, text -, renderers self on, StikerInstanca(Clone) on", Play.Seen(o, "Nokat_2")[0]);
		Assert.Contains("children 0,", Play.Seen(o, "Nokat_3")[0]);
		// After Copy paste the camera is back at its unzoomed position.
		Assert.Contains("position (0, 0, -10)", Play.Seen(o, "Main Camera")[0]);
		Assert.DoesNotContain("Exception", o);
	}

	/// <summary>
	/// The holder is printed first after Place. A drag on StikerRotation leaves it there, and
	/// choosing StikerInterface_1 moves it. The later sticker clicks leave it where that choice put
	/// it: one click comes in polish mode, the other after Hand and Previous.
	/// </summary>
	[Fact]
	public void NothingIsSelectedWhileACommandIsHeldOutsideStickerModeOrOutsideEditing()
	{
		// Appended twice to click the placed sticker and print the holder, once for each mode the
		// test checks.
		const string sticker = "|click Nokat_2/StikerInstanca(Clone)|show StikerComandHolder";
		string o = Play.InPainting("click Tekst stikeri|wait 2|click StikerInterface_0|click Place|wait 1|show StikerComandHolder|down StikerRotation|move 50 0|up"
			+ "|show StikerComandHolder|click StikerInterface_1|show StikerComandHolder|click Tekst lakovi|wait 2" + sticker
			+ "|click Tekst stikeri|wait 2|click Hand|wait 1|click Previous|wait 2" + sticker);
		var h = Play.Seen(o, "StikerComandHolder");
		Assert.Equal(new[] { h[0], h[0], h[2], h[2], h[2] }, h);
		Assert.NotEqual(h[0], h[2]);
	}
}
