/*
 * Checks the menus, language switching, photo mode and the download offer. Most tests run the
 * program as a separate process with Play.Run and read its printed lines; a second Play.Run on the
 * same data folder checks what survives a restart. Two tests drive the program inside the test
 * process through Host and read component or static state directly. Those share state across
 * tests, and the assembly attribute in Play that turns off parallel runs keeps them from
 * overlapping.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact] // M4
	public void SettingsToggleSoundIsKeptRateOpensStore()
	{
		string data = Play.NewData();
		// Dugme inventori opens the settings menu. The script turns sound off, presses Rate, then
		// presses inventori again, and the final show checks that New is visible again.
		string output = Play.Run(data, "click LogInNO", "click Dugme inventori", "wait 1", "show MENI prvi", "click Dugme Sound", "show Dugme Sound",
			"click Dugme Rate", "click Dugme inventori", "wait 1", "show Dugme New");
		// While settings are open, New and Load are hidden and the settings buttons are shown.
		Assert.Contains("Dugme New off, Dugme Load off, Dugme inventori on, Dugme RemoveAds on, Dugme Restore on, Dugme Sound on", Play.Shown(output, "MENI prvi"));
		Assert.Contains("\"SOUND OFF\"", Play.Shown(output, "Dugme Sound"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.naildesign", output);
		Assert.Contains("renderers self on", Play.Shown(output, "Dugme New"));
		// Same data folder, new process. The first show already reads SOUND OFF, so the setting
		// was saved; the click then turns it back on.
		string later = Play.Run(data, "click LogInNO", "click Dugme inventori", "wait 1", "show Dugme Sound", "click Dugme Sound", "show Dugme Sound");
		Assert.Contains("\"SOUND OFF\"", later);
		Assert.Contains("\"SOUND ON\"", Play.Shown(later, "Dugme Sound"));
	}

	[Fact] // rule: a click plays its sound only while sound is on
	public void ClickSoundOnlyWhileSoundOn()
	{
		Host.Start(Play.NewData());
		Host.Command("click LogInNO");
		Host.Command("click Dugme inventori");
		AudioSource click = GameObject.Find("SoundClick").GetComponent<AudioSource>();
		// played counts the plays on the click AudioSource. It is read after the menu is open, so
		// earlier clicks do not count.
		int before = click.played;
		Host.Command("click Dugme Sound");
		Host.Command("click Dugme Rate");
		// With sound off, neither the Sound click nor the Rate click plays anything.
		Assert.Equal(before, click.played);
		Host.Command("click Dugme Sound");
		Host.Command("click Dugme Rate");
		// After sound is turned back on, the Sound click and the Rate click each play once, so the
		// count rises by 2.
		Assert.Equal(before + 2, click.played);
	}

	[Fact] // M5
	public void GermanFlagSetsTextsInBothLevelsAndIsKeptArabicIsFixed()
	{
		string data = Play.NewData();
		// Picks flag 8 from the flag list, then starts a new design so that texts in the second
		// level are checked too; the expected texts are German.
		string output = Play.Run(data, "click LogInNO", "click Izabrana zastava", "wait 1", "show Izabrana zastava8", "click Izabrana zastava8", "wait 1",
			"show Dugme New", "show BackToMain", "click Dugme New", "wait 4", "show Tekst lakovi", "show POZE");
		Assert.Contains("renderers self on", Play.Shown(output, "Izabrana zastava8"));
		Assert.Contains("\"NEU\"", Play.Shown(output, "Dugme New"));
		Assert.Contains("\"ZURÜCK\"", Play.Shown(output, "BackToMain"));
		Assert.Contains("\"NAGELLACKE\"", Play.Shown(output, "Tekst lakovi"));
		Assert.Contains("\"POSEN\"", Play.Shown(output, "POZE"));
		// A restart on the same folder: before any click, New reads NEU and the flag shows sprite
		// 8, so both were kept. Flag 17 is then chosen.
		string later = Play.Run(data, "wait 1", "show Dugme New", "show Izabrana zastava", "click LogInNO", "click Izabrana zastava", "wait 1",
			"click Izabrana zastava17", "wait 1", "show Dugme Load");
		Assert.Contains("\"NEU\"", Play.Shown(later, "Dugme New"));
		Assert.Contains("sprite Izabrana zastava8", Play.Shown(later, "Izabrana zastava"));
		// Flag 17's text for Load is compared as escaped code points.
		Assert.Contains("\"\u0644\u064A\u0645\u062D\u062A\"", Play.Shown(later, "Dugme Load"));
	}

	[Fact] // rule: a language without its file keeps the texts
	public void LanguageWithoutFileKeepsTexts()
	{
		Host.Start(Play.NewData());
		Host.Command("wait 1");
		// Sets the language field directly instead of going through the flags; RefreshTexts
		// applies that language's texts.
		LanguageManager.chosenLanguage = "_de";
		LanguageManager.RefreshTexts();
		LanguageManager.chosenLanguage = "_xx";
		LanguageManager.RefreshTexts();
		// "_xx" has no language file, so the second refresh must leave the German texts in place.
		Assert.Equal("NEU", LanguageManager.newText);
		Assert.Equal("TON AUS", LanguageManager.soundOff);
	}

	[Fact] // D10
	public void PhotoShowsPanelWithPicturePosesAndBackgrounds()
	{
		string data = Play.NewData();
		// Three Next clicks carry the new design past the painting step to the step with PHOTO.
		string output = Play.Run(data, "click LogInNO", "click Dugme New", "wait 4", "click Next", "wait 2", "click Next", "wait 2", "click Next", "wait 2",
			"click PHOTO", "wait 2", "show PHOTO MODE SHARE", "pixel PHOTO MODE SHARE/Photo_0/Slika 0.5 0.5",
			"click POZADINE", "show Poze i pozadine/Pozadine", "click pozadina3", "show Pozadina", "click POZE", "show Poze i pozadine/Poze", "click Poza2");
		Assert.Contains("position (-166.667, 2.687, 8.738)", Play.Shown(output, "PHOTO MODE SHARE"));
		Assert.Contains("renderers self on", Play.Shown(output, "PHOTO MODE SHARE"));
		// Only checks that some colour was printed for the photo's centre pixel, not which one.
		Assert.Contains("pixel PHOTO MODE SHARE/Photo_0/Slika 0.5 0.5: (", output);
		// Taking the photo writes SaveForShare.png into the data folder.
		Assert.True(File.Exists(Path.Combine(data, "SaveForShare.png")));
		Assert.Contains("active True", Play.Shown(output, "Poze i pozadine/Pozadine"));
		Assert.Contains("sprite pozadina3", Play.Shown(output, "Pozadina"));
		Assert.Contains("active True", Play.Shown(output, "Poze i pozadine/Poze"));
		// Clicking Poza2 must log pose 2.
		Assert.Contains("Poza: 2", output);
	}

	[Fact] // D13 Download
	public void DownloadOpensEachPromotedAppOnceThenHides()
	{
		string data = Play.NewData();
		// Three Download clicks: the first two open two different store pages, and the third opens
		// nothing.
		string output = Play.Run(data, "click LogInNO", "click Dugme New", "wait 4", "click Money", "wait 1",
			"click Download", "click Download", "click Download", "show Download");
		// Counts every OpenURL line, so a third open or a repeated page fails here.
		Assert.Equal(2, Regex.Matches(output, "OpenURL ").Count);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.hairsalon", output);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.makeupsalon", output);
		Assert.Contains("active False", Play.Shown(output, "Download"));
		// The hidden Download state is saved and holds after a restart on the same folder.
		string later = Play.Run(data, "click LogInNO", "click Dugme New", "wait 4", "show Download");
		Assert.Contains("active False", Play.Shown(later, "Download"));
	}
}
