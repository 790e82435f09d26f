/*
 * Runs a four-step nail-design flow: skin colour, nail shape, painting, then save and share. The
 * flow is tracked by the static counter state, which runs from -1 to 3. Next and Previous hide the
 * navigation buttons, play the current panel's exit animation and change the counter. The public
 * methods AnimacijaZavrsilaNaStart and AnimacijaZavrsilaNaEnd then use the same counter to bring
 * in that step's panel and turn the matching buttons back on. While the painting step is shown,
 * isInEditMode is true, and the camera's AnimationSaka.Target is switched between values per step.
 */
using UnityEngine;
using System.Collections;

public class InterfejsAnimacije : MonoBehaviour
{

	public GameObject bojaKoze;
	public GameObject oblikNoktaLevi;
	public GameObject oblikNoktaDesni;
	public GameObject interfaceRight;
	public GameObject cetkiceHolder;
	public GameObject paterniHolder;
	public GameObject lakHolder;
	public GameObject cetkicaVisiHolder;
	public GameObject cirkoniHolder;
	public GameObject jewelHolder;
	public GameObject stickeHolder;
	public GameObject mainCamera;

	public GameObject handComand;
	public GameObject copyComand;
	public GameObject changeComand;

	public GameObject photoMeni;
	public GameObject pozePozadine;
	/// <summary>
	/// Step counter: -1 is before the first step, then 0 skin, 1 shape, 2 painting, 3 save/share.
	/// It is static, so Start resets it, and other classes can read it.
	/// </summary>
	public static int state = -1;

	public GameObject previous;
	public GameObject next;
	public GameObject previousMain;
	public GameObject nextMain;
	GameObject loadingPaket;

	/// <summary>
	/// Set true only when the painting panel enters in AnimFarbanje(true), and cleared by
	/// DisableEditMode.
	/// </summary>
	public static bool isInEditMode;

	// Use this for initialization
	void Start ()
	{
		state = -1;
		isInEditMode = false;

		//animacija unazad za desni interfejs
		interfaceRight.GetComponent<Animation> () ["Interfejs desni se sklanja"].normalizedTime = 0;
		interfaceRight.GetComponent<Animation> () ["Interfejs desni se sklanja"].speed = 0;
		interfaceRight.GetComponent<Animation> ().Play ("Interfejs desni se sklanja");

		//seteuj language
		GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().setChangeLanguageSceneFarbanje ();

		// Shows the plain next button and hides nextMain.
		SetNextMeniSave (false);
		//load play animace
		loadingPaket = GameObject.Find ("Loading paket").gameObject;
		loadingPaket.transform.position = new Vector3 (loadingPaket.transform.position.x - 56.88f, loadingPaket.transform.position.y, loadingPaket.transform.position.z);
		// Start sets flag 2; SaveDesign, GotoMainMenu and Previous at step 0 set flag 1.
		loadingPaket.transform.Find ("LOADING").GetComponent<Animator> ().SetInteger ("flag", 2);
		loadingPaket.transform.Find ("Loading odvojen").GetComponent<Animation> ().SetOnStart ("Loading vrti dolazi");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}


	/// <summary>
	/// All four buttons stay hidden until AnimacijaZavrsilaNaEnd re-enables the pair for the
	/// current state.
	/// </summary>
	void DeselectNextPrevios ()
	{
		next.SetActive (false);
		previous.SetActive (false);
		nextMain.SetActive (false);
		previousMain.SetActive (false);
	}

