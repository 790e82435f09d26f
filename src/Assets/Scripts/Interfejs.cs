/*
 * Routes all pointer, Escape and share-keyboard input for the nail design screen from a component
 * attached to a camera. Each press raycasts layer-0 colliders and remembers the object that was
 * hit. On release, it runs a branch chosen by that object's name, calling painting, sticker,
 * jewel, shop, copy, share and login components that are found by name in the scene. A tap counts
 * only when press and release hit objects with the same name and neither ModeManager nor
 * InterfejsAnimacije reports a playing animation. Static flags record which sticker or jewel
 * handle is held and are cleared 0.1 s after each release. Panel positions are anchored to the
 * screen edges at start and again whenever promenaParametara is set.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;

/// <summary>
/// Must sit on a GameObject with a Camera, since the raycasts, the screen-to-world conversions and
/// the screenshot all use GetComponent&lt;Camera&gt;().
/// </summary>
public class Interfejs : MonoBehaviour {

    /// <summary>
    /// Object under the pointer at press. It is kept until the next press so the release can
    /// restore its scale and compare it with the released object.
    /// </summary>
    private GameObject clickedItem = null;
    /// <summary>
    /// Object under the pointer at release; a tap acts only if its name equals clickedItem's name.
    /// </summary>
    private GameObject releasedItem = null;
    /// <summary>
    /// Pointer position at press, then at each drag step that passed the threshold; sticker zoom
    /// and rotation deltas are measured from it.
    /// </summary>
    private Vector3 prethodnaPozicija = new Vector3(0,0,0);

    /// <summary>
    /// These four components are all taken from the "Farbanje" object in Awake, so that object must
    /// exist and be active at that point.
    /// </summary>
    private FarbanjeManager farbanjeManager;
    private Stikerovanje stikerovanje;
    private StikerManager stikerManager;
    private Jewelovanje jewelovanje;
    /// <summary>
    /// Fetched in Start from this same GameObject; the tap and Escape handlers call its Next and
    /// Previous.
    /// </summary>
    private InterfejsAnimacije interfejsAnimacije; 

    /// <summary>
    /// These holders are shown and hidden by moving them, not by enabling them; see
    /// SetStikerComandHolder, SetJewelEditComandHolder and the HolderJewelComand methods.
    /// </summary>
    private GameObject stikerComandHolder;
    private GameObject jewelEditComandHolder;
    private GameObject holderJewelComand;
    /// <summary>
    /// Found in Start and immediately parked by HideUndoButton; ShowUndoButton moves it back.
    /// </summary>
    private GameObject undoButton = null;
    /// <summary>
    /// Copy mode state: -1 means the five copy buttons are hidden, 0 means they are shown with no
    /// source picked, and 1 to 5 is the picked source button. Because it is static, the value
    /// outlives this component and a scene reload.
    /// </summary>
    public static int copyActiveState = -1;
    
    /// <summary>
    /// Name of the last NoktiShape_ button tapped, kept so the shape can still be applied if the
    /// user confirms the reset popup.
    /// </summary>
    private string lastShapePressed = string.Empty;
    
    /// <summary>
    /// All five flags are set on press and cleared together by ResetModeFlags 0.1 s after release.
    /// </summary>
    public static bool isStikerRotationMode;		// Indikator da li rotacija stikera aktivna
	public static bool isStikerZoomMode;			// Indikator da li zoom stikera aktivan
    public static bool isStikerRemovePresed;		// Indikator da li Stiker remover aktivan
    public static bool isStikerCopyPresed;		// Indikator da li Stiker copy aktivan
    public static bool isJewelRemovePresed;		// Indikator da li Jewel remover aktivan
   
    public Sprite tackaPuna;								// tamna bela izabrana za boju
    public Sprite tackaSuplja;								// svetla suplja

    /// <summary>
    /// The three point-brush size dots; after any dot tap exactly one of them shows tackaPuna,
    /// because ResetTackiceSprite hollows all three first.
    /// </summary>
    private GameObject tackica1;									
    private GameObject tackica2;
    private GameObject tackica3;

    /// <summary>
    /// Non-null exactly while the share keyboard is open; Update tests it both to decide what
    /// Escape closes and to poll the typed text.
    /// </summary>
    private TouchScreenKeyboard keyBoard = null;
    /// <summary>
    /// Mirror of the keyboard's text; it seeds the keyboard in ShowTastature, and PostaviText wraps
    /// and displays it.
    /// </summary>
    private string keyboardText = "Share photo.";
    /// <summary>
    /// Share target used when the keyboard finishes: "0" Facebook, "1" Twitter, "2" Instagram,
    /// matching the switch in Update.
    /// </summary>
    private string shareType = "0";
    /// <summary>
    /// TextEditor object whose first child TextMesh shows the wrapped post; it is shown or hidden
    /// by changing its local position.
    /// </summary>
    private GameObject postText;
    /// <summary>
    /// Setting this true makes the next Update recompute the panel layout once and then clear the
    /// flag.
    /// </summary>
    public bool promenaParametara = false;

    public float offset = 0.44f; 
    /// <summary>
    /// Screen height divided by width, set in OffsetInterfejsa. It is 0.5625 for 1920x1080 and 0.75
    /// for 2048x1536; values above 0.7 shift the cirkon panel's x in the rhinestone branches.
    /// </summary>
    private float aspectRatio;
	// Use this for initialization

    void Awake()
    {
        farbanjeManager = GameObject.Find("Farbanje").GetComponent<FarbanjeManager>();
        stikerovanje = GameObject.Find("Farbanje").GetComponent<Stikerovanje>();
        stikerManager = GameObject.Find("Farbanje").GetComponent<StikerManager>();
        jewelovanje = GameObject.Find("Farbanje").GetComponent<Jewelovanje>(); 

        // GameObject.Find returns only active objects, so each of these lookups throws on
        // .gameObject if the named object is inactive during Awake.
        stikerComandHolder = GameObject.Find("StikerComandHolder").gameObject;
        jewelEditComandHolder = GameObject.Find("JewelEditComandHolder").gameObject;
        holderJewelComand = GameObject.Find("HolderJewelComand").gameObject;
        postText = GameObject.Find("TextEditor").gameObject;
        // Shows the initial "Share photo." text, wrapped, in the editor two seconds after Awake.
        Invoke("PostaviText", 2f);
        // For a user already logged in, the Log in button is deactivated, and later
        // GameObject.Find calls for it return null.
        if (FB.IsLoggedIn)
        {
            GameObject.Find("Log in").SetActive(false);

        }
       
        GameObject.Find("Server").GetComponent<FacebookManager>().SetActiveLikeFacebook(
            GameObject.Find("Visit").gameObject,
            true
            );
    }
	/// <summary>
	/// Runs after every Awake, so the holders and components found in Awake are already set here.
	/// </summary>
	void Start () {
        GameObject.Find("LanguageManager").GetComponent<LanguageManager>().setChangeLanguageSceneFarbanjeInterface();
        // The jewel finger picker starts at its hidden position.
        HideHolderJewelComand();
		
		// Must be assigned before the delayed Next call below and before any tap handler in Update
		// uses it.
		interfejsAnimacije = gameObject.GetComponent<InterfejsAnimacije> ();
        
		// Undo is found first and then hidden, so ShowUndoButton and HideUndoButton always have a
		// target.
		undoButton = GameObject.Find("Undo").gameObject;
        HideUndoButton();
        
        tackica1 = GameObject.Find("tackica 1");
        tackica2 = GameObject.Find("tackica 2");
        tackica3 = GameObject.Find("tackica 3");
        
        // Anchors the side panels to the screen edges and sets aspectRatio, which the rhinestone
        // branches read later.
        OffsetInterfejsa(); 

        // Invoke by name runs InterfejsAnimacije.Next one second later, stepping the interface
        // forward once without a tap.
        interfejsAnimacije.Invoke("Next",1);

        // Each edit button receives the same "Edit izlazi" clip setup at start.
        undoButton.GetComponent<Animation>().SetOnStart("Edit izlazi");
        GameObject.Find("Reset").GetComponent<Animation>().SetOnStart("Edit izlazi");   
        GameObject.Find("Hand").GetComponent<Animation>().SetOnStart("Edit izlazi");
        GameObject.Find("HandRight").GetComponent<Animation>().SetOnStart("Edit izlazi");   
        GameObject.Find("Copy").GetComponent<Animation>().SetOnStart("Edit izlazi");   
        GameObject.Find("ResetAll").GetComponent<Animation>().SetOnStart("Edit izlazi");   
        
        // This panel's clip is later played from its start when a rhinestone, sticker, ring or
        // pattern shelf is chosen, and from its end on Change and Place.
        GameObject.Find("cirkon interfejs").GetComponent<Animation>().SetOnStart("Cirkon interfejs izlazi");   
        
        // The Copy paste collider stays off until Copy is tapped; a tap on Copy paste switches it
        // off again.
        GameObject.Find("Copy paste").GetComponent<BoxCollider>().enabled = false;

        
        MyPlayer.SetPlayer();

        // Deactivated right after it is found, so later Find calls for it return null.
        GameObject.Find("Buy coins iOS").SetActive(false);
    }

    /// <summary>
    /// ScreenToWorldPoint at screen x 0 and at Screen.width gives the world x of the left and right
    /// screen edges. Each panel is placed a fixed distance from its edge and keeps its y and z, so
    /// the panels follow the edges on any aspect ratio.
    /// </summary>
    void OffsetInterfejsa()
    {
        //Leva holder slider interfejsa
		GameObject tempInterfejsLEFT = GameObject.Find ("Interfejs LEFT").gameObject;
		// The left slider sits 0.68 units inside the left edge; with the edge at world x -8.9 it
		// lands at -8.22.
		tempInterfejsLEFT.transform.position = new Vector3 (GetComponent<Camera>().ScreenToWorldPoint(Vector3.zero).x+0.68f,tempInterfejsLEFT.transform.position.y,tempInterfejsLEFT.transform.position.z);

        // Height over width, so 1080/1920 gives 0.5625. It is stored here because the rhinestone
        // branches in Update compare it with 0.7.
        aspectRatio = (float)Screen.height / (float)Screen.width;
        Debug.Log("------------------------------------------------------------------- " + aspectRatio);

        //Desna holder slider interfejsa 
		GameObject tempInterfejsRIGHT = GameObject.Find ("Interfejs RIGHT").gameObject;
		// The right slider sits 0.44 past the right edge's world x. The tab holders below sit 2.94
		// before the left edge and 2.67 past the right edge.
		tempInterfejsRIGHT.transform.position = new Vector3 (GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x + 0.44f,tempInterfejsRIGHT.transform.position.y,tempInterfejsRIGHT.transform.position.z);

		GameObject tempKarticeLEFT = GameObject.Find ("Interfejs kartice levo").gameObject;
		tempKarticeLEFT.transform.position = new Vector3 (GetComponent<Camera>().ScreenToWorldPoint(Vector3.zero).x+-2.94f,tempKarticeLEFT.transform.position.y,tempKarticeLEFT.transform.position.z);
		
		GameObject tempKarticerRIGHT = GameObject.Find ("Interfejs kartice desno").gameObject;
		tempKarticerRIGHT.transform.position = new Vector3 (GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x +2.67f,tempKarticerRIGHT.transform.position.y,tempKarticerRIGHT.transform.position.z);
    }

	// Update is called once per frame
	void Update () {

        // Other code can request a re-layout by setting the public flag; clearing it makes the
        // layout run once per request.
        if (promenaParametara)
        {
            OffsetInterfejsa();
            promenaParametara = false;
        }

        

        // Escape closes one layer per press, in this priority: the open keyboard, a visible share
        // photo, the open shop, a zoomed camera, then one step back while a Previous button
        // exists.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Input.GetKeyUp(KeyCode.Escape)");
            if (keyBoard != null)
            {
                Debug.Log("1. Input.GetKeyUp(KeyCode.Escape)");
                HideTastatura();
            }
            else if (GameObject.Find("PHOTO MODE SHARE").GetComponent<Renderer>().enabled)
            {
                Debug.Log("2. Input.GetKeyUp(KeyCode.Escape)");
                // Flag 2 is the same value a tap on the share photo sets; SetScreenShootShare sets
                // 1 to show the photo.
                GameObject.Find("PHOTO MODE SHARE").GetComponent<Animator>().SetInteger("Flag", 2);
            }
            else if (GameObject.Find("MaskaScroll") != null)
            {
                // Same effect as tapping MaskaScroll: the shop exit clip plays backward, and any
                // open buy holder is closed and forgotten.
                GameObject.Find("Ceo SHOP").GetComponent<Animation>().PlayFromEnd("SHOP izlazi");
                if (ShopKarticeManager.pressedShopItem != null)
                {
                    ShopKarticeManager.pressedShopItem.HideBuyHolder();
                    ShopKarticeManager.pressedShopItem = null;
                }

            }
            else if (GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target != 0)
            {
                Debug.Log("3. Input.GetKeyUp(KeyCode.Escape)");
                // Target 0 is also what Hand and HandRight set; copy mode uses 6.
                GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = 0;
            }
            else if (GameObject.Find("Previous") != null)
            {
                Debug.Log("4. Input.GetKeyUp(KeyCode.Escape)");
                interfejsAnimacije.Previous();
            }      
        }
        else if (keyBoard != null)
        {
            // Polling runs only on frames without Escape. A text change redraws the post through
            // an Invoke on a later frame rather than in this one.
            if (keyboardText != keyBoard.text)
            {
                keyboardText = keyBoard.text;
                Invoke("PostaviText", 0.001f);
            }
            // Return is accepted along with the keyboard's done state; the keyboard is closed
            // before the share runs.
            if (keyBoard.done || Input.GetKeyDown(KeyCode.Return))
            {
                Debug.Log("keyBoard.done");
                HideTastatura();
                // shareType was set by the share1, share2 or share3 tap that opened the keyboard;
                // any other value shares nothing.
                switch (shareType)
                {
                    case "0":
                        ShareTo("ShareToFacebook");
                        break;
                    case "1":
                        ShareTo("ShareToTwitter");
                        break;
                    case "2":
                        ShareTo("ShareToInstagram");
                        break;
                }
            }
        }


        // Press, release and hold are exclusive in this chain, so a frame that starts or ends a
        // touch never also drags.
        if (Input.GetMouseButtonDown(0))		
		{
			// Recorded on every press, even over empty space, so the drag distance starts from the
			// touch point.
			prethodnaPozicija = Input.mousePosition	;
			// Null when nothing on layer 0 is hit, which skips the handle and scale checks below.
			clickedItem = RaycastFunction(Input.mousePosition);
			if(clickedItem != null)
			{
                // Pressing a sticker or jewel handle sets its static flag at once, before release;
                // zoom and rotation then drive the drag branch at the end of Update.
                if (clickedItem.name == "StikerRotation")
                {
                    isStikerRotationMode = true;
                }
                else if (clickedItem.name == "StikerZoom")
                {
                    isStikerZoomMode = true;
                }
                else if (clickedItem.name == "StikerRemove")
                {
                    isStikerRemovePresed = true;
                }
                else if (clickedItem.name == "StikerCopy")
                {
                    isStikerCopyPresed = true;
                }
                else if (clickedItem.name == "JewelRemove")
                {
                    isJewelRemovePresed = true;
                }

                // These named buttons grow by 20% while pressed. The release branch divides by 1.2
                // on the same clickedItem, so the scale comes back even if the finger lifts
                // elsewhere. The two name lists must stay identical, or a button will keep growing
                // or shrinking.
                if (clickedItem.name == "Dugme New" || clickedItem.name == "Next" || clickedItem.name == "Previous" || clickedItem.name == "Hand" || clickedItem.name == "HandRight" || clickedItem.name == "Reset" || clickedItem.name == "Undo" || clickedItem.name == "Copy" || clickedItem.name == "ResetAll" || clickedItem.name == "Change" 
                    || clickedItem.name == "Place" || clickedItem.name == "POZE" || clickedItem.name == "POZADINE" || clickedItem.name == "Poza1" || clickedItem.name == "Poza2" || clickedItem.name == "Poza3" || clickedItem.name == "Poza4" || clickedItem.name == "pozadina1" || clickedItem.name == "pozadina2" || clickedItem.name == "pozadina3" || clickedItem.name == "pozadina4"
                    || clickedItem.name == "Money" || clickedItem.name == "PHOTO" || clickedItem.name == "Watch video" || clickedItem.name == "Download" || clickedItem.name == "Log in" || clickedItem.name == "Visit"|| clickedItem.name == "share1" || clickedItem.name == "share2" || clickedItem.name == "share3" || clickedItem.name == "Ios Inapp1" || clickedItem.name == "day1")
                {
                    // A button at scale 1 becomes 1.2 on press and 1.2 / 1.2 = 1 on release.
                    clickedItem.transform.localScale = new Vector3(clickedItem.transform.localScale.x * 1.2f, clickedItem.transform.localScale.y * 1.2f, clickedItem.transform.localScale.z * 1.2f);
                }
			}
		}
		else if(Input.GetMouseButtonUp(0))		
		{
			if(clickedItem != null)
			{
                if (clickedItem.name == "Dugme New" || clickedItem.name == "Next" || clickedItem.name == "Previous" || clickedItem.name == "Hand" || clickedItem.name == "HandRight" || clickedItem.name == "Reset" || clickedItem.name == "Undo" || clickedItem.name == "Copy" || clickedItem.name == "ResetAll" || clickedItem.name == "Change" 
                    || clickedItem.name == "Place" || clickedItem.name == "POZE" || clickedItem.name == "POZADINE" || clickedItem.name == "Poza1" || clickedItem.name == "Poza2" || clickedItem.name == "Poza3" || clickedItem.name == "Poza4" || clickedItem.name == "pozadina1" || clickedItem.name == "pozadina2" || clickedItem.name == "pozadina3" || clickedItem.name == "pozadina4"
                    || clickedItem.name == "Money" || clickedItem.name == "PHOTO" || clickedItem.name == "Watch video" || clickedItem.name == "Download" || clickedItem.name == "Log in" || clickedItem.name == "Visit" || clickedItem.name == "share1" || clickedItem.name == "share2" || clickedItem.name == "share3" || clickedItem.name == "Ios Inapp1" || clickedItem.name == "day1")
                {
                    clickedItem.transform.localScale = new Vector3(clickedItem.transform.localScale.x / 1.2f, clickedItem.transform.localScale.y / 1.2f, clickedItem.transform.localScale.z / 1.2f);
                }
			}
			releasedItem = RaycastFunction(Input.mousePosition);
            // A tap runs only when press and release both hit something and neither animation
            // check reports playing. Otherwise only the scale restore and the delayed flag reset
            // happen.
            if (releasedItem != null && clickedItem != null && !GameObject.Find("KATEGORIJE").GetComponent<ModeManager>().isAnyAnimationPlay() && !gameObject.GetComponent<InterfejsAnimacije>().isAnyAnimationPlay())
            {
                Debug.Log("releasedItem.name " + releasedItem.name);
				// Objects are matched by name, not identity, so two objects that share a name
				// count as the same button.
				if(clickedItem.name == releasedItem.name)		
				{
                    // Stays true for every handled name; only the final else clears it, so
                    // unrecognised objects play no click.
                    bool soundClickPlay = true; 

					if(releasedItem.name == "Previous")
					{
						interfejsAnimacije.Previous(); 
					}
					else if(releasedItem.name == "Next")
					{
                        interfejsAnimacije.Next();
  					}
					else if(releasedItem.name == "Cetkice_1")
					{
						// Cetkice_1 to Cetkice_4 and Cetkice_14 pick brushes; Cetkice_3 uses the
						// same half point brush as the second size dot.
						farbanjeManager.GetSmallBrush();
					}
					else if(releasedItem.name == "Cetkice_2")
					{
						farbanjeManager.GetMediumBrush();
					}
					else if(releasedItem.name == "Cetkice_3")
					{
						farbanjeManager.GetPointBrushHalf();
					}
					else if(releasedItem.name == "Cetkice_4")
					{
						farbanjeManager.GetLargeBrush();
					}
                    else if (releasedItem.name == "Cetkice_14")
                    {
                        farbanjeManager.GetSprejCetkicu();
                    }
					else if(releasedItem.name == "tackica 1")
					{
						// Each dot picks a point brush size and then fills itself after all three
						// are hollowed: dot 1 picks full, dot 2 half and dot 3 quarter.
						farbanjeManager.GetPointBrushFull();
                        ResetTackiceSprite();
                        tackica1.GetComponent<SpriteRenderer>().sprite = tackaPuna;
					}
					else if(releasedItem.name == "tackica 2")
					{
						farbanjeManager.GetPointBrushHalf();
                        ResetTackiceSprite();
                        tackica2.GetComponent<SpriteRenderer>().sprite = tackaPuna;
                    }
					else if(releasedItem.name == "tackica 3")
					{
						farbanjeManager.GetPointBrushQuater();
                        ResetTackiceSprite();
                        tackica3.GetComponent<SpriteRenderer>().sprite = tackaPuna;
                    }
					else if(releasedItem.name == "Money")
					{
						// The in-app holder's object name comes from Parser, so both Money and
						// MaskaInAppInterface act on whatever name it returns.
						GameObject.Find(Parser.GetInAppHolderName()).GetComponent<InAppLogic>().ShowInAppHolder();
					}
					else if(releasedItem.name == "MaskaInAppInterface")
					{
						GameObject.Find(Parser.GetInAppHolderName()).GetComponent<InAppLogic>().HideInAppHolder();
					}
					else if(releasedItem.name == "AlertClose")
					{
						GameObject.Find("PopupAlert").GetComponent<AlertMessage>().HideAlert();
					}
                    else if (releasedItem.name == "LogInYES")
                    {
                        // Yes hides the popup and then starts the login; No only hides it.
                        GameObject.Find("Server").GetComponent<FacebookManager>().HideLogInPopUp();
                        GameObject.Find("Server").GetComponent<FacebookManager>().UserLogin();
                    }
                    else if (releasedItem.name == "LogInNO")
                    {
                        GameObject.Find("Server").GetComponent<FacebookManager>().HideLogInPopUp();
                    }
					else if(releasedItem.name == "Hand" || releasedItem.name == "HandRight")
					{
						GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = 0;
					}
					else if(releasedItem.name == "Reset")
					{
						// Reset clears the current painting, the stickers and the jewels of
						// StikerManager.currentNail. ResetAll below also resets the texture and
						// removes the jewels from all four ring instances.
						farbanjeManager.farbanje.Clear();
                        stikerManager.Clear();
                        StikerManager.currentNail.GetComponent<NokatBase>().ClearJewel();
					}
					else if(releasedItem.name == "Undo")
					{
						farbanjeManager.farbanje.UndoAction();
					}
                    else if (releasedItem.name == "Copy")
                    {
                        // Copy toggles copy mode: from -1 it shows the five buttons and sets state
                        // 0; from any other state it hides them and sets -1. In both cases it
                        // enables the Copy paste collider, which runs the same toggle once and
                        // then disables itself.
                        if (copyActiveState == -1)
                        {
                            ShowHolderComandCopy();
                        }
                        else
                        {
                            HideHolderComandCopy();
                        }
                        GameObject.Find("Copy paste").GetComponent<BoxCollider>().enabled = true;
                    }
                    else if (releasedItem.name == "Copy paste")
                    {
                        if (copyActiveState == -1)
                        {
                            ShowHolderComandCopy();
                        }
                        else
                        {
                            HideHolderComandCopy();
                        }
                        releasedItem.GetComponent<BoxCollider>().enabled = false;
                    }
                    else if (releasedItem.name.IndexOf("Copy dugme_") != -1)
                    {
                        // In state 0 the tapped button becomes the source: "Copy
                        // dugme_3".Substring(11) is "3", so the state becomes 3. Every line
                        // endpoint moves to the source, and buttons 1, 2, 4 and 5 start idling
                        // after 0, 0.2, 0.6 and 0.8 s.
                        if (copyActiveState == 0)
                        {
                            copyActiveState = int.Parse(releasedItem.name.Substring(11));
                            // All five Copy dugme_ objects must be active for Find to return them,
                            // or this loop throws.
                            for (int i = 1; i <= 5; i++)
                            {
                                GameObject copyDugme = GameObject.Find("Copy dugme_" + i);
                                copyDugme.GetComponent<CopyDugme>().endPosition = releasedItem.transform.position;
                                copyDugme.GetComponent<LineRenderer>().enabled = true;
                                if (releasedItem.name != copyDugme.name)
                                {
                                    copyDugme.GetComponent<CopyDugme>().PlayIdle((i - 1) * 0.2f);
                                }
                            }

                        }
                        else
                        {
                            // A later tap on another button copies from the source to it; for
                            // example, source 3 then button 5 calls CopyFromTo(3, 5). Tapping the
                            // source again copies nothing. Both cases return to state 0 so another
                            // source can be picked.
                            if (releasedItem.name != "Copy dugme_" + copyActiveState)
                            {
                                GameObject tempSaka = Parser.getSakaObject(0);
                                tempSaka.GetComponent<SakaBase>().CopyFromTo(copyActiveState, int.Parse(releasedItem.name.Substring(11)));
                            }
                            copyActiveState = 0;
                            for (int i = 1; i <= 5; i++)
                            {
                                GameObject copyDugme = GameObject.Find("Copy dugme_" + i);
                                // The endpoint goes back to the button's own position, collapsing
                                // its line.
                                copyDugme.GetComponent<CopyDugme>().endPosition = copyDugme.transform.position;
                                copyDugme.GetComponent<LineRenderer>().enabled = false;
                                copyDugme.GetComponent<CopyDugme>().StopIdle();
                            }
                        }
                    }
                    else if (releasedItem.name == "ResetAll")
					{
						// Unlike Reset, this path also calls ResetTexture and uses ClearAll for
						// stickers, the same call that follows a shape change.
						farbanjeManager.farbanje.Clear();
                        farbanjeManager.farbanje.ResetTexture();
                        stikerManager.ClearAll();
                        // Ubij sav jewel koji moze da se cilja

                        GameObject.Find("RingInstanca_0").GetComponent<Jewel>().RemoveJewel();
                        GameObject.Find("RingInstanca_1").GetComponent<Jewel>().RemoveJewel();
                        GameObject.Find("RingInstanca_2").GetComponent<Jewel>().RemoveJewel();
                        GameObject.Find("RingInstanca_3").GetComponent<Jewel>().RemoveJewel();
                    }
                    else if (releasedItem.name == "OPI")
                    {
                        // The category list is refreshed only on an actual switch to LAKOVI; the
                        // shop category coroutine starts either way.
                        if (ModeManager.mode != "LAKOVI")
                        {
                            ModeManager.mode = "LAKOVI";
                            GameObject.Find("KATEGORIJE").GetComponent<ModeManager>().SetListCurrentModeItems(ModeManager.mode);

                        }
                        // StartCoroutine by string needs OpenCategory to be an IEnumerator method
                        // of ShopKarticeManager that takes the mode string as its one argument.
                        GameObject.Find("Polica za kupovinu pozadina").GetComponent<ShopKarticeManager>().StartCoroutine("OpenCategory",ModeManager.mode);
                        GameObject.Find("Lak holder").GetComponent<Animation>().SetOnStart("izalzi lak"); 
                    }

					else if(releasedItem.name == "MaskaScroll")
					{
                            GameObject.Find("Ceo SHOP").GetComponent<Animation>().PlayFromEnd("SHOP izlazi"); 
                            if (ShopKarticeManager.pressedShopItem != null)
                            {
                                ShopKarticeManager.pressedShopItem.HideBuyHolder();
                                ShopKarticeManager.pressedShopItem = null;
                            }
					}
                    else if (releasedItem.name == "Rhinestone_0" || releasedItem.name == "StikerInterface_0" || releasedItem.name == "RingInterface_0" )
                    {
                        // Only rhinestone buttons animate here: the previously chosen one plays
                        // its appear clip backward through AnimationResetCirkoni, then this one
                        // plays it forward. Sticker and ring buttons only place the panel.
                        if (releasedItem.name == "Rhinestone_0")
                        {
                            AnimationResetCirkoni();

							releasedItem.GetComponent<Animation>().PlayFromStart("Gem se pojavljuje");
                        }
                        GameObject tempCirkonInterface = GameObject.Find("cirkon interfejs").gameObject;
                        // Panel slot 0 comes from Parser. With aspectRatio above 0.7, such as 0.75
                        // on 2048x1536, x gains 0.2653; slot 1 gains 0.4653 and slot 2 gains
                        // 0.2653.
                        tempCirkonInterface.transform.localPosition = Parser.getInterfaceChangePlaceVector(0);
                        if (aspectRatio > 0.7f)
                        {
                            tempCirkonInterface.transform.localPosition = new Vector3(tempCirkonInterface.transform.localPosition.x + 0.2653f, tempCirkonInterface.transform.localPosition.y, tempCirkonInterface.transform.localPosition.z);

                        }
                        // Played from its start here; Change and Place play the same clip from its
                        // end.
                        tempCirkonInterface.GetComponent<Animation>().PlayFromStart("Cirkon interfejs izlazi");
					}
                    else if (releasedItem.name == "Rhinestone_1" || releasedItem.name == "StikerInterface_1" || releasedItem.name == "RingInterface_1")
                    {
                        if (releasedItem.name == "Rhinestone_1")
                        {
                            AnimationResetCirkoni();
							releasedItem.GetComponent<Animation>().PlayFromStart("Gem se pojavljuje");
                        }
                        GameObject tempCirkonInterface = GameObject.Find("cirkon interfejs").gameObject;
                        tempCirkonInterface.transform.localPosition = Parser.getInterfaceChangePlaceVector(1);
                        if (aspectRatio > 0.7f)
                        {
							tempCirkonInterface.transform.localPosition = new Vector3(tempCirkonInterface.transform.localPosition.x + 0.4653f, tempCirkonInterface.transform.localPosition.y, tempCirkonInterface.transform.localPosition.z);

                        }

                        tempCirkonInterface.GetComponent<Animation>().PlayFromStart("Cirkon interfejs izlazi");
                    }
                    else if (releasedItem.name == "Rhinestone_2" || releasedItem.name == "StikerInterface_2" || releasedItem.name == "RingInterface_2")
                    {
                        if (releasedItem.name == "Rhinestone_2")
                        {
                            AnimationResetCirkoni();
							releasedItem.GetComponent<Animation>().PlayFromStart("Gem se pojavljuje");
                        }
                        GameObject tempCirkonInterface = GameObject.Find("cirkon interfejs").gameObject;
                        tempCirkonInterface.transform.localPosition = Parser.getInterfaceChangePlaceVector(2);
                        if (aspectRatio > 0.7f)
                        {
							tempCirkonInterface.transform.localPosition = new Vector3(tempCirkonInterface.transform.localPosition.x + 0.2653f, tempCirkonInterface.transform.localPosition.y, tempCirkonInterface.transform.localPosition.z);

                        }

                        tempCirkonInterface.GetComponent<Animation>().PlayFromStart("Cirkon interfejs izlazi");
                    }
					else if(releasedItem.name == "Change")
					{
                        // Change leaves the chosen item, reopens the current shop category and, in
                        // PATERNS mode, replays the lak holder clip.
                        GameObject.Find("cirkon interfejs").GetComponent<Animation>().PlayFromEnd("Cirkon interfejs izlazi");

                        GameObject.Find("Polica za kupovinu pozadina").GetComponent<ShopKarticeManager>().StartCoroutine("OpenCategory",ModeManager.mode);
                        if (ModeManager.mode == "PATERNS")
                        {
                            GameObject.Find("Lak holder").GetComponent<Animation>().SetOnStart("izalzi lak"); 
                        }
					}
					else if(releasedItem.name == "Place")
					{
                        GameObject.Find("cirkon interfejs").GetComponent<Animation>().PlayFromEnd("Cirkon interfejs izlazi");
						
						// The camera returns to the last tapped finger only when Parser reports a
						// zoomed-out view and the mode is not JEWELS. Jewels instead wait for a
						// finger choice from the picker.
						if(Parser.isZoomOut && ModeManager.mode != "JEWELS")
						{
							GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = Parser.lastPrstPresed;
						}
                        // The item is looked up by index: with lastCirkonPresed 2 in CIRKONI mode,
                        // the data comes from Rhinestone_2's Cirkon component.
                        if (ModeManager.mode == "CIRKONI")
                        {
                            stikerManager.AddCirkon(GameObject.Find("Rhinestone_" + Parser.lastCirkonPresed).GetComponent<Cirkon>().dataItem);
                        }
                        else if (ModeManager.mode == "STICKERS")
                        {
                            stikerManager.AddSticker(GameObject.Find("StikerInterface_" + Parser.lastCirkonPresed).GetComponent<Stiker>().dataItem);
                        }
                        else if (ModeManager.mode == "JEWELS")
                        {
                            ShowHolderJewelComand();
                        }
                        else
                        {
                            // Any other mode applies a pattern: index 3 takes the first shelf's
                            // pattern name, and every other index takes the second shelf's.
                            if (Parser.lastCirkonPresed == 3)
                            {
                                farbanjeManager.SetPatern("Polica za kupovinu nova_5");
                            } else
                            { farbanjeManager.SetPatern("drugaPolica za kupovinu nova_5");
								
							}
                        }
                        
                        Debug.Log("ModeManager.mode = " + ModeManager.mode);

                      					}
                    else if (releasedItem.name == "StikerRemove")
                    {
                        // After removal, the sticker command holder moves to the world point for
                        // screen position (-500, -500).
                        stikerovanje.RemoveStiker();
                        SetStikerComandHolder(new Vector3(-500f, -500f, 0f));
                    }
                    else if (releasedItem.name == "StikerCopy")
                    {
                        stikerovanje.CopyStiker();
                    }
                    else if (releasedItem.name == "JewelRemove")
                    {
                        jewelovanje.RemoveJewel();
                        // The jewel command holder moves to the world point for screen position
                        // (500, 500), converted with z 0.
                        SetJewelEditComandHolder(new Vector3(500f, 500f, 0f));
                    }
                    else if (releasedItem.name.IndexOf("NoktiShape_") != -1)
                    {
                        // The flash particle moves to the tapped shape with z lowered by 20 and
                        // emits one particle; the skin colour branch lowers z by 10.
                        GameObject.Find("Bljesak Gem kupovina").transform.position = new Vector3(releasedItem.transform.position.x, releasedItem.transform.position.y, releasedItem.transform.position.z - 20);
                        GameObject.Find("Bljesak Gem kupovina").GetComponent<ParticleSystem>().Emit(1);

                        GameObject.Find("LanguageManager").GetComponent<LanguageManager>().SetPopUpText(false);

                        // Remembered so ShapeChangeOK can apply the shape after confirmation.
                        lastShapePressed = releasedItem.name;

                        // With stones or stickers present, the change waits for the popup; without
                        // them the shape is set at once. "NoktiShape_" is 11 characters, so
                        // "NoktiShape_4" passes "4", and stickers are cleared only if SetShape
                        // returns true.
                        if (GameObject.Find("Farbanje").GetComponent<StikerManager>().HaveCirkonStiker())
                        {
                            GameObject.Find("Popup reset").transform.localPosition = new Vector3(-167.2771f, 2.136738f, 27.22375f);
                            GameObject.Find("Popup reset").GetComponent<Animation>().PlayFromStart("Popup reset");
                            SoundManager.PlayPopout();
                            // The shared popup's buttons are renamed only the first time. After
                            // that, their taps reach the ShapeChange branches below instead of
                            // FinishSaveOK and FinishSaveClose.
                            if (GameObject.Find("Popup reset").transform.Find("ShapeChangeOK") == null)
                            {
                                GameObject.Find("Popup reset").transform.Find("FinishSaveOK").name = "ShapeChangeOK";
                                GameObject.Find("Popup reset").transform.Find("FinishSaveClose").name = "ShapeChangeClose";
                            }

                        }
                        else
                        {
                            GameObject tempSaka = Parser.getSakaObject(0);
                            if (tempSaka.GetComponent<SakaBase>().SetShape(lastShapePressed.Substring(11)))
                            {
                                stikerManager.ClearAll();
                            }
                        }
				}
                    else if (releasedItem.name == "ShapeChangeClose")
                    {
                        // Close moves the popup to y 20.14 instead of the 2.14 used to show it,
                        // and applies no shape.
                        GameObject.Find("Popup reset").transform.localPosition = new Vector3(-167.2771f, 20.136738f, 27.22375f);
				}
                    else if (releasedItem.name == "ShapeChangeOK")
                    {
                        GameObject.Find("Popup reset").transform.localPosition = new Vector3(-167.2771f, 20.136738f, 27.22375f);
                        GameObject tempSaka = Parser.getSakaObject(0);
                        if (tempSaka.GetComponent<SakaBase>().SetShape(lastShapePressed.Substring(11)))
                        {
                            stikerManager.ClearAll();
                        }
				}
                    else if (releasedItem.name == "FinishSaveClose")
                    {
                        // Close shows the "Save" ad before returning to the main menu; OK saves
                        // the design instead.
                        Parser.ShowAd("Save");
                        GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>().GotoMainMenu();
				}
                    else if (releasedItem.name == "FinishSaveOK")
                    {
                        GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>().SaveDesign();
				}
                    else if (releasedItem.name.IndexOf("BojaKoze_") != -1)
                    {
                        GameObject.Find("Bljesak Gem kupovina").transform.position = new Vector3(releasedItem.transform.position.x, releasedItem.transform.position.y, releasedItem.transform.position.z - 10);
                        GameObject.Find("Bljesak Gem kupovina").GetComponent<ParticleSystem>().Emit(1);
                        GameObject tempSaka = Parser.getSakaObject(0);
                        // "BojaKoze_" is 9 characters, so "BojaKoze_2" passes 2; a non-numeric
                        // suffix makes int.Parse throw.
                        tempSaka.GetComponent<SakaBase>().SetBojaKoze(int.Parse(releasedItem.name.Substring(9)));
                    }
                    else if(releasedItem.name == "Polica za kupovinu nova_5")
                    {
                        // Both shelf buttons switch to PATERNS if needed and open the panel at
                        // slot 3 or 4. Place later reads lastCirkonPresed to choose between these
                        // two shelf names.
                        if (ModeManager.mode != "PATERNS")
                        {
                            ModeManager.mode = "PATERNS";
                            GameObject.Find("KATEGORIJE").GetComponent<ModeManager>().SetListCurrentModeItems(ModeManager.mode);
                        }
                       
						GameObject.Find("cirkon interfejs").transform.localPosition = Parser.getInterfaceChangePlaceVector(3);
						GameObject.Find ("cirkon interfejs").GetComponent<Animation> ().PlayFromStart ("Cirkon interfejs izlazi");
                    }
                    else if (releasedItem.name == "drugaPolica za kupovinu nova_5")
                    {
                        if (ModeManager.mode != "PATERNS")
                        {
                            ModeManager.mode = "PATERNS";
                            GameObject.Find("KATEGORIJE").GetComponent<ModeManager>().SetListCurrentModeItems(ModeManager.mode);
                        }
						GameObject.Find("cirkon interfejs").transform.localPosition = Parser.getInterfaceChangePlaceVector(4);
						GameObject.Find ("cirkon interfejs").GetComponent<Animation> ().PlayFromStart ("Cirkon interfejs izlazi");
                    }

					else if(releasedItem.name.IndexOf("Dugme da bira prst_") != -1)
					{
						// "Dugme da bira prst_" is 19 characters, so "Dugme da bira prst_2"
						// targets RingInstanca_2, using the dataItem of the RingInterface_ object
						// numbered by lastCirkonPresed.
						HideHolderJewelComand();
						GameObject.Find("RingInstanca_"+releasedItem.name.Substring(19)).GetComponent<Jewel>().SetJewel(GameObject.Find ("RingInterface_" + Parser.lastCirkonPresed.ToString()).GetComponent<Jewel>().dataItem);
						
					}
					else if(releasedItem.name == "PHOTO")
					{
                        GameObject.Find("Blic").GetComponent<Blic>().opaliBlic();
					}
                    else if (releasedItem.name == "Watch video")
                    {
                        PlayVideoV4VC();
                    }
                    else if (releasedItem.name == "Download")
                    {
                        string url = GameObject.Find("Aplikacija").GetComponent<Aplikacija>().GetUrlDownloadInstall();
                        // The literal string "null" marks a missing link, and the button is then
                        // deactivated. Otherwise the link opens, and two PlayerPrefs keys are set
                        // to 1 and saved at once; one of the keys is the URL itself.
                        if (url != "null")
                        {
                            Application.OpenURL(url);
                            UnityEngine.Debug.Log("Otvara url " + url);
						     PlayerPrefs.SetInt(url,1);
                            PlayerPrefs.SetInt("DownLoadInstall", 1);
                            PlayerPrefs.Save();
					}
                        else
                        {
						releasedItem.SetActive(false);
                        }
                    }

                    else if (releasedItem.name == "Log in")
                    {
                        GameObject.Find("Server").GetComponent<FacebookManager>().UserLogin();
                    }
                    else if (releasedItem.name == "Visit")
                    {
                        GameObject.Find("Server").GetComponent<FacebookManager>().OpenPage();
                    }
                    else if (releasedItem.name == "share1")
                    {
                        // Each share button seeds the text, opens the keyboard and sets shareType.
                        // It also schedules PostaviText so the editor shows the seed text before
                        // any typing.
                        keyboardText = LanguageManager.shareText + " @example_handle";
                        ShowTastature();
                        shareType = "2";
                        Invoke("PostaviText", 0.001f);

                    }
                    else if (releasedItem.name == "share2")
                    {
                        keyboardText = LanguageManager.shareText;
                        ShowTastature();
                        shareType = "1";
                        Invoke("PostaviText", 0.001f);
                    }
                    else if (releasedItem.name == "share3")
                    {
                        keyboardText = string.Empty;
                        ShowTastature();
                        shareType = "0";
                        Invoke("PostaviText", 0.001f);
                    }
                    else if (releasedItem.name == "TextEditor")
                    {
                        // Tapping the text editor closes the keyboard without sharing.
                        SoundManager.PlayClick();
                        HideTastatura();
                    }
                    else if (releasedItem.name == "PHOTO MODE SHARE")
                    {
                        // Sets Flag 2 on the Animator, as Escape does, and then shows the "Share"
                        // ad.
                        GameObject.Find("PHOTO MODE SHARE").GetComponent<Animator>().SetInteger("Flag", 2);
                        Parser.ShowAd("Share");
					}
                    else if (releasedItem.name == "POZE")
                    {
                        GameObject.Find("Poze i pozadine").GetComponent<AnimPozePozadine>().OnClickPoze();
                    }
                    else if (releasedItem.name == "POZADINE")
                    {
                        GameObject.Find("Poze i pozadine").GetComponent<AnimPozePozadine>().OnClickPozadine();
				}
                    else if (releasedItem.name == "Poza1" || releasedItem.name == "Poza2" || releasedItem.name == "Poza3" || releasedItem.name == "Poza4")
                    {
                        // The tapped object's own name is passed on, so renaming a Poza or
                        // pozadina object changes what SetPoza or SetPozadina receives.
                        GameObject.Find("Poze i pozadine").GetComponent<AnimPozePozadine>().SetPoza(releasedItem.name);
				}
                    else if (releasedItem.name == "pozadina1" || releasedItem.name == "pozadina2" || releasedItem.name == "pozadina3" || releasedItem.name == "pozadina4")
                    {
                        GameObject.Find("Poze i pozadine").GetComponent<AnimPozePozadine>().SetPozadina(releasedItem.name);
                    }
                    else if(releasedItem.name == "day1")
                    {
                        GameObject.Find("IN App Holder desni").GetComponent<DailyRewards>().GetDailyRewards();
                    }
                    else
                    {
                        soundClickPlay = false; 
                    }
                    if (soundClickPlay)
                    {
                        SoundManager.PlayClick();
                    }
                }
			}
            // Runs on every release, tap or not, so the flags stay set for 0.1 s after release
            // instead of clearing in this frame.
            Invoke("ResetModeFlags", 0.1f);
		}
        else if (Input.GetMouseButton(0))
        { 
            // The threshold uses integer division: 1920 / 200 gives 9 px, and a screen under 200
            // px wide gives 0. Below the threshold the stored position is kept, so small moves add
            // up until they pass it.
            if (Vector2.Distance(prethodnaPozicija, Input.mousePosition) > (Screen.width / 200))
            {
                if (isStikerZoomMode)
                {
                    // The horizontal pixel delta is divided by the camera aspect, so at 16:9 a 40
                    // px move gives 22.5. The stored position then advances, so each step applies
                    // only new movement.
                    float tempDx = (Input.mousePosition.x - prethodnaPozicija.x) / GetComponent<Camera>().aspect;
                    prethodnaPozicija = Input.mousePosition;
                    stikerovanje.ZoomStiker(tempDx);
                }
                else if (isStikerRotationMode)
                {
                    float tempDx = (Input.mousePosition.x - prethodnaPozicija.x) / GetComponent<Camera>().aspect;
                    prethodnaPozicija = Input.mousePosition;
                    stikerovanje.RotateStiker(tempDx);
                }
            }
        }
	}
   
    /// <summary>
    /// Called through Invoke 0.1 s after every release.
    /// </summary>
    private void ResetModeFlags()
    {
        isStikerRotationMode = false;	
        isStikerZoomMode = false;
        isStikerRemovePresed = false;
        isStikerCopyPresed = false ;
        isJewelRemovePresed = false;

    }
    /// <summary>
    /// Hollows all three dots so the caller can fill exactly one.
    /// </summary>
    private void ResetTackiceSprite()
    {
        tackica1.GetComponent<SpriteRenderer>().sprite = tackaSuplja;
        tackica2.GetComponent<SpriteRenderer>().sprite = tackaSuplja;
        tackica3.GetComponent<SpriteRenderer>().sprite = tackaSuplja;
    }
    /// <summary>
    /// Returns the first collider hit within 500 units on layer 0 only (mask 1 &lt;&lt; 0 = 1), or
    /// null. It uses 3D physics, so buttons need 3D colliders to be tappable.
    /// </summary>
    private GameObject RaycastFunction(Vector3 vector)
    {
        int layerMask = 1 << 0;
	
		Ray ray = GetComponent<Camera>().ScreenPointToRay(vector);
			
		RaycastHit hit;
		
		if (Physics.Raycast (ray, out hit, 500.0f,layerMask)) 
		{
			return hit.collider.gameObject;
		}
		return null;
    }

    public void SetStikerComandHolder(Vector3 screenPosition)
    {
     // The screen position is converted to world x and y, but z is fixed at 20 regardless of the
     // conversion.
     stikerComandHolder.transform.position = new Vector3(GetComponent<Camera>().ScreenToWorldPoint(screenPosition).x, GetComponent<Camera>().ScreenToWorldPoint(screenPosition).y, 20f);
    }

    public void SetJewelEditComandHolder(Vector3 screenPosition)
    {
        // Unlike the sticker holder, the converted world point is used whole, including its z.
        jewelEditComandHolder.transform.position = GetComponent<Camera>().ScreenToWorldPoint(screenPosition);
    }

    public void ShowUndoButton()
    {
        // Show and hide differ only in x, 1.65892 versus 555.65894; the button stays active, so
        // Find calls for it keep working.
        undoButton.transform.localPosition = new Vector3(1.65892f, -2.373047f, 0.532259f);
    }

    public void HideUndoButton()
    {
        undoButton.transform.localPosition = new Vector3(555.65894f, -2.373047f, 0.532259f);
    }

    public void HideHolderJewelComand()
    {
        // Hide and show differ only in x, -563.341 versus -163.341.
        holderJewelComand.transform.localPosition = new Vector3(-563.341f, 0.9492151f, 0f);
    }

    public void ShowHolderJewelComand()
    {
        holderJewelComand.transform.localPosition = new Vector3(-163.341f, 0.9492151f, 0f);
        // Every child needs an Animation with a "Bira prst" clip, since each one is played from
        // its start.
        foreach (Transform child in holderJewelComand.transform)
        {
            child.GetComponent<Animation>().PlayFromStart("Bira prst");
        }
    }
	public void AnimationResetCirkoni()
	{
		
		// Only indices 0 to 2 are reversed here; -1 and values of 3 or more are skipped.
		if(Parser.lastCirkonPresed != -1 && Parser.lastCirkonPresed < 3)
		{
			GameObject.Find("Rhinestone_" + Parser.lastCirkonPresed).GetComponent<Animation>().PlayFromEnd("Gem se pojavljuje");
		}
	}

    /// <summary>
    /// Enters copy mode: all five buttons play their in clip, the state becomes 0 and the camera
    /// target becomes 6. The current palette and the right interface also move aside.
    /// </summary>
    public void ShowHolderComandCopy()
    {
        for (int i = 1; i <= 5; i++)
        {
            GameObject tempButton = GameObject.Find("Copy dugme_" + i);
            tempButton.GetComponent<Animation>().PlayFromStart("CopyPaste in");
        }
        copyActiveState = 0;
        GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = 6;

        GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>().MoveCurrentModPaleta();
        GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>().interfaceRight.GetComponent<Animation>().PlayFromEnd("Interfejs desni se sklanja");
    }

    /// <summary>
    /// Reverse of ShowHolderComandCopy: the clips play backward, the lines are hidden, the state
    /// becomes -1, the camera target returns to 0 and the right interface clip plays forward.
    /// </summary>
    public void HideHolderComandCopy()
    {
        for (int i = 1; i <= 5; i++)
        {
            GameObject tempButton = GameObject.Find("Copy dugme_" + i);
            tempButton.GetComponent<Animation>().PlayFromEnd("CopyPaste in");
            tempButton.GetComponent<LineRenderer>().enabled = false;
        }
        copyActiveState = -1;
        GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = 0;
        GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>().interfaceRight.GetComponent<Animation>().PlayFromStart("Interfejs desni se sklanja");
    }

    /// <summary>
    /// Captures the screen into a texture and shows it in the share photo. This camera is disabled
    /// and the watermark shown for one frame, so the captured frame lacks what only this camera
    /// draws but includes the watermark. Both are restored right after WaitForEndOfFrame.
    /// </summary>
    private IEnumerator SetScreenShootShare()
    {
        // We should only read the screen buffer after rendering is complete
        GetComponent<Camera>().enabled = false;

        GameObject.Find("WatherMark").GetComponent<SpriteRenderer>().enabled = true;

        yield return new WaitForEndOfFrame();
        GetComponent<Camera>().enabled = true;
        GameObject.Find("WatherMark").GetComponent<SpriteRenderer>().enabled = false;


        // Create a texture the size of the screen, RGB24 format
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        // Read screen contents into the texture
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        // ReadPixels copies the frame just rendered; Apply(false, false) uploads it without
        // mipmaps and keeps it readable for EncodeToPNG.
        texture.Apply(false, false);
        
        yield return new WaitForEndOfFrame();
        // The PNG goes to Parser.GetDataPath(), while ShareTo reads SaveForShare.png from
        // Application.persistentDataPath; the two folders must agree for the shared file to be
        // this capture.
        byte[] bytes = texture.EncodeToPNG();
        System.IO.File.WriteAllBytes(Parser.GetDataPath()+"/SaveForShare.png", bytes);
        Transform tempModoPhotoShare = GameObject.Find("PHOTO MODE SHARE").transform;
		// A UV scale x of height/width and an offset of (1 - scale)/2 centre a strip of the
		// capture. At 1920x1080 the scale is 0.5625 and the offset 0.21875, showing the middle
		// 56.25% of the width.
		float tempAspect = (float)Screen.height / (float)Screen.width;
		tempModoPhotoShare.Find ("Photo_0").GetChild (0).GetComponent<Renderer> ().material.mainTextureScale= new Vector2 (tempAspect, 1.0f);
		tempModoPhotoShare.Find ("Photo_0").GetChild (0).GetComponent<Renderer> ().material.mainTextureOffset = new Vector2 ((1.0f - tempAspect)/2.0f,0);
		// The previous texture is kept and destroyed a frame after the new one is assigned, so
		// each capture frees the one before it.
		Texture oldTexture = tempModoPhotoShare.Find ("Photo_0").GetChild (0).GetComponent<Renderer> ().material.mainTexture;
        tempModoPhotoShare.Find("Photo_0").GetChild(0).GetComponent<Renderer>().material.mainTexture = texture;
        // Grey at 201/255 with alpha 128/255, about half opacity.
        tempModoPhotoShare.Find("Photo_0").GetChild(0).GetComponent<Renderer>().material.color = new Color(201f / 255f, 201f / 255f, 201f / 255f, 128f / 255f);
        yield return new WaitForEndOfFrame();
		Destroy (oldTexture);
		tempModoPhotoShare.localPosition = new Vector3(-166.6672f, 2.686989f, 8.738018f);
		// Flag 1 shows the photo; Escape and a tap on the photo set Flag 2.
		tempModoPhotoShare.GetComponent<Animator> ().SetInteger ("Flag",1);
		GetComponent<Camera>().enabled = true;

    }

    /// <summary>
    /// Facebook posts through FacebookManager. Instagram and Twitter call a Java method named by
    /// the function string on the current Android activity, passing the saved PNG path and the text
    /// of TextEditor's "New Text" mesh.
    /// </summary>
    public void ShareTo(string function)
    {
        switch (function)
        {
            case "ShareToFacebook":
                GameObject.Find("Server").GetComponent<FacebookManager>().SharePost();
                break;
            case "ShareToInstagram":
            case "ShareToTwitter":
                UnityEngine.Debug.Log("ShareTo: " + function);
                // The using blocks dispose the Java references after the call; the activity must
                // define a method with exactly this name that takes two strings.
                using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        currentActivity.Call(function, Application.persistentDataPath + "/SaveForShare.png", GameObject.Find("TextEditor").transform.Find("New Text").GetComponent<TextMesh>().text);
                    }
                }
                break;
        }

    }
    void ShowTastature()
    {
        // Opens an ASCII-capable keyboard seeded with keyboardText, with autocorrect, multiline,
        // secure and alert all off, and moves the editor to its shown position.
        keyBoard = TouchScreenKeyboard.Open(keyboardText, TouchScreenKeyboardType.ASCIICapable, false, false, false,false, "Enter post");
        postText.transform.localPosition = new Vector3(-161.1551f, -3.693108f, 5.699476f);
    }
    void HideTastatura()
    {
        Debug.Log("HideTastatura");
        // With no keyboard open, only the editor moves. Otherwise the keyboard is deactivated and
        // the reference cleared, which is the state that Update and Escape test.
        if (keyBoard != null)
        {
            keyBoard.active = false;
            keyBoard = null;
        }
        // y 33.39 here versus -3.69 while shown.
        postText.transform.localPosition = new Vector3(-161.1551f, 33.38693f, 5.699476f);
    }

    /// <summary>
    /// Greedy word wrap measured on the real TextMesh: each word is added to the current line and
    /// the mesh is set to that line. When the half-width extents.x exceeds bound, a newline is
    /// emitted and the line restarts with that word; for example, "Share my nails" overflowing at
    /// "nails" gives "Share my \nnails ". The mesh is left holding only the last line, so the
    /// caller must assign the returned string.
    /// </summary>
    string WrapKeyboardText(string text, TextMesh texmesh, float bound)
    {
        // Splits on single spaces only, so double spaces yield empty words, and empty text returns
        // a single space.
        string[] words = text.Split(new char[] { ' ' });
        string resultString = string.Empty;
        string tempWordHolder = string.Empty;
        for (int i = 0; i < words.Length; i++)
        {
            tempWordHolder += words[i] + " ";
            texmesh.text = tempWordHolder;
            if (texmesh.GetComponent<Renderer>().bounds.extents.x > bound)
            {
                tempWordHolder = words[i] + " ";
                texmesh.text = tempWordHolder;
                if (texmesh.GetComponent<Renderer>().bounds.extents.x > bound)
                {
                    if (words[i].Contains("https"))
                    {
                        words[i] = words[i].Replace("https://", string.Empty);
                        words[i] = words[i].Replace("//:https", string.Empty);
                    }
                }
                // The newline is added even when the very first word overflows, so the result can
                // begin with a line break.
                resultString += "\n" + words[i] + " ";
            }
            else
            {
                resultString += words[i] + " ";
            }
        }
        return resultString;
    }

    void PostaviText()
    {
        // Wraps keyboardText at half-width 8.45 using the editor's first child TextMesh, then
        // writes the result back to that same mesh.
        postText.transform.GetChild(0).GetComponent<TextMesh>().text = WrapKeyboardText(keyboardText, postText.transform.GetChild(0).GetComponent<TextMesh>(), 8.45f);
       
    }
    public void PlayVideoV4VC()
    {
       ZenvirixCMS.Instance.IsActionLoaded("Reward");       
     }

}
