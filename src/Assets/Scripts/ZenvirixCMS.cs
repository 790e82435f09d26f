/*
 * Bridges the game to an Android-side service for ads, remote values, server time and in-app
 * purchases. Public methods send requests by calling named Java methods on the current Unity
 * activity. Private handlers each receive one string, split it on '#' where it carries several
 * fields, update static ready flags or game state, and log a status text. The shared statusText
 * field is overwritten by whichever handler runs last, and only on recognised values. Awake
 * renames the object to the class name and keeps it across scene loads. Instance finds and caches
 * the scene's copy on first use.
 */
using UnityEngine;
using System;
using System.Globalization;

[RequireComponent(typeof(Input))]

public class ZenvirixCMS : MonoBehaviour
{
	/// <summary>
	/// Shared scratch text that each method fills before logging; a handler whose switch matches
	/// nothing logs the previous value again.
	/// </summary>
	private string statusText;
	/// <summary>
	/// Filled lazily by Instance on first access.
	/// </summary>
	private static ZenvirixCMS instance = null;
	/// <summary>
	/// Used only by the obsolete parameterless GetValueFromServer and set through SetOptionID and
	/// SetFieldID.
	/// </summary>
	private string optionID;
	private string fieldID;

	/// <summary>
	/// Static so any script can check readiness without a reference; set by onCMSReady.
	/// </summary>
	public static bool cmsReady;
	public static bool bannerReady;

	void Start()
	{
	}

	void Awake()
	{
		// Gives the object a fixed name equal to the class name, whatever it was called in the
		// scene.
		gameObject.name = GetType().Name;

		// Reads the public field declared further down; its default of true keeps the object alive
		// across scene loads.
		if (transferObjectsBetweenScenes)
		{
			DontDestroyOnLoad(gameObject);
		}
	}


	private void Logger(string text)
	{
		Debug.Log(text);
	}

	private void onCMSReady(string msg)
	{
		
		// Only the exact strings "true" and "false" change the flag; anything else leaves cmsReady
		// and statusText as they were.
		switch (msg)
		{
			case "true":
				cmsReady = true;
				statusText = "CMS je inicijalizovan :)";
			  break;
		case "false":
				statusText = "Doslo je do greske, CMS jos uvek nije inicijalizovan!";
				cmsReady = false;
				break;
		}
		Logger(statusText);
	}

	[System.ObsoleteAttribute]
	public void IsInterstitialReady(int ID)
	{
		statusText = "Kliknut je IsInterstitialReady za ID " + ID;

		// Every request uses this pattern: take UnityPlayer's static currentActivity and call a
		// Java method on it by exact name. The using blocks release the JNI references, and any
		// exception is caught and only logged, so callers get no failure signal.
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("IsInterstitialReady", ID.ToString());
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}

	[System.ObsoleteAttribute]
	public void IsVideoReady(int ID)
	{
		statusText = "Kliknut je isVideoReady za ID " + ID;

		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("isVideoReady", ID.ToString());
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}

	public void TurnOffUserInteraction()
	{
		Logger("TurnOffUserInteraction");
		// Forwards to the static method on Input; this class keeps no interaction state of its
		// own.
		Input.TurnOffUserInteraction();
	}

	public void TurnOnUserInteraction()
	{
		Logger("TurnOnUserInteraction");
		Input.TurnOnUserInteraction();
	}
	


	private void ValueFromServer(string msg)
	{
		// Expects "option#field#value"; fewer than three fields make the indexing throw
		// IndexOutOfRangeException. These locals shadow the optionID and fieldID fields, which
		// stay unchanged.
		string[] parts = msg.Split('#');
		string optionID = parts[0];
		string fieldID = parts[1];
		string vrednost = parts[2];
		statusText = "Procitana vrednost za option:" + optionID + " i field:" + fieldID + " sa servera je: " + vrednost;
		switch (fieldID)
		{
			case "dailyReward":
				break;

			case "facebookPostReward":
				break;
		}
		Logger(statusText);
	}

