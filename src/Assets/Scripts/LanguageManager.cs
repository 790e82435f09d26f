/*
 * Keeps the game's UI text in the chosen language. A single persistent instance reads the saved
 * language code from PlayerPrefs and loads the matching XML from Resources into static string
 * fields. It then writes those strings into TextMesh objects found by name, with a font picked per
 * language. Two dictionaries built in Awake map flag buttons to language codes; choosing a flag
 * saves the code, reloads the strings and relabels the menu, passing some labels to
 * FacebookManager, LoadKarticeManager and ShopKarticeManager. The public setters all read the same
 * static strings, which match the chosen code only after RefreshTexts has run, and the class also
 * slides the language panel open and shut.
 */
using System.Linq;
using System.Xml.Linq;
using ArabicSupport;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;


public class LanguageManager : MonoBehaviour
{
	/// <summary>
	/// The language code in use, such as "_eng". It forms the end of the Resources path in
	/// RefreshTexts and is what GetFont matches against, and it is set at startup from PlayerPrefs.
	/// </summary>
	public static string chosenLanguage="_eng";
	/// <summary>
	/// Codes whose text is drawn with fallBackFont. GetFont tests this with string.Contains, which
	/// is a substring match: "_ru" is found, while "_de" is not and so gets regularFont. A new code
	/// must not appear by accident inside this string.
	/// </summary>
	public static string badLanguages="_rs_ru_zh_jp_el_ar_pl_tr";
	/// <summary>
	/// The same substring test, checked only after badLanguages fails; a match selects koreanFont.
	/// </summary>
	public static string badLanguages2="_ko";
	/// <summary>
	/// Serialized font fields; GetFont chooses among regularFont, fallBackFont and koreanFont.
	/// </summary>
	public Font regularFont;
	public Font fallBackFont;
	public Font ludFont;
	public Font koreanFont;
	/// <summary>
	/// Maps a flag button's object name to its language code, for example "Izabrana zastava18" to
	/// "_eng".
	/// </summary>
	public static Dictionary<string,string> dicDugmeJezik;

	/// <summary>
	/// The reverse of dicDugmeJezik, from code to button name. Start uses it to find the flag whose
	/// sprite shows the current choice.
	/// </summary>
	public static Dictionary<string,string> dicJezikDugme;

	//SCENA MENI i FARBANJE
	public static string newText="NEW";
	/// <summary>
	/// Each string starts with its English text and is overwritten by position in RefreshTexts.
	/// These defaults remain whenever the XML file is missing or ends early.
	/// </summary>
	public static string loadDesign="LOAD DESIGN";
	public static string logIn="LOG IN";
	public static string removeAds="REMOVE ADS";
	public static string restore="RESTORE";

	//CUVANJE
	public static string load="LOAD";
	public static string delete="DELETE";
	public static string mainMenu="MAIN MENU";
	public static string popUpShape="THIS WILL RESET YOUR DESIGN";

	//FARBANJE RADNA TRAKA
	public static string reset="RESET";
	public static string undo="UNDO";
	public static string resetAll="RESET ALL";
	public static string copy="COPY";
	public static string change="CHANGE";
	public static string place="PLACE";
	public static string polishes="POLISHES";
	public static string rhinestones="RHINESTONES";
	public static string stickers="STICKERS";
	public static string rings="RINGS";
	public static string buy="BUY ?";

	public static string poses="POSES";
	public static string background="BACKGROUNDS";

	//FARBANJE KARTICE NOKTE
	public static string finish="FINISH";
	public static string share="SHARE";
	public static string popUpFinish="DO YOU WANT TO SAVE THE DESIGN?";
	public static string shareText="Look at the fabulous nail designs I've made! What do you think of them?";
	public static string watchVideo="WATCH VIDEO";
	public static string downloadInstall="DOWNLOAD/INSTALL";
	public static string invite="INVITE";
	public static string visitPage="VISIT PAGE";
	public static string day="DAY";
	public static string dailyAwards="DAILY AWARDS";