	public void Next ()
	{
		DeselectNextPrevios ();
		// Each case plays the current panel's exit and increments state; the next panel's entry
		// comes from AnimacijaZavrsilaNaStart with the new value. Example: at state 1, the nail
		// cards exit, state becomes 2, and AnimacijaZavrsilaNaStart then calls AnimFarbanje(true).
		// Case -1 plays the skin panel directly and moves to 0.
		switch (state) {
		case -1:
			//boja kozu
			AnimBojaKoza (true);
			state++;
			break;
		case 0:
			//oblik nokti
			AnimBojaKoza (false);
			state++;
			break;
		case 1:
			//farbanje
			AnimOblikNokta (false);
			state++;
			break;
		case 2:
			//save i sharing
			AnimFarbanje (false);
			// Only this transition sets the camera target to 7; WaitForPozeAnimator sets it back
			// to 0.
			GameObject.Find ("Main Camera").GetComponent<AnimationSaka> ().Target = 7;
			state++;
			break;
		// At the last step state does not change; the reset popup is moved into view and shown
		// instead.
		case 3:
			GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().SetPopUpText (true);
			GameObject.Find ("Popup reset").transform.localPosition = new Vector3 (-167.2771f, 2.136738f, 27.22375f);
			GameObject.Find ("Popup reset").GetComponent<Animation> ().PlayFromStart ("Popup reset");
			SoundManager.PlayPopout ();
			// The popup's buttons are renamed from ShapeChange to FinishSave once, and the rename
			// is skipped when FinishSaveOK already exists.
			if (GameObject.Find ("Popup reset").transform.Find ("FinishSaveOK") == null) {
				GameObject.Find ("Popup reset").transform.Find ("ShapeChangeOK").name = "FinishSaveOK";
				GameObject.Find ("Popup reset").transform.Find ("ShapeChangeClose").name = "FinishSaveClose";
			}
			break;
		}

	}

	public void SaveDesign ()
	{
		GameObject saka = Parser.getSakaObject (0);
		// The coroutine is started by its string name on the SakaBase of saka object 0, so a
		// method named SaveDesign must exist on that component.
		saka.GetComponent <SakaBase> ().StartCoroutine ("SaveDesign");
		loadingPaket.transform.Find ("LOADING").GetComponent<Animator> ().SetInteger ("flag", 1);
	}

	public void GotoMainMenu ()
	{
		// The scene load starts after one second, while the loading animator runs with flag 1.
		Invoke ("LoadMainScena", 1f);
		loadingPaket.transform.Find ("LOADING").GetComponent<Animator> ().SetInteger ("flag", 1);
	}

	public void Previous ()
	{
		DeselectNextPrevios ();
		// Mirrors Next. At step 0 it leaves for the main scene and drops state to -1.
		switch (state) {
		case 0:
			//nazad na main scena             
			Invoke ("LoadMainScena", 1f);
			loadingPaket.transform.Find ("LOADING").GetComponent<Animator> ().SetInteger ("flag", 1);
			state--;
			break;
		case 1:
			//boja kozu
			AnimOblikNokta (false);
			state--;
			break;
		// With copy mode active, the copy holder is closed and the buttons return without any
		// state change. When zoomed out, painting exits and state drops to 1. Otherwise only the
		// buttons return, and the user stays on step 2.
		case 2:
			//oblik nokti
			if (Interfejs.copyActiveState != -1) {
				GameObject.Find ("Interfejs kamera").GetComponent<Interfejs> ().HideHolderComandCopy ();
				AnimacijaZavrsilaNaEnd ();
			} else if (Parser.isZoomOut) {
				AnimFarbanje (false);
				state--;
			} else {
				AnimacijaZavrsilaNaEnd ();
			}
			break;
		case 3:
			//farbanje
			GameObject.Find ("Poze i pozadine").GetComponent<AnimPozePozadine> ().SetPoza ("Poza1");
			// The camera reset and the state change wait one frame in the coroutine after the pose
			// is set.
			StartCoroutine (WaitForPozeAnimator ());
			break;
		}
	}

	/// <summary>
	/// State is decremented only after the yield, so for that one frame it still reads 3.
	/// </summary>
	IEnumerator WaitForPozeAnimator ()
	{
		yield return null;
		GameObject.Find ("Main Camera").GetComponent<AnimationSaka> ().Target = 0;
		AnimSaveShare (false);
		state--;
	}

