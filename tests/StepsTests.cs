/*
 * Each test scripts a play session as command strings (click, wait, key, show, send), runs it from
 * fresh data and checks the text it prints. Play.Shown returns one shown object's text as a
 * string. Play.Seen returns every "show" of that object in order, so the test indexes it. The
 * depth test instead drives Host command by command and then reads the live scene object.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StepsTests
{
	[Fact] // M2
	public void NewOpensTheDesign()
	{
		string o = Play.Run(Play.NewData(), "click Dugme New", "wait 3", "show Saka_0");
		Assert.Contains("Saka_0: active True", Play.Shown(o, "Saka_0"));
	}

	[Fact] // M7
	public void EscapeOnMenuClosesSettingsAndAlbumElseShowsExitAd()
	{
		string o = Play.Run(Play.NewData(), "click LogInNO", "click Dugme inventori", "wait 1", "click Dugme Back", "click AlertClose", "key Escape", "wait 1",
			"show Dugme Load", "click Dugme Load", "wait 2", "key Escape", "wait 2", "show Main Camera", "key Escape");
		Assert.Contains("renderers self on", Play.Shown(o, "Dugme Load"));
		Assert.Contains("position (0, 0, -10)", Play.Shown(o, "Main Camera"));
		// Assert.Single needs exactly one output line starting with this text, so only one of the
		// three Escape presses may trigger the exit action.
		Assert.Single(o.Split('\n'), l => l.StartsWith("Android: startAction Exit"));
	}

	[Fact] // D1
	public void NextAndPreviousWalkTheStepsAndFinishGoesToMenuWithAd()
	{
		string o = Play.Run(Play.NewData(), "click Dugme New", "wait 3", "show Previous", "click Next", "wait 2", "click Next", "wait 2",
			"show Main Camera", "click Next", "wait 2", "show Next", "show Main Camera", "click Previous", "wait 2", "show Main Camera",
			"click Hand", "wait 2", "click Previous", "wait 2", "show Main Camera", "click Previous", "wait 2", "show Previous",
			"click Next", "wait 2", "click Next", "wait 2", "click Next", "wait 2", "click Next", "wait 2", "click FinishSaveClose", "wait 3",
			"show Dugme New");
		// The Select keeps the text between "position " and ", -10". For example, "position (-2.7,
		// 1.6, -10)" becomes "(-2.7, 1.6". The four entries match the four camera shows in script
		// order.
		Assert.Equal(new[] { "(-2.7, 1.6", "(0, 0.5", "(-2.7, 1.6", "(0, 0" }, Play.Seen(o, "Main Camera").Select(l => l.Split("position ")[1].Split(", -10")[0]));
		// Previous is shown twice: on entering the design and after stepping back to the start.
		// Both times it must read MAIN MENU.
		Assert.All(Play.Seen(o, "Previous"), l => Assert.Contains("\"MAIN MENU\"", l));
		Assert.Contains("\"FINISH\"", Play.Shown(o, "Next"));
		Assert.Contains("Android: startAction Save", o);
		Assert.Contains("active True", Play.Shown(o, "Dugme New"));
	}

	[Fact] // D14
	public void EscapeInDesignClosesShopZoomKeyboardPhotoElseStepsBack()
	{
		string o = Play.Run(Play.NewData(), "click Dugme New", "wait 3", "click Next", "wait 2", "click Next", "wait 2", "click OPI", "wait 2",
			"key Escape", "wait 1", "show MaskaScroll", "show Main Camera", "key Escape", "wait 1", "show Main Camera",
			"key Escape", "wait 2", "key Escape", "wait 2", "show Previous", "click Next", "wait 2", "click Next", "wait 2", "click Next", "wait 2",
			"click PHOTO", "wait 2", "click share3", "key Escape", "show TextEditor", "show PHOTO MODE SHARE", "key Escape", "show PHOTO MODE SHARE");
		Assert.Contains("active False", Play.Shown(o, "MaskaScroll"));
		var camera = Play.Seen(o, "Main Camera");
		// camera[0] is the show after the first Escape and camera[1] the show after the second.
		Assert.Contains("position (-2.7, 1.6,", camera[0]);
		Assert.Contains("position (0, 0,", camera[1]);
		Assert.Contains("\"MAIN MENU\"", Play.Shown(o, "Previous"));
		Assert.Contains(", 33.387,", Play.Shown(o, "TextEditor"));
		var photo = Play.Seen(o, "PHOTO MODE SHARE");
		// The two shows come from just before and just after the last Escape, so the share panel
		// must go from rendered to hidden.
		Assert.Contains("renderers self on", photo[0]);
		Assert.Contains("renderers self off", photo[1]);
	}

	[Fact] // C1
	public void DesignCameraRendersDepth()
	{
		Host.Start(Play.NewData());
		Host.Command("click Dugme New");
		Host.Command("wait 3");
		// Host is used here instead of Play.Run so the scene can be queried directly after the
		// commands.
		Assert.Equal(DepthTextureMode.Depth, GameObject.Find("Main Camera").GetComponent<Camera>().depthTextureMode);
	}

	[Fact] // S1
	public void AlertShowsAndAlertCloseHidesItOnBothLevels()
	{
		string o = Play.Run(Play.NewData(), "click LogInYES", "show PopupAlert", "click AlertClose", "show PopupAlert", "click Dugme New", "wait 3",
			"send ZenvirixCMS isActionLoadedResult NotReady#Reward", "show PopupAlert", "click AlertClose", "show PopupAlert");
		// Alert shows alternate between before and after AlertClose. Closing keeps x and moves y
		// from 0 to 50. The send line supplies the result that brings up the second alert.
		var alert = Play.Seen(o, "PopupAlert");
		Assert.Contains("position (-108.92, 0,", alert[0]);
		Assert.Contains("\"Login successfull\"", alert[0]);
		Assert.Contains("position (-108.92, 50,", alert[1]);
		Assert.Contains("position (-167, 0,", alert[2]);
		Assert.Contains("\"No Video Available!\"", alert[2]);
		Assert.Contains("position (-167, 50,", alert[3]);
	}
}