	private void BannerAlert(string message)
	{
		// "Ready" sets bannerReady, while "Unavailable" only changes the status text and leaves
		// the flag as it was.
		switch (message)
		{
			case "Ready":
				statusText = "Banner ready!";
				bannerReady = true;
				break;
			case "Unavailable":
				statusText = "Banner unavailable!";
				break;
		}
		Logger(statusText);
	}

	private void RewardFinished(string amount)
	{
		string rewMessage = string.Empty;

		// An empty amount skips the payout and logs the plain message. Otherwise the amount must
		// parse as an int: "25" adds 25 through MyPlayer.AddMoney, and non-numeric text throws
		// FormatException before anything is logged.
		if (amount != string.Empty)
		{
			rewMessage = "Nagrade : " + amount;
			MyPlayer.AddMoney(int.Parse(amount));
		}

		statusText = "Reward finnished " + rewMessage;
		Logger(statusText);
	}


	private void isActionLoadedResult(string fullMessage)
	{
		// Expects "status#actionName", e.g. "Ready#Reward"; a message without '#' throws on
		// parts[1].
		string[] parts = fullMessage.Split('#');
		string status = parts[0];
		string actionName = parts[1];

		// A Reward result gets an immediate response. Ready starts the action through Instance.
		// NotReady shows LanguageManager.noVideoAvailable on the object named "PopupAlert", which
		// must be active because GameObject.Find skips inactive objects.
		if (actionName == "Reward")
		{
			switch (status)
			{
				case "Ready":
					Instance.StartCMSAction("Reward");
					break;
				
				case "NotReady":
					GameObject.Find("PopupAlert").GetComponent<AlertMessage>().SetAlertText(LanguageManager.noVideoAvailable);
					break;
			}
		}	

		// This second switch runs for every action name, Reward included, and only builds the log
		// text.
		switch (status)
		{
			case "Ready":
				statusText = "Action sa imenom: " + actionName + " je dostupan";




				break;
			case "NotReady":
				statusText = "Action sa imenom: " + actionName + " nije dostupan";
				break;
		}
		Logger(statusText);
	}

	private void CurrentTime(string date)
	{

		// ParseExact needs exactly this layout, with two-digit fields and a four-digit year; any
		// other shape throws FormatException. The parsed value is only logged.
		DateTime serverDate = DateTime.ParseExact(date, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);

		statusText = "Trenutno vreme na serveru je: " + serverDate;
		Logger(statusText);
	}

	[System.ObsoleteAttribute]
	public void ShowBanner(int ID)
	{
		statusText = "Kliknut je ShowBanner";

		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// This overload calls the Java showBanner with no arguments, while the string
				// overload below passes the action name.
				jo.Call("showBanner");
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}

