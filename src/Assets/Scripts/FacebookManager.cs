/*
 * Keeps one persistent instance that initializes the Facebook SDK, tracks login state in the
 * static Ulogovan flag, and drives the login popup, coin rewards and UI text from the SDK
 * callbacks. Login, sharing and page opening all end in LoginCallback. It reads the static isLogin
 * and isOpenPage flags to decide whether a successful login should go on into OpenPage or
 * SharePost. Sharing first queries the granted permissions, then either uploads the current photo
 * or requests publish_actions, at most once until isAlreadyCallGetPermisson is reset. Opening the
 * page saves pending data to PlayerPrefs, and when the app resumes from pause, CheckLikes pays the
 * reward once for each stranica value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
using Facebook.Unity;
using UnityEngine;

public class FacebookManager : MonoBehaviour
{
	private void Awake()
	{
		// The object survives scene loads. A copy created by a later scene finds more than one
		// object of this type and destroys itself before reaching FB.Init, so init runs once.
		DontDestroyOnLoad(base.gameObject);
		if (FindObjectsOfType(base.GetType()).Length > 1)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		Parser.readXMLShopItems();
		FB.Init(new InitDelegate(this.OnInitComplete), new HideUnityDelegate(this.OnHideUnity), null);
		// FB.Init completes asynchronously, so the state read here can be stale; OnInitComplete
		// overwrites Ulogovan once the SDK is ready.
		if (FB.IsLoggedIn)
		{
			FacebookManager.Ulogovan = true;
			Debug.Log("Ulogovan: " + FacebookManager.Ulogovan);
		}
		else
		{
			FacebookManager.Ulogovan = false;
			Debug.Log("Ulogovan: " + FacebookManager.Ulogovan);
		}
		// systemMemorySize is in megabytes. Below 650, masterTextureLimit 1 makes every texture
		// use its next smaller mipmap, halving each dimension.
		if (SystemInfo.systemMemorySize < 650)
		{
			QualitySettings.masterTextureLimit = 1;
		}
	}

	private void Start()
	{
		this.SetLoginButtonText(FacebookManager.Ulogovan);
	}

	/// <summary>
	/// Shows the log-out label only when the SDK reports a session and the caller also passes true;
	/// otherwise it shows the log-in label. It does nothing unless "MENI prvi" is in the scene, and
	/// it then needs the LanguageManager object and the "Dugme Back" child to exist.
	/// </summary>
	public void SetLoginButtonText(bool isLoginTemp)
	{
		GameObject meniPrvi = GameObject.Find("MENI prvi");
		if (meniPrvi != null)
		{
			if (FB.IsLoggedIn && isLoginTemp)
			{
				LanguageManager.logInStatus = LanguageManager.logOut;
			}
			else
			{
				LanguageManager.logInStatus = LanguageManager.logIn;
			}
			GameObject.Find("LanguageManager").GetComponent<LanguageManager>().SetLogInOut(meniPrvi.transform.Find("Dugme Back").GetChild(0).gameObject);
		}
	}

	/// <summary>
	/// A non-null button replaces the remembered one, and null reuses it, as CheckLikes does. Once
	/// the LikeStranica key exists the button stays hidden whatever flag says; that is the key
	/// CheckLikes writes while stranica is "Stranica".
	/// </summary>
	public void SetActiveLikeFacebook(GameObject likeButton, bool flag)
	{
		if (likeButton != null)
		{
			this.likeFacebook = likeButton;
		}
		if (this.likeFacebook != null)
		{
			if (PlayerPrefs.HasKey("LikeStranica"))
			{
				this.likeFacebook.SetActive(false);
			}
			else
			{
				this.likeFacebook.SetActive(flag);
			}
		}
	}

	/// <summary>
	/// Replays a login that AutoLogin asked for before init finished. It offers the popup only to
	/// logged-out players who have not yet received the LogInPrice reward.
	/// </summary>
	private void OnInitComplete()
	{
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		this.isInit = true;
		FacebookManager.Ulogovan = FB.IsLoggedIn;
		this.SetLoginButtonText(FacebookManager.Ulogovan);
		if (this.callLogin)
		{
			this.UserLogin();
		}
		if (!FB.IsLoggedIn && !PlayerPrefs.HasKey("LogInPrice"))
		{
			this.ShowLogInPopUp();
		}
	}

	private void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game showing? " + isGameShown);
	}

	/// <summary>
	/// Asks only for the email read permission. The result always goes to LoginCallback, whose path
	/// depends on the isLogin and isOpenPage values the caller set.
	/// </summary>
	public void FacebookLogin()
	{
		this.permissions = new string[]
		{
			"email"
		};
		FB.LogInWithReadPermissions(this.permissions, new FacebookDelegate<ILoginResult>(this.LoginCallback));
	}

	/// <summary>
	/// Before init, callLogin defers the login until OnInitComplete.
	/// </summary>
	public void AutoLogin()
	{
		if (this.isInit)
		{
			this.UserLogin();
		}
		else
		{
			this.callLogin = true;
		}
	}

	/// <summary>
	/// The 200 coin bonus is paid once per install, because LogInPrice is written and saved right
	/// after it. The same key also stops OnInitComplete and LoginCallback from showing the login
	/// popup again.
	/// </summary>
	public void SetLogedIn()
	{
		this.SetLoginButtonText(true);
		// Invoke finds UpdateDataToParse by its name string, three seconds later.
		base.Invoke("UpdateDataToParse", 3f);
		Debug.Log("Login successfull");
		GameObject.Find("PopupAlert").GetComponent<AlertMessage>().SetAlertText(LanguageManager.loginSuccesufull);
		this.HideLogInPopUp();
		if (!PlayerPrefs.HasKey("LogInPrice"))
		{
			MyPlayer.AddMoney(200);
			PlayerPrefs.SetInt("LogInPrice", 1);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// isLogin marks a plain login, so LoginCallback does not go on into sharing or page opening.
	/// </summary>
	public void UserLogin()
	{
		FacebookManager.isLogin = true;
		this.FacebookLogin();
	}

	public void UserLogOut()
	{
		FB.LogOut();
		this.SetLoginButtonText(false);
	}

	/// <summary>
	/// An error shows an alert. No session means the user cancelled, and the popup returns only for
	/// a cancelled share or page flow while LogInPrice is unclaimed. On success, unless isLogin is
	/// set, it resumes OpenPage when isOpenPage is true and SharePost otherwise. Publish permission
	/// requests from SharePost also land here, so a grant loops back into SharePost and then
	/// uploads.
	/// </summary>
	public void LoginCallback(ILoginResult result)
	{
		Debug.Log("LoginCallback");
		if (result.Error != null)
		{
			Debug.Log("Login error: " + result.Error.ToString());
			GameObject.Find("PopupAlert").GetComponent<AlertMessage>().SetAlertText(LanguageManager.loginError);
		}
		else if (!FB.IsLoggedIn)
		{
			Debug.Log("Login canceled by user");
			if (!FacebookManager.isLogin && !PlayerPrefs.HasKey("LogInPrice"))
			{
				this.ShowLogInPopUp();
			}
		}
		else
		{
			this.SetLogedIn();
			if (!FacebookManager.isLogin)
			{
				if (FacebookManager.isOpenPage)
				{
					this.OpenPage();
				}
				else
				{
					this.SharePost();
				}
			}
		}
	}

	private void UpdateDataToParse()
	{
		Debug.Log("UpdateDataToParse()");
	}

	/// <summary>
	/// Encodes the texture under PHOTO MODE SHARE/Photo_0 as PNG and posts it to me/photos, with
	/// the TextEditor "New Text" string as the message. If that material has no Texture2D it only
	/// logs and returns.
	/// </summary>
	private void UploadPhotoOnFacebook()
	{
		Transform photoModeShare = GameObject.Find("PHOTO MODE SHARE").transform;
		Texture2D texture2D = photoModeShare.Find("Photo_0").GetChild(0).GetComponent<Renderer>().material.mainTexture as Texture2D;
		byte[] png = (texture2D != null) ? texture2D.EncodeToPNG() : null;
		if (texture2D == null)
		{
			Debug.Log("Textura je prazna");
			return;
		}
		else
		{
			Debug.Log("Textura je :" + png.Length);
		}
		WWWForm wwwform = new WWWForm();
		wwwform.AddBinaryData("photo", png, "screenshoot.png");
		wwwform.AddField("message", GameObject.Find("TextEditor").transform.Find("New Text").GetComponent<TextMesh>().text);
		FB.API("me/photos", HttpMethod.POST, new FacebookDelegate<IGraphResult>(this.PhotoCallback), wwwform);
		base.StartCoroutine("PokreniTockic");
		Debug.Log("UploadPhotoOnFacebook " + GameObject.Find("TextEditor").transform.Find("New Text").GetComponent<TextMesh>().text);
	}

	/// <summary>
	/// Waits one frame, then starts the loading spin animation; PhotoCallback resets it.
	/// </summary>
	private IEnumerator PokreniTockic()
	{
		yield return null;
		GameObject.Find("FacebookHolder").transform.Find("Loading odvojen").GetComponent<Animation>().PlayFromStart("Loading vrti dolazi");
		yield break;
	}

	/// <summary>
	/// Whatever the result, the loading animation is set back to its start, ending the spinner that
	/// UploadPhotoOnFacebook started.
	/// </summary>
	private void PhotoCallback(IGraphResult result)
	{
		if (result.Error == null)
		{
			GameObject.Find("PopupAlert").GetComponent<AlertMessage>().SetAlertText(LanguageManager.postImage);
		}
		else
		{
			Debug.Log("result.Error: " + result.Error.ToString());
			GameObject.Find("PopupAlert").GetComponent<AlertMessage>().SetAlertText(LanguageManager.postError);
		}
		GameObject.Find("FacebookHolder").transform.Find("Loading odvojen").GetComponent<Animation>().SetOnStart("Loading vrti dolazi");
		Debug.Log("PhotoCallback : " + result.ToString());
	}

	/// <summary>
	/// Clears isLogin and isOpenPage so that a login started from here comes back into SharePost.
	/// The permission check uploads when publish_actions is granted and asks for it when it is
	/// missing or declined. If the guard is already set, it resets the guard instead of asking
	/// again, so the user is not prompted in a loop.
	/// </summary>
	public void SharePost()
	{
		FacebookManager.isOpenPage = false;
		FacebookManager.isLogin = false;
		if (FB.IsLoggedIn)
		{
			FB.API("/me/permissions", HttpMethod.GET, delegate(IGraphResult response)
			{
				Debug.Log(response.ToString());
				if (response.Error != null)
				{
					GameObject.Find("PopupAlert").GetComponent<AlertMessage>().SetAlertText(LanguageManager.postError);
					return;
				}
				// The raw result must hold a "data" list of objects with "permission" and "status"
				// strings; only the publish_actions entry decides the outcome.
				Dictionary<string, object> responseData = Json.Deserialize(response.RawResult) as Dictionary<string, object>;
				bool publishNotListed = true;
				foreach (object obj in (List<object>)responseData["data"])
				{
					Dictionary<string, object> dictionary = (Dictionary<string, object>)obj;
					if (dictionary["permission"].ToString() == "publish_actions")
					{
						if (dictionary["status"].ToString() == "granted")
						{
							this.isAlreadyCallGetPermisson = false;
							this.UploadPhotoOnFacebook();
						}
						else if (!this.isAlreadyCallGetPermisson)
						{
							this.isAlreadyCallGetPermisson = true;
							this.permissions = new string[]
							{
								"publish_actions"
							};
							FB.LogInWithPublishPermissions(this.permissions, new FacebookDelegate<ILoginResult>(this.LoginCallback));
						}
						else
						{
							this.isAlreadyCallGetPermisson = false;
						}
						publishNotListed = false;
						break;
					}
				}
				if (publishNotListed && !this.isAlreadyCallGetPermisson)
				{
					this.isAlreadyCallGetPermisson = true;
					this.permissions = new string[]
					{
						"publish_actions"
					};
					FB.LogInWithPublishPermissions(this.permissions, new FacebookDelegate<ILoginResult>(this.LoginCallback));
				}
				else if (publishNotListed)
				{
					this.isAlreadyCallGetPermisson = false;
				}
			}, null);
		}
		else
		{
			this.FacebookLogin();
		}
	}

	/// <summary>
	/// Saves the current nagrada, IDstranice and stranica to PlayerPrefs, then sets the statics to
	/// this page's values: stranica "Stranica" and nagrada 120. Setting otisaoDaLajkuje makes the
	/// next resume from pause run CheckLikes.
	/// </summary>
	public void OpenPage()
	{
		FacebookManager.isOpenPage = true;
		FacebookManager.isLogin = false;
		if (FB.IsLoggedIn)
		{
			FacebookManager.otisaoDaLajkuje = true;
			PlayerPrefs.SetInt("otisaoDaLajkuje", FacebookManager.nagrada);
			PlayerPrefs.SetString("IDstranice", FacebookManager.IDstranice);
			PlayerPrefs.SetString("stranica", FacebookManager.stranica);
			PlayerPrefs.Save();
			FacebookManager.stranica = "Stranica";
			FacebookManager.IDstranice = "FACEBOOK_PAGE_ID";
			FacebookManager.nagrada = 120;
			base.StartCoroutine(this.otvaranjeStranice("https://www.facebook.com/pages/Example-Games/FACEBOOK_PAGE_ID"));
		}
		else
		{
			this.FacebookLogin();
		}
	}

	private IEnumerator otvaranjeStranice(string url)
	{
		this.leftApp = false;
		Application.OpenURL("fb://page/" + FacebookManager.IDstranice);
		Debug.Log("poceo da otvara");
		this.timeToShowNextElement = DateTime.Now.AddSeconds(1.0);
		while (DateTime.Now < this.timeToShowNextElement)
		{
			yield return null;
		}
		if (this.leftApp)
		{
			this.leftApp = false;
			Debug.Log("ima facebook aplikaciju trebalo bi");
		}
		else
		{
			Application.OpenURL(url);
			Debug.Log("nema facebook aplikaciju izgleda, otvara url");
		}
		yield break;
	}

	/// <summary>
	/// A pause sets leftApp for otvaranjeStranice's check. A resume while otisaoDaLajkuje is set
	/// runs CheckLikes.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)
		{
			Debug.Log("Dodjo od pauzu");
			if (FacebookManager.otisaoDaLajkuje)
			{
				this.CheckLikes();
			}
		}
		else
		{
			this.leftApp = true;
			if (FacebookManager.otisaoDaLajkuje)
			{
				Debug.Log("Trenutno lajkuje...");
			}
		}
	}

	/// <summary>
	/// Pays nagrada only once for each stranica value; after OpenPage that key is LikeStranica. The
	/// key is saved before the coins are added, and later calls only log. It also deletes the
	/// pending keys OpenPage saved and hides the like button.
	/// </summary>
	public void CheckLikes()
	{
		if (!PlayerPrefs.HasKey("Like" + FacebookManager.stranica))
		{
			Debug.Log("STVARNO LAJKOVAO, TREBA DA SE ISPOSHTUJE!");
			if (PlayerPrefs.HasKey("otisaoDaLajkuje"))
			{
				PlayerPrefs.DeleteKey("otisaoDaLajkuje");
				PlayerPrefs.DeleteKey("IDstranice");
				PlayerPrefs.DeleteKey("stranica");
			}
			PlayerPrefs.SetInt("Like" + FacebookManager.stranica, 1);
			PlayerPrefs.Save();
			this.SetActiveLikeFacebook(null, false);
			MyPlayer.AddMoney(FacebookManager.nagrada);
		}
		else
		{
			Debug.Log("Vec lajkovao, ne moze 100 puta");
		}
	}

	/// <summary>
	/// Runs only while logged in. "medium" and "large" choose their own product page suffix, and
	/// any other value uses the default. The request id is a random number from 151111 to 999998,
	/// because the int Range excludes its maximum. ProductDialogResult only logs the outcome.
	/// </summary>
	public void BuyInApp(string what)
	{
		if (FB.IsLoggedIn)
		{
			int num = 140000;
			string text = "14000";
			this.buyWhat = what;
			if (what == "medium")
			{
				num = 2500;
				text = "2000";
			}
			else if (what == "large")
			{
				num = 6000;
				text = "6000";
			}
			Debug.Log("Usao u product dialog " + num);
			Debug.Log("URL: https://payments.example/coins" + text + ".html");
			FB.Canvas.Pay("https://payments.example/coins" + text + ".html", "purchaseitem", 1, new int?(1), new int?(1), UnityEngine.Random.Range(151111, 999999).ToString(), null, null, new FacebookDelegate<IPayResult>(this.ProductDialogResult));
		}
	}

	private void ProductDialogResult(IPayResult result)
	{
		Debug.Log("izaso u product dialog: " + result.Error + "$$" + result.ToString());
	}

	/// <summary>
	/// After five seconds, lowers i by one without going below zero.
	/// </summary>
	private IEnumerator CheckNewInApps()
	{
		yield return new WaitForSeconds(5f);
		if (this.i > 0)
		{
			this.i--;
		}
		yield break;
	}

	/// <summary>
	/// StopCoroutine by name stops only a CheckNewInApps started by name. New coins are added;
	/// otherwise the check starts again.
	/// </summary>
	public void Parse_NewInApps(bool isNewInApps, int coins)
	{
		base.StopCoroutine("CheckNewInApps");
		if (isNewInApps)
		{
			MyPlayer.AddMoney(coins);
		}
		else
		{
			base.StartCoroutine("CheckNewInApps");
		}
	}

	/// <summary>
	/// The popup's position depends on whether the MENI prvi menu exists; it then plays the reset
	/// clip from its start.
	/// </summary>
	public void ShowLogInPopUp()
	{
		Transform popup = GameObject.Find("Popup  Log in").transform;
		if (GameObject.Find("MENI prvi") != null)
		{
			popup.localPosition = new Vector3(-108.92f, 1.252f, 18.944f);
		}
		else
		{
			popup.localPosition = new Vector3(-167.026f, 1.252f, 6.944f);
		}
		popup.GetComponent<Animation>().PlayFromStart("Popup reset");
	}

	/// <summary>
	/// Moves the popup to its hidden position and plays the same clip from its end.
	/// </summary>
	public void HideLogInPopUp()
	{
		Transform popup = GameObject.Find("Popup  Log in").transform;
		popup.localPosition = new Vector3(-108.92f, 19.1f, 27.22f);
		popup.GetComponent<Animation>().PlayFromEnd("Popup reset");
	}

	/// <summary>
	/// Shared login state, set in Awake and OnInitComplete.
	/// </summary>
	public static bool Ulogovan = false;

	public static string stranica = string.Empty;

	private static bool otisaoDaLajkuje = false;

	public static string IDstranice = string.Empty;

	private static bool lajkovao = false;

	/// <summary>
	/// Coins that CheckLikes pays; OpenPage sets it to 120.
	/// </summary>
	private static int nagrada = 0;

	public static string lokacijaProvere = "Shop";

	/// <summary>
	/// True for a plain login and false when SharePost or OpenPage started it; read by
	/// LoginCallback.
	/// </summary>
	private static bool isLogin = false;

	private IEnumerable<string> permissions = new string[0];

	private bool isInit;

	private string buyWhat = string.Empty;

	private int i = 1;

	private DateTime timeToShowNextElement;

	/// <summary>
	/// Set by a pause, read and cleared by otvaranjeStranice.
	/// </summary>
	private bool leftApp;

	private GameObject likeFacebook;

	/// <summary>
	/// Set by AutoLogin before init; OnInitComplete then calls UserLogin.
	/// </summary>
	private bool callLogin;

	/// <summary>
	/// Tells LoginCallback to resume OpenPage instead of SharePost.
	/// </summary>
	private static bool isOpenPage;

	/// <summary>
	/// Limits SharePost to one publish_actions request until the next pass resets it.
	/// </summary>
	private bool isAlreadyCallGetPermisson;
}