	public void AnimacijaZavrsilaNaStart ()
	{
		// Nothing enters while copy mode is active (copyActiveState other than -1).
		if (Interfejs.copyActiveState == -1) {
			switch (state) {
			case 0:
				//boja kozu
				AnimBojaKoza (true);
				break;
			case 1:
				//oblik nokti
				AnimOblikNokta (true);
				break;
			case 2:
				//farbanje
				AnimFarbanje (true);
				break;
			case 3:
				//save i sharing
				AnimSaveShare (true);
				break;
			}
		}
	}

	void LoadMainScena ()
	{
		// Parser is cleared before scene index 0 is loaded asynchronously.
		Parser.ClearAll ();
		Application.LoadLevelAsync (0);
	}

	public void AnimacijaZavrsilaNaEnd ()
	{
		print ("state: " + state);
		// Step 0 shows previousMain, which leads back to the main scene, and step 3 shows
		// nextMain. Steps 1 and 2 show the plain pair, and state -1 shows nothing.
		switch (state) {
		case 0:
			//boja kozu
			next.SetActive (true);
			previousMain.SetActive (true);
			break;
		case 1:
			//oblik nokti
			next.SetActive (true);
			previous.SetActive (true);
			break;
		case 2:
			//farbanje
			next.SetActive (true);
			previous.SetActive (true);
			break;
		case 3:
			//save i sharing
			nextMain.SetActive (true);
			previous.SetActive (true);
			break;
		}
	}



	void AnimBojaKoza (bool fromStart)
	{
		// One clip serves both entry and exit; fromStart chooses which end it plays from.
		if (fromStart) {
			bojaKoze.GetComponent<Animation> ().PlayFromStart ("Kartica nokti izlazi");
		} else {
			bojaKoze.GetComponent<Animation> ().PlayFromEnd ("Kartica nokti izlazi");
		}
	}

	void AnimOblikNokta (bool fromStart)
	{
		if (fromStart) {
			oblikNoktaLevi.GetComponent<Animation> ().PlayFromStart ("Kartica nokti izlazi");
			oblikNoktaDesni.GetComponent<Animation> ().PlayFromStart ("Kartica nokti izlazi");

		} else {
			// On exit the reset popup goes to y 20.136738; Next shows it at y 2.136738.
			GameObject.Find ("Popup reset").transform.localPosition = new Vector3 (-167.2771f, 20.136738f, 27.22375f);

			oblikNoktaLevi.GetComponent<Animation> ().PlayFromEnd ("Kartica nokti izlazi");
			oblikNoktaDesni.GetComponent<Animation> ().PlayFromEnd ("Kartica nokti izlazi");
		}
	}

