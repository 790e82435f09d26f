/*
 * Checks the log-in popup, the CMS callbacks, sharing and purchases. Some tests run a separate
 * process and imitate platform callbacks with send commands that name an object, a method and an
 * argument. Others start the program in the test process with Host, call component methods
 * directly, and capture what is printed through In. The in-process tests share FB's static log-in
 * state, so they set FB.nextLoginResult and log out around their work.
 */
using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class ServicesTests
{
	/// <summary>
	/// Runs commands through Host in this process and returns what they printed.
	/// </summary>
	static string In(params string[] commands)
	{
		// Console.Out is swapped for a StringWriter and put back in finally even if a command
		// throws, so later tests print to the real output.
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try
		{
			foreach (string c in commands)
			{
				Host.Command(c);
			}
		}
		finally
		{
			Console.SetOut(old);
		}
		return w.ToString();
	}

	[Fact] // M6
	public void LogInPopupGivesCoinsOnceAndBackLogsOutAndIn()
	{
		string o = Play.Run(Play.NewData(), "show Popup  Log in", "click LogInYES", "show Popup  Log in", "show PopupAlert", "click AlertClose",
			"click Dugme inventori", "wait 1", "show MENI prvi/Dugme Back", "click Dugme Back", "show MENI prvi/Dugme Back",
			"click Dugme Back", "show MENI prvi/Dugme Back", "show Money");
		// popup[0] is before the YES click and popup[1] after it; the click moves the popup up out
		// of view.
		var popup = Play.Seen(o, "Popup  Log in");
		Assert.Contains("position (-108.92, 1.252,", popup[0]);
		Assert.Contains("position (-108.92, 19.1,", popup[1]);
		Assert.Contains("\"Login successfull\"", Play.Shown(o, "PopupAlert"));
		// Takes the text in the first pair of quotes on each Back line. After log-in it offers LOG
		// OUT; one click logs out, and the next logs back in.
		Assert.Equal(new[] { "LOG OUT", "LOG IN", "LOG OUT" }, Play.Seen(o, "MENI prvi/Dugme Back").Select(l => l.Split('"')[1]));
		// After logging out and back in, the money still reads 300.
		Assert.Contains("text \"300\"", Play.Shown(o, "Money"));
	}

	[Fact] // S3, D13 Watch video
	public void CmsCallbacksLogPayRewardStartVideoSetPriceAndStopTouches()
	{
		// Each send calls a method on the named object as the platform would. Escape on the menu
		// asks for the Exit action.
		string o = Play.Run(Play.NewData(), "click LogInNO", "send ZenvirixCMS onCMSReady true", "send ZenvirixCMS BannerAlert Ready",
			"send ZenvirixCMS CurrentTime \"01.02.2024 10:20:30\"", "send ZenvirixCMS ValueFromServer o#dailyReward#50", "key Escape",
			"click Dugme New", "wait 3", "send ZenvirixCMS PriceInApp unlockAll#1.99$", "show IN App Holder IOS/Ios Inapp1/In app kartice_7",
			"send ZenvirixCMS TurnOffUserInteraction", "click Money", "show IN App Holder desni", "send ZenvirixCMS TurnOnUserInteraction",
			"click Money", "click Watch video", "send ZenvirixCMS isActionLoadedResult Ready#Reward", "send ZenvirixCMS RewardFinished 25",
			"show Money", "send ZenvirixCMS isActionLoadedResult NotReady#Reward", "show PopupAlert");
		// Log lines the callbacks must print. The Android lines are calls the program makes
		// outward.
		foreach (string s in new[] { "CMS je inicijalizovan", "Banner ready!", "na serveru je: ", "field:dailyReward sa servera je: 50",
			"Android: startAction Exit", "Android: isActionLoaded Reward", "Android: startAction Reward" })
		{
			Assert.Contains(s, o);
		}
		// The part of PriceInApp after '#' becomes the text of card 7.
		Assert.Contains("text \"1.99$\"", Play.Shown(o, "IN App Holder IOS/Ios Inapp1/In app kartice_7"));
		// While interaction is off, clicking Money leaves the offers holder out of view at x 333.
		Assert.Contains("position (333,", Play.Shown(o, "IN App Holder desni"));
		// RewardFinished 25 adds 25 coins, reaching 125.
		Assert.Contains("text \"125\"", Play.Shown(o, "Money"));
		Assert.Contains("\"No Video Available!\"", Play.Shown(o, "PopupAlert"));
	}

	[Fact] // S4, D13 Log in and Visit
	public void SharePostsPhotoAndVisitGivesLikeRewardOnce()
	{
		// Visit opens the page. The two OnApplicationPause false sends imitate coming back to the
		// app, and only one of them may pay.
		string o = Play.Run(Play.NewData(), "click LogInNO", "click Dugme New", "wait 3", "click Money", "click Log in", "click AlertClose",
			"click Visit", "send Server OnApplicationPause false", "send Server OnApplicationPause false", "click MaskaInAppInterface",
			"click Next", "wait 2", "click Next", "wait 2", "click Next", "wait 2", "click PHOTO", "wait 1", "click share3", "type On FB", "key Return",
			"show PopupAlert", "show Money");
		Assert.Contains("OpenURL fb://page/", o);
		Assert.Contains("\"Image Posted!\"", Play.Shown(o, "PopupAlert"));
		// 420 coins at the end shows the visit reward was paid once.
		Assert.Contains("text \"420\"", Play.Shown(o, "Money"));
	}

	[Fact] // D11
	public void ShareOneAndTwoReachAndroidWithPhotoAndTextPanelsClose()
	{
		string data = Play.NewData();
		// share1 and share2 each take Return, with typed text for share1 only. share3 then opens
		// the text editor, and Escape closes it.
		string o = Play.Run(data, "click LogInNO", "click Dugme New", "wait 3", "click Next", "wait 2", "click Next", "wait 2", "click Next", "wait 2",
			"click PHOTO", "wait 1", "click share1", "type Hello nails", "key Return", "click share2", "key Return", "click share3", "click TextEditor",
			"show TextEditor", "click share3", "key Escape", "show TextEditor", "click PHOTO MODE SHARE", "show PHOTO MODE SHARE");
		Assert.Contains("Android: ShareToInstagram " + data + "/SaveForShare.png Hello nails", o);
		// share2 had no typed text, so a default text starting "Look at" is sent.
		Assert.Contains("Android: ShareToTwitter " + data + "/SaveForShare.png Look at", o);
		// Both editor lines report the same position.
		Assert.All(Play.Seen(o, "TextEditor"), l => Assert.Contains("position (-161.155, 33.387,", l));
		Assert.Contains("renderers self off", Play.Shown(o, "PHOTO MODE SHARE"));
	}

	[Fact] // M6 failed log-in, S4 share permission branches
	public void FailedLogInAlertsAndSharePostAsksPublishOnceEachShare()
	{
		// Clears log-in state left by earlier tests in this process.
		FB.LogOut();
		Host.Start(Play.NewData());
		FacebookManager fb = GameObject.Find("Server").GetComponent<FacebookManager>();
		fb.ShowLogInPopUp(); // the manager kept from an earlier test in this process shows it only at its own start
		// The next log-in attempt fails, so LogInYES must show the error alert.
		FB.nextLoginResult = "error";
		string o = In("click LogInYES", "show PopupAlert", "click AlertClose", "click Dugme New", "wait 3", "click Next", "wait 2", "click Next", "wait 2",
			"click Next", "wait 2", "click PHOTO", "wait 1");
		Assert.Contains("\"Login Error\"", Play.Shown(o, "PopupAlert"));
		// Logs in with read permission only. Twice, with the next result set to cancel, SharePost
		// still ends in the success alert; the third SharePost posts the image.
		FB.LogInWithReadPermissions(new[] { "email" });
		for (int i = 0; i < 2; i++)
		{
			FB.nextLoginResult = "cancel";
			fb.SharePost();
			Assert.Contains("\"Login successfull\"", Play.Shown(In("wait 1", "show PopupAlert"), "PopupAlert"));
		}
		fb.SharePost();
		Assert.Contains("\"Image Posted!\"", Play.Shown(In("wait 1", "show PopupAlert"), "PopupAlert"));
		// Logs out so the next test starts without a session.
		FB.LogOut();
	}

	[Fact] // S3 RemoveAds, S4 BuyInApp and Parse_NewInApps
	public void PurchasesStopAdsAndAddCoinsFacebookPaymentStaysUnpaid()
	{
		string data = Play.NewData();
		Host.Start(data);
		// Before RemoveAds is bought, Escape on the menu asks for the Exit action.
		Assert.Contains("Android: startAction Exit", In("click LogInNO", "key Escape"));
		GameObject.Find("ZenvirixCMS").GetComponent<ZenvirixCMS>().InAppPurchased("RemoveAds");
		GameObject.Find("ZenvirixCMS").GetComponent<ZenvirixCMS>().GetValueFromServerWithValues(3, 7);
		FacebookManager fb = GameObject.Find("Server").GetComponent<FacebookManager>();
		FB.LogInWithReadPermissions(new[] { "email" });
		// The Facebook purchase of "medium" adds nothing by itself. Parse_NewInApps adds its
		// amount only when the flag is true, so 100 starting coins plus 500 gives 600, and the 700
		// is never added.
		fb.BuyInApp("medium");
		fb.Parse_NewInApps(true, 500);
		fb.Parse_NewInApps(false, 700);
		FB.LogOut();
		string o = In("key Escape", "show Money");
		// After RemoveAds, Escape asks for no action at all.
		Assert.DoesNotContain("startAction", o);
		Assert.Contains("text \"600\"", Play.Shown(o, "Money"));
		// A new process on the same folder: RemoveAds and the 600 coins were both saved.
		o = Play.Run(data, "click LogInNO", "key Escape", "show Money");
		Assert.DoesNotContain("startAction", o);
		Assert.Contains("text \"600\"", Play.Shown(o, "Money"));
	}
}