	public void ShowBanner(string actionName)
	{
		statusText = "Kliknut je ShowBanner";
		Logger(statusText);


		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("showBanner", actionName);
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}

	}

	[System.ObsoleteAttribute]
	public void ShowVideoAd(int ID)
	{
	}

	public void HideBanner()
	{
		statusText = "Kliknut je HideBanner";
		Logger(statusText);
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("hideBanner");
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}
	
	public void GetCurrentTimeFromServer()
	{
		statusText = "Kliknuto je GetCurrentTimeFromServer";
		Logger(statusText);
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("getCurrentTimeFromServer");
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}

	/// <summary>
	/// Also reached from isActionLoadedResult when a Reward action reports Ready; on the Java side
	/// it is named startAction.
	/// </summary>
	public void StartCMSAction(string actionName)
	{
		statusText = "Kliknut je StartCMSAction za " + actionName;
		Logger(statusText);
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("startAction", actionName);
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}

	[System.ObsoleteAttribute]
	public void SetOptionID(int option_ID)
	{
		optionID = option_ID.ToString();
	}

	[System.ObsoleteAttribute]
	public void SetFieldID(int field_ID)
	{
		fieldID = field_ID.ToString();
	}

	[System.ObsoleteAttribute]
	public void GetValueFromServerWithValues(int option_ID, int field_ID)
	{
		statusText = "Kliknut je GetValueFromServer sa optionID-jem: " + option_ID.ToString() + " , i fieldID-jem: " + field_ID.ToString();

		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("getValueFromServer", option_ID.ToString(), field_ID.ToString());
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}

	/// <summary>
	/// The answer comes back as "status#actionName" through isActionLoadedResult.
	/// </summary>
	public void IsActionLoaded(string actionName)
	{
		statusText = "Kliknut je isActionLoaded za ID " + actionName;
		Logger(statusText);
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("isActionLoaded", actionName);
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}

	/// <summary>
	/// Calls the Java method getValue with names, whereas the obsolete overloads call
	/// getValueFromServer with numeric IDs.
	/// </summary>
	public void GetValueFromServer(string optionName, string valueName)
	{
		statusText = "Kliknut je GetValueFromServer sa optionName-om: : " + optionName + " valueName-om: " + valueName;
		Logger(statusText);
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("getValue", optionName, valueName);
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}

	public void RemoveADs()
	{
	}

	[System.ObsoleteAttribute]
	public void GetValueFromServer()
	{
		// SetOptionID and SetFieldID must run first; with either field still null, ToString here
		// throws before the try is reached.
		statusText = "Kliknut je GetValueFromServer sa optionID-jem: " + optionID.ToString() + " , i fieldID-jem: " + fieldID.ToString();

		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("getValueFromServer", this.optionID.ToString(), this.fieldID.ToString());
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}

	//nepotrebne za ZenvirixCMS 2.0
	[System.ObsoleteAttribute]
	public void ShowZenvirixCMSInterstial(int ID)
	{
		statusText = "Kliknut je ShowInterstial/VideoAd sa ID-jem: " + ID;
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("ShowZenvirixCMSInterstitial", ID.ToString());
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}

	/// <summary>
	/// Default label text until PriceInApp receives a price for "unlockAll".
	/// </summary>
	string unlockAllPrice = "4.99$";
	public void PriceInApp(string message)
	{
		// Expects "productId#price", so "unlockAll#2.99$" stores "2.99$" and other product IDs
		// leave the price unchanged. Split always returns at least one element, and a bare
		// "unlockAll" without '#' throws on splitted[1].
		string[] splitted = message.Split(new string[] { "#" }, System.StringSplitOptions.None);
		if (splitted.Length > 0)
		{
			if (splitted[0] == "unlockAll")
			{
				unlockAllPrice = splitted[1];
			}
		}

		// Runs even when the price did not change, so it also refreshes the label with the stored
		// value.
		SetPriceInAppText();
	}

	public void SetPriceInAppText()
	{
		
		// If the holder is missing or inactive, nothing is updated, and the stored price is
		// applied on a later call.
		GameObject inAppHolder = GameObject.Find("IN App Holder IOS");
		

		if (inAppHolder)
		{
			// Walks a fixed child path down to the first child's TextMesh; a missing object along
			// the path throws NullReferenceException.
			inAppHolder.transform.Find("Ios Inapp1").Find("In app kartice_7").GetChild(0).GetComponent<TextMesh>().text = unlockAllPrice;
			inAppHolder.transform.Find("Ios Inapp1").Find("In app kartice_7").GetChild(0).GetComponent<TextMesh>().AdjustFontSize(true, true);
		}
	}

	public void InAppPurchased(string message)
	{

		Debug.Log("InAppPurchased: " + message);

		// The Restore button is hidden only once both purchases are recorded: this branch checks
		// the saved RemoveAds key, and the RemoveAds branch checks MyPlayer.isUnlockAll.
		if (message == "unlockAll")
		{

			MyPlayer.SetUpUnlockAll();
			if (PlayerPrefs.HasKey("RemoveAds"))
			{
				if (GameObject.Find("Dugme Restore") != null)
				{
					GameObject.Find("Dugme Restore").SetActive(false);
				}
			}
		}
		else if (message == "RemoveAds")
		{
			{
				// Saved in PlayerPrefs so that the unlockAll branch, and later runs, can see that
				// ads were removed.
				PlayerPrefs.SetInt("RemoveAds", 1);

				ZenvirixCMSBinding.sendMessage("removeADs");

				
				HideBanner();
				// The RemoveAds button is hidden only while "MENI prvi" is active, and Restore is
				// hidden only inside that same path.
				if (GameObject.Find("MENI prvi") != null)
				{
					if (GameObject.Find("Dugme RemoveAds") != null)
					{
						GameObject.Find("Dugme RemoveAds").SetActive(false);
						if (MyPlayer.isUnlockAll && GameObject.Find("Dugme Restore") != null)
						{
							GameObject.Find("Dugme Restore").SetActive(false);
						}
					}
				}
			}
		}
	}

	public static ZenvirixCMS Instance {
		get {
			// Looked up with FindObjectOfType and cached. It returns null while no active instance
			// exists, and the search repeats on later accesses until one is found.
			if(instance == null) {
				instance = FindObjectOfType(typeof(ZenvirixCMS)) as ZenvirixCMS;
			}

			return instance;
		}
	}

	public bool transferObjectsBetweenScenes = true;
	[System.ObsoleteAttribute]
	void ReturnedValueFromServer(string msg)
	{
		// The field order here is "value#option#field", the reverse of ValueFromServer's
		// "option#field#value".
		string[] parts = msg.Split('#');
		string vrednost = parts[0];
		string optionID = parts[1];
		string fieldID = parts[2];

		// Only option "10" with field "83" or "102", and option "12" with field "100", set a
		// status text; other combinations change nothing.
		switch (optionID)
		{
			case "10":
				switch (fieldID)
				{
					case "83":
						statusText = "Procitana vrednost 1 sa servera je: " + vrednost + " , za optionID: " + optionID + " , za fieldID: " + fieldID;
						break;
					case "102":
						statusText = "Procitana vrednost 2 sa servera je: " + vrednost + " , za optionID: " + optionID + " , za fieldID: " + fieldID;
						break;
				}
				break;
			case "12":
				switch (fieldID)
				{
					case "100":
						statusText = vrednost + " , optionID: " + optionID + " , fieldID: " + fieldID;
						break;
				}
				break;
			
		}


	}

	[System.ObsoleteAttribute]
	private void VideoADAlert(string message)
	{
		// Maps each status word to a status text and logs it; an unknown word logs the previous
		// text.
		switch(message)
		{
		case "Ready":
			statusText="VIDEO IS READY";
			break;
		case "NotReady":
			statusText="VIDEO IS NOT READY";
			statusText = "Video nije dostupan";
			break;
		case "Started":
			statusText="VIDEO AD STARTED";
			break;
		case "Ended":
			statusText="VIDEO AD ENDED";
			break;
		case "Reward":
			statusText="Dobio si nagradu od XXX coin-a";
			break;
		}
		Logger(statusText);
	}

	[System.ObsoleteAttribute]
	private void InterstitialStatus(string fullMessage){
		// Expects "status#id"; a message without '#' throws on parts[1].
		string[] parts = fullMessage.Split('#');
		string status = parts[0];
		string id = parts[1];

		switch(status)
		{
		case "Ready":
			statusText="Interstitial sa ID-jem: "+id+" je dostupan";
			break;
		case "NotReady":
			statusText="Interstitial sa ID-jem: "+id+" nije dostupan";
			break;
		}
		Logger(statusText);
	}
}