	void AnimFarbanje (bool fromStart)
	{
		if (fromStart) {
			// Entering painting restarts ModeManager, shows the right interface, sets camera
			// target 2 and turns edit mode on.
			GameObject.Find ("KATEGORIJE").GetComponent<ModeManager> ().Restart ();

			interfaceRight.GetComponent<Animation> ().PlayFromStart ("Interfejs desni se sklanja");

			mainCamera.GetComponent<AnimationSaka> ().Target = 2;
			isInEditMode = true;
		} else //izlaze cetkice
		{
			GameObject.Find ("Popup reset").transform.localPosition = new Vector3 (-167.2771f, 20.136738f, 27.22375f);

			//farbanje
			switch (ModeManager.mode) {
			case "CIRKONI":
				cirkoniHolder.GetComponent<AnimPaleteOdlaze> ().PlayAnimPaleteOdlaze (false);
				break;
			case "JEWELS":
				jewelHolder.GetComponent<AnimPaleteOdlaze> ().PlayAnimPaleteOdlaze (false);
				break;
			case "LAKOVI":
			case "PATERNS":
				cetkiceHolder.GetComponent<AnimCetkiceOdlaze> ().PlayAnimCetkiceOdlaze (false);
				paterniHolder.GetComponent<Animation> ().PlayFromEnd ("Paterni izlaze");
				cetkicaVisiHolder.GetComponent<Animation> ().PlayFromEnd ("Cetkica koju koristish izlazi");
				lakHolder.GetComponent<Animation> ().PlayFromEnd ("izalzi lak");
				break;
			case "STICKERS":
				stickeHolder.GetComponent<AnimPaleteOdlaze> ().PlayAnimPaleteOdlaze (false);
				break;
			}
			DisableEditMode ();

			// localScale.y above 0.5 is the test for a command group being shown. The hand group
			// is checked before the copy group, and the change group is checked on its own.
			if (handComand.transform.localScale.y > 0.5f) {
				handComand.GetComponent<AnimHand> ().PlayAnimDugmiciOdlaze (false);
				GameObject.Find ("HandRight").GetComponent<AnimHand> ().PlayAnimDugmiciOdlaze (false);
			} else if (copyComand.transform.localScale.y > 0.5f) {
				copyComand.GetComponent<AnimCopy> ().PlayAnimDugmiciOdlaze (false);
			}

			if (changeComand.transform.localScale.y > 0.5f) {
				changeComand.transform.parent.GetComponent<Animation> ().PlayFromEnd ("Cirkon interfejs izlazi");
			}
		}
	}

	void AnimSaveShare (bool fromStart)
	{
		if (fromStart) {
			photoMeni.GetComponent<Animation> ().PlayFromStart ("Izlazi photo dugme");
			pozePozadine.GetComponent<Animation> ().PlayFromStart ("Izlazi interfejs za background");
		} else {
			photoMeni.GetComponent<Animation> ().PlayFromEnd ("Izlazi photo dugme");
			pozePozadine.GetComponent<Animation> ().PlayFromEnd ("Izlazi interfejs za background");
		}
	}
	
	//animacija zavrsena pri promeni paterna ili cetkice
	public void AnimaPromenaModa ()
	{
		AnimFarbanje (false);
	}

	public void ModPaletaZavrsilaAnimacijuPrevNext ()
	{
		// Plays the right interface's hide clip from its end.
		interfaceRight.GetComponent<Animation> ().PlayFromEnd ("Interfejs desni se sklanja");
	}

	public void ModZoomOutComand (bool isZoomOut)
	{
		// True brings in the copy commands and plays the light from its end. False brings in both
		// hand command objects and plays the light from its start.
		if (isZoomOut) {
			copyComand.GetComponent<Animation> ().PlayFromStart ("Edit izlazi");
			GameObject.Find ("Directional light").GetComponent<Animation> ().PlayFromEnd ("svetlo se rotira");
		} else {
			handComand.GetComponent<Animation> ().PlayFromStart ("Edit izlazi");
			GameObject.Find ("HandRight").GetComponent<Animation> ().PlayFromStart ("Edit izlazi");
			GameObject.Find ("Directional light").GetComponent<Animation> ().PlayFromStart ("svetlo se rotira");
		}
	}

	public void MoveCurrentZoomOutComand ()
	{
		// Whichever command group is shown is moved with true. If neither is shown, the hand group
		// is brought in through ModZoomOutComand(false).
		if (handComand.transform.localScale.y > 0.5f) {
			handComand.GetComponent<AnimHand> ().PlayAnimDugmiciOdlaze (true);
			GameObject.Find ("HandRight").GetComponent<AnimHand> ().PlayAnimDugmiciOdlaze (true);
		} else if (copyComand.transform.localScale.y > 0.5f) {
			copyComand.GetComponent<AnimCopy> ().PlayAnimDugmiciOdlaze (true);
		} else {
			ModZoomOutComand (false);
		}
	}

