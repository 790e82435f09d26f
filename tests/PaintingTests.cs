/*
 * Checks painting on the hand: skin colours, nail shapes, painting while zoomed, undo, and brush
 * widths. Each test runs in a fresh process, mostly through Play.InPainting, and reads colours
 * from pixel commands, which print an RGBA tuple for a spot on a nail. W and R are the white of an
 * unpainted nail and the colour a plain Stroke leaves. Stroke is a press, a move of 40 along x,
 * and a release on Nokat_2.
 */
using System.Linq;
using Xunit;

public class PaintingTests
{
	const string W = "(1, 1, 1, 1)", R = "(1, 0, 0, 1)", Stroke = "down Nokat_2|move 40 0|up";

	// D2
	[Fact]
	public void SkinColourButtonsColourTheHand()
	{
		// Shows the hand once, then clicks skin buttons 2 to 6 and finally 1, showing after each
		// click, which gives seven lines.
		string o = Play.Run(Play.NewData(), new[] { "click LogInNO", "click Dugme New", "wait 4", "show Saka_0" }
			.Concat(new[] { 2, 3, 4, 5, 6, 1 }.SelectMany(n => new[] { "click BojaKoze_" + n, "show Saka_0" })).ToArray());
		// Keeps only the text from "color" onward, so other fields on the line cannot affect the
		// comparison.
		var colours = Play.Seen(o, "Saka_0").Select(s => s.Substring(s.IndexOf("color"))).ToList();
		Assert.Equal(7, colours.Count);
		// Six distinct values among seven lines, with the last equal to the first: buttons 2 to 6
		// each differ, and button 1 restores the starting skin.
		Assert.Equal(6, colours.Distinct().Count());
		Assert.Equal(colours[0], colours[6]);
	}

	// D3
	[Fact]
	public void ShapeChangesEveryNailAndAsksFirstWhenDecorated()
	{
		// A red stroke and a sticker make Nokat_2 decorated. Hand and Previous then lead to the
		// shape buttons.
		string o = Play.InPainting(Stroke + "|click Tekst stikeri|wait 2|click StikerInterface_0|click Place|wait 1|click Hand|wait 1|click Previous|wait 2"
			+ "|click NoktiShape_Oval|click ShapeChangeOK|show Nokat_2|pixel Nokat_2 0.5 0.5|click NoktiShape_Square|show Popup reset|click ShapeChangeClose|show Nokat_2"
			+ "|click NoktiShape_Square|click ShapeChangeOK|show Nokat_2|show Nokat_5|pixel Nokat_2 0.5 0.5");
		// nail[0] is after Oval with OK, nail[1] after Square then Close, and nail[2] after Square
		// with OK.
		var nail = Play.Seen(o, "Nokat_2");
		Assert.Contains("children 1,", nail[0]);
		Assert.EndsWith("mesh Oval", nail[0]);
		// Choosing Square on a decorated nail brings the reset popup into view. Close then leaves
		// the Oval nail exactly as it was.
		Assert.Contains("position (-167.277, 2.137,", Play.Seen(o, "Popup reset")[0]);
		Assert.Equal(nail[0], nail[1]);
		// Confirming the new shape drops the sticker and the paint, and the shape reaches Nokat_5
		// too.
		Assert.Contains("children 0,", nail[2]);
		Assert.EndsWith("mesh Square", nail[2]);
		Assert.EndsWith("mesh Square", Play.Seen(o, "Nokat_5")[0]);
		// Red while the nail is Oval, white after the confirmed shape change.
		Assert.Equal(new[] { R, W }, Play.Seen(o, "pixel Nokat_2 0.5 0.5"));
	}