	//BACK and SETTINGS
	public static string back="BACK";
	public static string settings="SETTINGS";
	public static string logOut="LOG OUT";
	public static string soundOn="SOUND ON";
	public static string soundOff="SOUND OFF";
	public static string rate="RATE";

	//offline online
	public static string loginSuccesufull="Login successfull";
	public static string loginError="Login Error";
	public static string postImage="Image Posted!";
	public static string postError="Post Error!";
	/// <summary>
	/// Copies the default login text when the class initializes. RefreshTexts never reassigns it,
	/// so SetLogInOut shows whatever was last written to it.
	/// </summary>
	public static string logInStatus=logIn;
	public static string noVideoAvailable="No Video Available!";
	public static string fortumo="Pay By Mobile";
	public static string unlockAll="UNLOCK ALL";

	public static bool hasWhiteSpaces=true;

	/// <summary>
	/// True while the language panel is open; openLanguages and closeLanguages read it to choose
	/// the direction of the panel animation.
	/// </summary>
	public static bool languageActive=false;

	GameObject lang_freeCoins;
	GameObject lang_freeCoins_InApp0;
	GameObject lang_freeCoins_InApp1;
	GameObject lang_freeCoins_InApp2;
	GameObject lang_freeCoins_InApp3;
	GameObject lang_freeCoins_InApp4;
	GameObject lang_freeCoins_InApp5;
	GameObject lang_play;
	GameObject lang_removeAds;
	GameObject lang_restore;
	GameObject lang_collect;
	GameObject lang_newStr;
	GameObject lang_greatNewItems;
	GameObject lang_moreItems;
	GameObject lang_coming;
	GameObject lang_share;
	GameObject lang_imageSaved;
	GameObject lang_newItemRecived;
	GameObject lang_allItemsSake;
	GameObject lang_dailyRewards;
	GameObject lang_logIn;
	GameObject lang_logOut;

	Vector3 scaleSave;

	


	void Awake(){

		// Both lookup tables are static and rebuilt on every Awake, including for a duplicate
		// instance that is about to be destroyed; the contents are the same each time.
		dicDugmeJezik=new Dictionary<string, string>();
		
		dicDugmeJezik.Add("Izabrana zastava1","_tr");
		dicDugmeJezik.Add("Izabrana zastava2","_ru");
		dicDugmeJezik.Add("Izabrana zastava3","_el");
		dicDugmeJezik.Add("Izabrana zastava4","_ko");
		dicDugmeJezik.Add("Izabrana zastava5","_ms");
		dicDugmeJezik.Add("Izabrana zastava6","_pt");
		dicDugmeJezik.Add("Izabrana zastava7","_zh");
		dicDugmeJezik.Add("Izabrana zastava8","_de");
		dicDugmeJezik.Add("Izabrana zastava9","_fr");
		dicDugmeJezik.Add("Izabrana zastava10","_jp");
		dicDugmeJezik.Add("Izabrana zastava11","_usa");
		dicDugmeJezik.Add("Izabrana zastava12","_pl");
		dicDugmeJezik.Add("Izabrana zastava13","_se");
		dicDugmeJezik.Add("Izabrana zastava14","_rs");
		dicDugmeJezik.Add("Izabrana zastava15","_es");
		dicDugmeJezik.Add("Izabrana zastava16","_ita");
		dicDugmeJezik.Add("Izabrana zastava17","_ar");
		dicDugmeJezik.Add("Izabrana zastava18","_eng");
		dicDugmeJezik.Add("Izabrana zastava19","_id");

		dicJezikDugme=new Dictionary<string, string>();
		// Builds the reverse map. Dictionary.Add throws on a repeated key, so every language code
		// above must stay unique.
		foreach(string key in dicDugmeJezik.Keys){

			dicJezikDugme.Add(dicDugmeJezik[key],key);
			
		}



		transform.name="LanguageManager";
		// Keeps this object across scene loads. If a LanguageManager already exists, the count
		// below is 2 and this newer copy destroys itself, leaving one.
		DontDestroyOnLoad(gameObject);

		if(FindObjectsOfType(GetType()).Length>1)
		{
			Destroy(gameObject);
		}

	}