	public void ModPaletaZavrsilaAnimacijuChangeMod ()
	{
		// Brings in the palette for the current mode, and is skipped while copy mode is active.
		if (Interfejs.copyActiveState == -1) {
			//promena moda
			switch (ModeManager.mode) {
			case "CIRKONI":
				cirkoniHolder.GetComponent<Animation> ().PlayFromStart ("Cirkoni izlaze");
				break;
			case "JEWELS":
				jewelHolder.GetComponent<Animation> ().PlayFromStart ("Cirkoni izlaze");
				break;
			case "LAKOVI":
			case "PATERNS":
				cetkiceHolder.GetComponent<Animation> ().PlayFromStart ("Izlaze cetkice");
				paterniHolder.GetComponent<Animation> ().PlayFromStart ("Paterni izlaze");
				cetkicaVisiHolder.GetComponent<Animation> ().PlayFromStart ("Cetkica koju koristish izlazi");
				lakHolder.GetComponent<Animation> ().PlayFromStart ("izalzi lak");
				break;
			case "STICKERS":
				stickeHolder.GetComponent<Animation> ().PlayFromStart ("Cirkoni izlaze");
				break;
			}
		}
	}
	
	public void MoveCurrentModPaleta ()
	{
		switch (ModeManager.mode) {
		case "CIRKONI":
			cirkoniHolder.GetComponent<AnimPaleteOdlaze> ().PlayAnimPaleteOdlaze (true);
			break;
		case "JEWELS":
			// For jewels, the jewel command holder is hidden before the palette moves.
			GameObject.Find ("Interfejs kamera").GetComponent<Interfejs> ().HideHolderJewelComand ();
			jewelHolder.GetComponent<AnimPaleteOdlaze> ().PlayAnimPaleteOdlaze (true);
			break;
		case "LAKOVI":
		case "PATERNS":
			cetkiceHolder.GetComponent<AnimCetkiceOdlaze> ().PlayAnimCetkiceOdlaze (true);
			paterniHolder.GetComponent<Animation> ().PlayFromEnd ("Paterni izlaze");
			cetkicaVisiHolder.GetComponent<Animation> ().PlayFromEnd ("Cetkica koju koristish izlazi");
			lakHolder.GetComponent<Animation> ().PlayFromEnd ("izalzi lak");
			break;
		case "STICKERS":
			stickeHolder.GetComponent<AnimPaleteOdlaze> ().PlayAnimPaleteOdlaze (true);
			break;
		}
	}

	void DisableEditMode ()
	{
		mainCamera.GetComponent<AnimationSaka> ().Target = 0;
		isInEditMode = false;
	}

	void SetPreviosMeniSave (bool show)
	{
		// Exactly one of previous and previousMain ends up active.
		previous.SetActive (!show);
		previousMain.SetActive (show);
	}

	void SetNextMeniSave (bool show)
	{
		next.SetActive (!show);
		nextMain.SetActive (show);
	}

	public bool isAnyAnimationPlay ()
	{
		// Only clips on cetkiceHolder are checked. True is returned as soon as any of the seven
		// listed clips is playing; other holders are never checked.
		if (cetkiceHolder.GetComponent<Animation> ().IsPlaying ("Izlaze cetkice")) {
			return true;
		}
		if (cetkiceHolder.GetComponent<Animation> ().IsPlaying ("Odlaze cetkice")) {
			return true;
		}
		if (cetkiceHolder.GetComponent<Animation> ().IsPlaying ("Izabrana velika cetkica")) {
			return true;
		}
		if (cetkiceHolder.GetComponent<Animation> ().IsPlaying ("Izlazi srednja cetkica")) {
			return true;
		}
		if (cetkiceHolder.GetComponent<Animation> ().IsPlaying ("izabrana za tackice")) {
			return true;
		}
		if (cetkiceHolder.GetComponent<Animation> ().IsPlaying ("izabrana tanka cetkica")) {
			return true;
		}
		if (cetkiceHolder.GetComponent<Animation> ().IsPlaying ("izabran sprej")) {
			return true;
		}
		return false;
	}
}