	// D6
	[Fact]
	public void PaintingAZoomedNail()
	{
		// Hand then Nokat_4 zooms the camera onto Nokat_4, which is then painted with the first
		// shop polish using Cetkice_4. The run goes on to check Undo, a second colour, Reset, a
		// ring and ResetAll.
		string o = Play.InPainting(Stroke + "|click Hand|wait 1|show Main Camera|click Nokat_4|wait 1|show Main Camera|click Cetkice_4|click OPI|wait 2"
			+ "|click Holder kupovina red_0/Predmet za kupovinu1|wait 2|down Nokat_4|move 40 0|up|pixel Nokat_4 0.5 0.5|pixel Nokat_4 0.65 0.5"
			+ "|pixel Nokat_4 0.3 0.5|pixel Nokat_3 0.5 0.5|click Undo|pixel Nokat_4 0.65 0.5|click Polica za kupovinu nova_5|click Place|wait 1"
			+ "|down Nokat_4|move 40 0|up|pixel Nokat_4 0.5 0.5|click Reset|pixel Nokat_4 0.5 0.5|pixel Nokat_2 0.5 0.5|click Tekst nakit|wait 2"
			+ "|click RingInterface_0|click Place|wait 1|click Dugme da bira prst_0|wait 1|show RingInstanca_0|click ResetAll|pixel Nokat_2 0.5 0.5|show RingInstanca_0");
		var camera = Play.Seen(o, "Main Camera");
		Assert.Contains("position (0, 0, -10)", camera[0]);
		Assert.Contains("position (2.7, 1.8, -10)", camera[1]);
		const string lak = "(0.902, 0.118, 0.235, 1)";
		// Nokat_4's centre reads the polish, then the second colour after the next stroke, then
		// white after Reset.
		Assert.Equal(new[] { lak, "(0.98, 0.471, 0.627, 1)", W }, Play.Seen(o, "pixel Nokat_4 0.5 0.5"));
		// At x 0.65 the stroke is undone by Undo.
		Assert.Equal(new[] { lak, W }, Play.Seen(o, "pixel Nokat_4 0.65 0.5"));
		// Left of the stroke and the neighbouring Nokat_3 stay white, so the zoomed stroke stays
		// on Nokat_4.
		Assert.Equal(new[] { W, W }, Play.Seen(o, "pixel Nokat_4 0.3 0.5").Concat(Play.Seen(o, "pixel Nokat_3 0.5 0.5")));
		// Reset cleared only Nokat_4; Nokat_2 keeps its red until ResetAll.
		Assert.Equal(new[] { R, W }, Play.Seen(o, "pixel Nokat_2 0.5 0.5"));
		var ring = Play.Seen(o, "RingInstanca_0");
		Assert.Contains("RingWithStone on", ring[0]);
		// ResetAll also takes the ring off.
		Assert.Contains("RingWithStone off", ring[1]);
	}

	[Fact]
	public void UndoGoesBackStrokeByStrokeAndResetsForget()
	{
		// Makes two strokes on Nokat_2, one horizontal and one vertical, with the Undo button
		// printed before and after them. Nokat_1 is then painted, reset, painted twice more, and
		// cleared with ResetAll.
		string o = Play.InPainting("show Undo|" + Stroke + "|down Nokat_2|move 0 60|up|show Undo|click Undo|pixel Nokat_2 0.5 0.65|pixel Nokat_2 0.62 0.5|show Undo"
			+ "|click Undo|pixel Nokat_2 0.62 0.5|show Undo|click Hand|wait 1|click Nokat_1|wait 1|down Nokat_1|move 40 0|up|click Reset|pixel Nokat_1 0.5 0.5"
			+ "|down Nokat_1|move 40 0|up|down Nokat_1|move 0 60|up|click Hand|wait 1|click ResetAll|click Undo|pixel Nokat_1 0.5 0.5|show Undo");
		var undo = Play.Seen(o, "Undo");
		Assert.NotEqual(undo[0], undo[1]);
		// After the first Undo the button still reads as having history. After the second Undo,
		// and after ResetAll plus Undo, it is back to its starting state.
		Assert.Equal(new[] { undo[1], undo[0], undo[0] }, undo.Skip(2));
		// The first Undo removes the vertical stroke (0.5 0.65 white) but keeps the horizontal one
		// (0.62 red); the second Undo removes that too.
		Assert.Equal(new[] { W, R, W }, Play.Seen(o, "pixel Nokat_2 0.5 0.65").Concat(Play.Seen(o, "pixel Nokat_2 0.62 0.5")));
		// Reset clears Nokat_1, and an Undo after ResetAll does not bring the cleared strokes
		// back.
		Assert.Equal(new[] { W, W }, Play.Seen(o, "pixel Nokat_1 0.5 0.5"));
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void BrushesPaintTheirWidthAndDotsStayPut()
	{
		// Makes the same stroke with Cetkice_1, Cetkice_4 and the tackica 1 dot, undoing between
		// them.
		string o = Play.InPainting("click Cetkice_1|" + Stroke + "|pixel Nokat_2 0.6 0.58|pixel Nokat_2 0.6 0.5|click Undo|click Cetkice_4|" + Stroke
			+ "|pixel Nokat_2 0.6 0.58|pixel Nokat_2 0.7 0.5|click Undo|click tackica 1|" + Stroke + "|pixel Nokat_2 0.5 0.5|pixel Nokat_2 0.7 0.5");
		// y 0.58 lies just off the stroke's line: the thin brush misses it, and the wider
		// Cetkice_4 covers it.
		Assert.Equal(new[] { W, R }, Play.Seen(o, "pixel Nokat_2 0.6 0.58"));
		// Cetkice_4 reaches x 0.7, while the dot stays at the press point and leaves 0.7 white.
		Assert.Equal(new[] { R, W }, Play.Seen(o, "pixel Nokat_2 0.7 0.5"));
		Assert.Equal(new[] { R, R }, Play.Seen(o, "pixel Nokat_2 0.6 0.5").Concat(Play.Seen(o, "pixel Nokat_2 0.5 0.5")));
	}
}