	void Start()
	{

		// The key "choosenLanguage" must match the one written in setChangeLanguageSceneMenu; when
		// nothing is saved, English is used.
		if(PlayerPrefs.HasKey("choosenLanguage")){


			chosenLanguage = PlayerPrefs.GetString("choosenLanguage");
		}
		else{

			// Default language is English!

			
			chosenLanguage="_eng";


		}

		// Saves the code again, loads its strings and relabels the menu scene.
		setChangeLanguageSceneMenu(chosenLanguage);



		// Copies the sprite of the flag button for the current code onto the "Izabrana zastava"
		// object; for "_eng" that is the object named "Izabrana zastava18". A code with no entry
		// in dicJezikDugme throws KeyNotFoundException here.
		GameObject.Find("Izabrana zastava").GetComponent<SpriteRenderer>().sprite=GameObject.Find(dicJezikDugme[chosenLanguage]).GetComponent<SpriteRenderer>().sprite;


	}
	
	/// <summary>
	/// Because the object persists, Unity runs Start only once. When scene 0 loads again, this
	/// reruns Start so the new scene's menu objects receive the saved language.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		if(level==0)
		{
			Start();
		}
		
	}



	/// <summary>
	/// Picks the font for chosenLanguage: fallBackFont for codes in badLanguages, koreanFont for
	/// "_ko", and regularFont for the rest, such as "_fr".
	/// </summary>
	Font GetFont(){




		Font aFont=regularFont;
		
		if(badLanguages.Contains(chosenLanguage)){
			
			aFont=fallBackFont;
		}
		else if(badLanguages2.Contains(chosenLanguage)){

			aFont=koreanFont;
		}

		return aFont;

	}
	/// <summary>
	/// Shared path for labelling one TextMesh. The font and its material are set together so the
	/// renderer draws with that font's texture, and the character size is fixed at 0.01.
	/// TextMeshExtensions.AdjustFontSize is called last, once font, size and text are all in place.
	/// The object needs both a TextMesh and a Renderer.
	/// </summary>
	public void SetTextMesh(GameObject tempText,string text){

		Font aFont=GetFont();

		
		float characterSize=0.01f;
		tempText.GetComponent<TextMesh>().font = aFont;
		tempText.GetComponent<Renderer>().material = aFont.material;
		tempText.GetComponent<TextMesh>().characterSize = characterSize;
		
		tempText.GetComponent<TextMesh>().text = text;
		TextMeshExtensions.AdjustFontSize(tempText.GetComponent<TextMesh>(), true,true);
		
		
		
	}

	/// <summary>
	/// Takes a flag button's object name, for example "Izabrana zastava9", which gives "_fr". A
	/// name not in dicDugmeJezik throws KeyNotFoundException.
	/// </summary>
	public void SetLanguageFromMainInterfejs(string name){

		setChangeLanguageSceneMenu(dicDugmeJezik[name]);
	}
	

	/// <summary>
	/// Main language switch for the menu scene. The code is saved and stored in chosenLanguage
	/// before RefreshTexts and GetFont run, because both read it. Every object below is found by
	/// name, and GameObject.Find returns null for missing or inactive objects. A
	/// NullReferenceException would then stop the update partway, so this needs the menu scene
	/// loaded with these objects active.
	/// </summary>
	public void setChangeLanguageSceneMenu(string name)
	{



		//postavke poziva u zavisnosti od usvojenog jezika !!!
		
		// SACUVATI IZABRANI JEZIK U PLAYERPREFS!!!
		
		


		PlayerPrefs.SetString("choosenLanguage", name);
		PlayerPrefs.Save();
		chosenLanguage=name;
		RefreshTexts();

		Font aFont=GetFont();

		float characterSize=0.01f;
	

		GameObject tempText;

		tempText = GameObject.Find("Dugme Back").transform.Find("New Text").gameObject;
		// The login button label is left to FacebookManager, called with true.
		GameObject.Find("Server").GetComponent<FacebookManager>().SetLoginButtonText(true);

		// The sound button text depends on the current sound state, so it goes through SetSoundOn.
		tempText = GameObject.Find("Dugme Sound").transform.Find("New Text").gameObject;
		SetSoundOn(tempText);


	

		// The next five blocks repeat SetTextMesh's steps inline for the New, Load, back, Rate and
		// login popup labels.
		tempText = GameObject.Find("Dugme New").transform.Find("New Text").gameObject;
		tempText.GetComponent<TextMesh> ().font = aFont;
		tempText.GetComponent<Renderer>().material = aFont.material;
		tempText.GetComponent<TextMesh> ().characterSize = characterSize;
		tempText.GetComponent<TextMesh>().text = newText;
		TextMeshExtensions.AdjustFontSize(tempText.GetComponent<TextMesh>(), true,true);

		
		tempText = GameObject.Find("Dugme Load").transform.Find("New Text").gameObject;
		tempText.GetComponent<TextMesh> ().font = aFont;
		tempText.GetComponent<Renderer>().material = aFont.material;
		tempText.GetComponent<TextMesh> ().characterSize = characterSize;
		tempText.GetComponent<TextMesh>().text = load;
		TextMeshExtensions.AdjustFontSize(tempText.GetComponent<TextMesh>(), true,true);


		tempText = GameObject.Find("BackToMain").transform.Find("New Text").gameObject;
		tempText.GetComponent<TextMesh> ().font = aFont;
		tempText.GetComponent<Renderer>().material = aFont.material;
		tempText.GetComponent<TextMesh> ().characterSize = characterSize;
		tempText.GetComponent<TextMesh>().text = back;
		TextMeshExtensions.AdjustFontSize(tempText.GetComponent<TextMesh>(), true,true);


		tempText = GameObject.Find("Dugme Rate").transform.Find("New Text").gameObject;
		tempText.GetComponent<TextMesh> ().font = aFont;
		tempText.GetComponent<Renderer>().material = aFont.material;
		tempText.GetComponent<TextMesh> ().characterSize = characterSize;
		tempText.GetComponent<TextMesh>().text = rate;
		TextMeshExtensions.AdjustFontSize(tempText.GetComponent<TextMesh>(), true,true);



		tempText = GameObject.Find("Popup  Log in").transform.Find("New Text").gameObject;
		tempText.GetComponent<TextMesh> ().font = aFont;
		tempText.GetComponent<Renderer>().material = aFont.material;
		tempText.GetComponent<TextMesh> ().characterSize = characterSize;
		tempText.GetComponent<TextMesh>().text = logIn;
		TextMeshExtensions.AdjustFontSize(tempText.GetComponent<TextMesh>(), true,true);


		tempText = GameObject.Find("Dugme inventori").transform.Find("New Text").gameObject;
		// Passing false selects the settings label rather than back.
		SetSettings(tempText,false);


		// Album entries are relabelled by LoadKarticeManager itself.
		GameObject.Find("Load Album").GetComponent<LoadKarticeManager>().SetLanguage();
		
	}

	/// <summary>
	/// Same steps as SetTextMesh, with isBack choosing between the back and settings strings.
	/// </summary>
	public void SetSettings(GameObject tempText,bool isBack){

		Font aFont=GetFont();
		
		float characterSize=0.01f;
		
		tempText.GetComponent<TextMesh> ().font = aFont;
		tempText.GetComponent<Renderer>().material = aFont.material;
		tempText.GetComponent<TextMesh> ().characterSize = characterSize;

		if(isBack){
			
			tempText.GetComponent<TextMesh>().text = back;
			
		}
		else{
						tempText.GetComponent<TextMesh>().text = settings;
		}
		
		TextMeshExtensions.AdjustFontSize(tempText.GetComponent<TextMesh>(), true,true);
	}

	public void SetLogInOut(GameObject tempText){

		SetTextMesh(tempText,logInStatus);
	}

	/// <summary>
	/// Labels a sound toggle from SoundManager.soundOn at the time of the call. Call it again after
	/// the sound state changes to keep the text in step.
	/// </summary>
	public void SetSoundOn(GameObject tempText){


		Font aFont=GetFont();
		
		float characterSize=0.01f;
		
		tempText.GetComponent<TextMesh> ().font = aFont;
		tempText.GetComponent<Renderer>().material = aFont.material;
		tempText.GetComponent<TextMesh> ().characterSize = characterSize;
		
		if(SoundManager.soundOn){

			tempText.GetComponent<TextMesh>().text = soundOn;

		}
		else{

			tempText.GetComponent<TextMesh>().text = soundOff;

		}


		TextMeshExtensions.AdjustFontSize(tempText.GetComponent<TextMesh>(), true,true);



	}
	
	

	public void SetDeleteSave(GameObject tempText)
	{
		SetTextMesh(tempText,delete);
		
	}
	
	public void SetLoadSave(GameObject tempText)
	{
		SetTextMesh(tempText,load);
		
	}
	
	public void SetBuyItemShop(GameObject tempText)
	{
		SetTextMesh(tempText,buy);
		
	}


	/// <summary>
	/// Labels the object named "PopUpText": true asks about saving the design, false warns about
	/// resetting it. The object must be present and active for Find to reach it.
	/// </summary>
	public void SetPopUpText(bool isFinish){


		Font aFont=GetFont();
		
		float characterSize=0.01f;

		GameObject tempText = GameObject.Find("PopUpText");
		tempText.GetComponent<TextMesh> ().font = aFont;
		tempText.GetComponent<Renderer>().material = aFont.material;
		tempText.GetComponent<TextMesh> ().characterSize = characterSize;
		
		if(isFinish){
			tempText.GetComponent<TextMesh>().text = popUpFinish;
		}
		else{
			tempText.GetComponent<TextMesh>().text = popUpShape;
		}
		
		TextMeshExtensions.AdjustFontSize(tempText.GetComponent<TextMesh>(), true,true);


	}
	
	/// <summary>
	/// Labels the first child of InterfejsAnimacije's nextMain and previousMain objects with the
	/// finish and main-menu strings.
	/// </summary>
	public void setChangeLanguageSceneFarbanje()
	{

		GameObject tempText = GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>().nextMain.transform.GetChild(0).gameObject;
		SetTextMesh(tempText,finish);

		tempText = GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>().previousMain.transform.GetChild(0).gameObject;
		SetTextMesh(tempText,mainMenu);


	}

	/// <summary>
	/// Relabels the painting interface. Apart from "Visit", each object is looked up without a null
	/// check, so all of them must be present and active in the scene.
	/// </summary>
	public void setChangeLanguageSceneFarbanjeInterface()
	{

		SetTextMesh(GameObject.Find("Reset").transform.Find("New Text").gameObject,reset);
		SetTextMesh(GameObject.Find("Undo").transform.Find("New Text").gameObject,undo);
		SetTextMesh(GameObject.Find("Copy").transform.Find("New Text").gameObject,copy);
		SetTextMesh(GameObject.Find("ResetAll").transform.Find("New Text").gameObject,resetAll);
		SetTextMesh(GameObject.Find("Change").transform.Find("New Text").gameObject,change);
		SetTextMesh(GameObject.Find("Place").transform.Find("New Text").gameObject,place);
		SetTextMesh(GameObject.Find("Tekst nakit").transform.Find("New Text").gameObject,rings);
		SetTextMesh(GameObject.Find("Tekst stikeri").transform.Find("New Text").gameObject,stickers);
		SetTextMesh(GameObject.Find("Tekst cirkoni").transform.Find("New Text").gameObject,rhinestones);
		SetTextMesh(GameObject.Find("KATEGORIJE").transform.Find("Tekst lakovi").Find("New Text").gameObject,polishes);
		SetTextMesh(GameObject.Find("POZE").transform.Find("New Text").gameObject,poses);
		SetTextMesh(GameObject.Find("POZADINE").transform.Find("New Text").gameObject,background);
		SetTextMesh(GameObject.Find("share1").transform.Find("New Text").gameObject,share);
		SetTextMesh(GameObject.Find("share2").transform.Find("New Text").gameObject,share);
		SetTextMesh(GameObject.Find("share3").transform.Find("New Text").gameObject,share);
		SetTextMesh(GameObject.Find("Watch video").transform.GetChild(0).Find("New Text").gameObject,watchVideo);

		// Once PlayerPrefs holds "DowloadLimit", the download button is hidden instead of
		// labelled.
		if(!PlayerPrefs.HasKey("DowloadLimit")){

			GameObject tempText = GameObject.Find("Download").transform.GetChild(0).Find("New Text").gameObject;
			SetTextMesh(tempText,downloadInstall);
		
		}
		else{
			
			GameObject.Find("Download").SetActive(false);
		}

		// The in-app holder's name comes from Parser.GetInAppHolderName. Its login, invite and
		// share buttons each hold their label under child 0.
		InAppLogic inAppLogic = GameObject.Find(Parser.GetInAppHolderName()).GetComponent<InAppLogic>();
		SetTextMesh(inAppLogic.login.transform.GetChild(0).Find("New Text").gameObject,logIn);
		SetTextMesh(inAppLogic.invate.transform.GetChild(0).Find("New Text").gameObject,invite);
		SetTextMesh(inAppLogic.share.transform.GetChild(0).Find("New Text").gameObject,share);


		// Visit is optional, so its label is set only when the object exists.
		if(GameObject.Find("Visit")!=null){

			GameObject tempText = GameObject.Find("Visit").transform.GetChild(0).Find("New Text").gameObject;
			SetTextMesh(tempText,visitPage);

		}


	


		// Labels the DailyRewards object itself, not a child.
		SetTextMesh(GameObject.Find("DailyRewards"),dailyAwards);

		// Shop entries are relabelled by ShopKarticeManager.
		GameObject.Find("Polica za kupovinu pozadina").GetComponent<ShopKarticeManager>().SetLanguage();

		
	}
	
	
	
	/// <summary>
	/// Plays the panel clip on the first child of the first child in reverse. Starting at
	/// normalized time 0.9999 with speed -1 runs it from its end back to its start. Does nothing
	/// when the panel is already closed.
	/// </summary>
	public void closeLanguages() {
		
		if(languageActive){
			transform.GetChild(0).GetChild(0).GetComponent<Animation>()["Language ulazi"].normalizedTime = 0.9999f;
			transform.GetChild(0).GetChild(0).GetComponent<Animation>() ["Language ulazi"].speed=-1;
			transform.GetChild(0).GetChild(0).GetComponent<Animation>().Play("Language ulazi");
			
			
			languageActive=false;
		}
		
	}
	
	/// <summary>
	/// Toggles the panel. When closed, it plays the same clip forward from time 0 at speed 1; when
	/// open, it defers to closeLanguages.
	/// </summary>
	public void openLanguages()
	{
		
		if (!languageActive) {
			transform.GetChild(0).GetChild(0).GetComponent<Animation>()["Language ulazi"].normalizedTime = 0.0f;
			transform.GetChild(0).GetChild(0).GetComponent<Animation>() ["Language ulazi"].speed=1;
			transform.GetChild(0).GetChild(0).GetComponent<Animation>().Play("Language ulazi");
			
			
			languageActive=true;
		} else {
			closeLanguages();
		}
		
	}
	
	private void AnimateButton(GameObject btn, int Onoff)
	{
		
		if(Onoff == 1){
			
			scaleSave = btn.transform.localScale;
			btn.transform.localScale = scaleSave * 0.8f;
		}
		else{

			btn.transform.localScale = scaleSave;
		}
	}
	
	
	GameObject RaycastFunct(Vector3 v)
	{
		Ray ray = gameObject.GetComponent<Camera>().ScreenPointToRay(v + Vector3.forward*10.0f);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 500))
		{
			return hit.transform.gameObject;
		}
		else{
			return null;
		}
	}

	/// <summary>
	/// Loads "XML/Language/Language" plus chosenLanguage from Resources, for example
	/// "XML/Language/Language_de" for "_de". If no such asset exists, it returns early and every
	/// string keeps its current value.
	/// </summary>
	public static void RefreshTexts()
	{
		
		TextAsset xmlAsset ;
		
		
		
		
			
			xmlAsset = (TextAsset) Resources.Load("XML/Language/Language" + chosenLanguage);

		if(xmlAsset == null){
			return;
		}

		XElement xmlDoc = XElement.Parse(xmlAsset.ToString());
		
		// Strings are taken by position among the root's child elements, not by tag name. The file
		// must therefore list its 45 entries in exactly this order, index 0 to 44.
		IEnumerable<XElement> items = xmlDoc.Elements();
		
		
		
		// If the file has fewer entries, ElementAt throws at the first missing index and the catch
		// logs it. Fields assigned before that index get the new language, and the rest keep their
		// previous text. With 30 elements, for example, indices 0 to 29 update and day onward stay
		// as they were.
		try{

			newText=items.ElementAt(0).Value;

			loadDesign=items.ElementAt(1).Value;

			logIn=items.ElementAt(2).Value;

			removeAds=items.ElementAt(3).Value;
			
			restore=items.ElementAt(4).Value;
			
			load=items.ElementAt(5).Value;
			
			delete=items.ElementAt(6).Value;
			
			mainMenu=items.ElementAt(7).Value;


			popUpShape=items.ElementAt(8).Value;
			
			reset=items.ElementAt(9).Value;
			
			undo=items.ElementAt(10).Value;
			
			resetAll=items.ElementAt(11).Value;
			
			copy=items.ElementAt(12).Value;
			
			change=items.ElementAt(13).Value;
			
			place=items.ElementAt(14).Value;
			
			polishes=items.ElementAt(15).Value;
			
			rhinestones=items.ElementAt(16).Value;
			
			stickers=items.ElementAt(17).Value;
			
			rings=items.ElementAt(18).Value;
			
			buy=items.ElementAt(19).Value;

			poses=items.ElementAt(20).Value;
			
			background=items.ElementAt(21).Value;



			finish=items.ElementAt(22).Value;
			
			share=items.ElementAt(23).Value;
			
			popUpFinish=items.ElementAt(24).Value;

			shareText=items.ElementAt(25).Value;
			
			watchVideo=items.ElementAt(26).Value;
			
			downloadInstall=items.ElementAt(27).Value;
			
			invite=items.ElementAt(28).Value;
			
			visitPage=items.ElementAt(29).Value;
			
			day=items.ElementAt(30).Value;
			
			dailyAwards=items.ElementAt(31).Value;

			back=items.ElementAt(32).Value;

			settings=items.ElementAt(33).Value;

			logOut=items.ElementAt(34).Value;

			soundOn=items.ElementAt(35).Value;

			soundOff=items.ElementAt(36).Value;

			rate=items.ElementAt(37).Value;

			loginSuccesufull=items.ElementAt(38).Value;

			loginError=items.ElementAt(39).Value;

			postImage=items.ElementAt(40).Value;

			postError=items.ElementAt(41).Value;

			noVideoAvailable=items.ElementAt(42).Value;
			fortumo=items.ElementAt(43).Value;
			unlockAll=items.ElementAt(44).Value;



			

		}
		catch {
			
			
			Debug.Log("Error XML parssing....");
		}


		// For Arabic, each loaded string is passed through ArabicFixer.Fix from the ArabicSupport
		// library with both flags false, which reshapes and orders the letters for display in a
		// TextMesh.
		if(chosenLanguage=="_ar"){


			newText=ArabicFixer.Fix(newText,false,false);

			loadDesign=ArabicFixer.Fix(loadDesign,false,false);
			
			logIn=ArabicFixer.Fix(logIn,false,false);
			
			removeAds=ArabicFixer.Fix(removeAds,false,false);
			
			restore=ArabicFixer.Fix(restore,false,false);
			
			load=ArabicFixer.Fix(load,false,false);
			
			delete=ArabicFixer.Fix(delete,false,false);
			
			mainMenu=ArabicFixer.Fix(mainMenu,false,false);
			
			popUpShape=ArabicFixer.Fix(popUpShape,false,false);
			
			reset=ArabicFixer.Fix(reset,false,false);
			
			undo=ArabicFixer.Fix(undo,false,false);
			
			resetAll=ArabicFixer.Fix(resetAll,false,false);
			
			copy=ArabicFixer.Fix(copy,false,false);
			
			change=ArabicFixer.Fix(change,false,false);
			
			place=ArabicFixer.Fix(place,false,false);
			
			polishes=ArabicFixer.Fix(polishes,false,false);
			
			rhinestones=ArabicFixer.Fix(rhinestones,false,false);
			
			stickers=ArabicFixer.Fix(stickers,false,false);
			
			rings=ArabicFixer.Fix(rings,false,false);
			
			buy=ArabicFixer.Fix(buy,false,false);
			
			poses=ArabicFixer.Fix(poses,false,false);
			
			background=ArabicFixer.Fix(background,false,false);
			
			
			
			finish=ArabicFixer.Fix(finish,false,false);
			
			share=ArabicFixer.Fix(share,false,false);
			
			popUpFinish=ArabicFixer.Fix(popUpFinish,false,false);
			
			shareText=ArabicFixer.Fix(shareText,false,false);
			
			watchVideo=ArabicFixer.Fix(watchVideo,false,false);
			
			downloadInstall=ArabicFixer.Fix(downloadInstall,false,false);
			
			invite=ArabicFixer.Fix(invite,false,false);
			
			visitPage=ArabicFixer.Fix(visitPage,false,false);
			
			day=ArabicFixer.Fix(day,false,false);
			
			dailyAwards=ArabicFixer.Fix(dailyAwards,false,false);

			back=ArabicFixer.Fix(back,false,false);

			settings=ArabicFixer.Fix(settings,false,false);

			logOut=ArabicFixer.Fix(logOut,false,false);

			soundOn=ArabicFixer.Fix(soundOn,false,false);

			soundOff=ArabicFixer.Fix(soundOff,false,false);

			rate=ArabicFixer.Fix(rate,false,false);

			loginSuccesufull=ArabicFixer.Fix(loginSuccesufull,false,false);

			loginError=ArabicFixer.Fix(loginError,false,false);
			
			postImage=ArabicFixer.Fix(postImage,false,false);
			
			postError=ArabicFixer.Fix(postError,false,false);

			noVideoAvailable=ArabicFixer.Fix(noVideoAvailable,false,false);

			fortumo=ArabicFixer.Fix(fortumo,false,false);

			unlockAll=ArabicFixer.Fix(unlockAll,false,false);

		}

	}



	static string MergeToString( string dText)
	{
		string newText = string.Empty;
		foreach(char Letter in dText.Reverse()) {
			newText += Letter;
		}
		return newText;
	}
	
	
}
