/*
 * Drives the main menu scene. On Awake it loads the saved-designs XML and hands the text to
 * Parser; on the first run it seeds that XML from a bundled resource and creates the save folders.
 * Start prepares the menu animations and picks either the intro or the shorter loading state,
 * depending on Parser.isFirstStart. Each frame, Update turns Escape into a back, settings-close or
 * exit-ad action, and turns a mouse press and release over the same named collider into one button
 * action, enlarging the listed buttons while they are held. Coroutines stagger the flag list
 * animation and delay the async load of scene 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Must sit on an object with a Camera component, because RaycastFunction casts its ray from
/// GetComponent&lt;Camera&gt;().
/// </summary>
public class InterfejsMain : MonoBehaviour {
    /// <summary>
    /// Set on each press and kept until the next one, so the release handler can compare it with
    /// releasedItem and shrink it back.
    /// </summary>
    private GameObject clickedItem;
    private GameObject releasedItem;
    private GameObject loadingPaket;
    private GameObject backToMain;
    /// <summary>
    /// Set on the first New tap and never cleared in this class, so later taps cannot start
    /// LoadFarbanjeScena a second time.
    /// </summary>
    private bool isNewPressed;
    // Use this for initialization

    void Awake()
    {
        //file exists?
        string result;
        // The PlayerPrefs key, not the file, marks whether a save exists; the key is written only
        // after the first parse below, so on the first run both checks see it missing.
        if (PlayerPrefs.HasKey("isFirstStart"))
        {
            // Reads the whole saved-designs file into one string; the using block closes the
            // reader before the text is parsed.
            string filePathLoad = System.IO.Path.Combine(Parser.GetDataPath(), "Save/XML/SavedItems.xml");
            using (System.IO.StreamReader reader = new System.IO.StreamReader(filePathLoad))
            {
                result = reader.ReadToEnd();
            }
        }
        else
        {
            // First run: the starting design list comes from the bundled TextAsset at
            // Resources/XML/StartSave instead of from disk.
            TextAsset savedItems = (TextAsset)Resources.Load("XML/StartSave");
            result = savedItems.ToString();

            // Creates Save and its XML and Textures subfolders; CreateDirectory leaves folders
            // that already exist untouched.
            string filePath = System.IO.Path.Combine(Parser.GetDataPath(), "Save");
            System.IO.Directory.CreateDirectory(filePath);

            filePath = System.IO.Path.Combine(Parser.GetDataPath(), "Save/XML");
            System.IO.Directory.CreateDirectory(filePath);

            filePath = System.IO.Path.Combine(Parser.GetDataPath(), "Save/Textures");
            System.IO.Directory.CreateDirectory(filePath);
        }

        Debug.Log("result: " + result);
        // Parsing runs for both sources, so the design list is filled the same way on the first
        // and on later runs.
        Parser.ReadXMLsavedDesign(result);

        // First run only: sets the prefs key, sets SaveIndex to 2 and writes the just-parsed
        // designs back, so the next Awake takes the file branch.
        if (!PlayerPrefs.HasKey("isFirstStart"))
        {
            PlayerPrefs.SetInt("isFirstStart", 1);
            PlayerPrefs.SetInt("SaveIndex", 2);
            Parser.SaveXMLsavedDesign();
        }


    }

    void Start () {
        MyPlayer.SetPlayer();
        backToMain = GameObject.Find("BackToMain").gameObject;
        backToMain.GetComponent<Animation>().SetOnStart("Back to menu");
        
        loadingPaket = GameObject.Find("Loading paket").gameObject;
        // Parser.isFirstStart is a static flag, separate from the PlayerPrefs key; it is cleared
        // once the intro plays, so re-entering this scene in the same session takes the else
        // branch.
        if (Parser.isFirstStart == true)
        {
			Debug.Log("Statujem PRVI put.");
			Parser.isFirstStart = false;
            GameObject.Find("intro paket").transform.Find("LOADING").GetComponent<Animation>().PlayFromStart("Intro privanex");
        }
        else
        {
            Debug.Log("Startujem DRUGI put.");
            // Later entries skip the intro: the first loading sprite is hidden, the loading group
            // is moved to a fixed x, its animator flag is set to 2 and the spinner clip is
            // prepared with SetOnStart.
            GameObject.Find("intro paket").transform.Find("LOADING").Find("Loading_1").GetComponent<SpriteRenderer>().enabled = false;
            loadingPaket.transform.position = new Vector3(-105.5647f, loadingPaket.transform.position.y, loadingPaket.transform.position.z);
            loadingPaket.transform.Find("LOADING").GetComponent<Animator>().SetInteger("flag", 2);
            loadingPaket.transform.Find("Loading odvojen").GetComponent<Animation>().SetOnStart("Loading vrti dolazi");
        }

        GameObject.Find("MENI prvi").GetComponent<Animation>().SetOnStart("Settings izlazi");
        GameObject.Find("MENI prvi").GetComponent<Animation>().SetOnEnd("Meni izlazi");

        // Deactivated objects drop out of raycasts, so these two names in the press-scaling list
        // cannot match while the buttons stay inactive.
        GameObject.Find("Dugme RemoveAds").SetActive(false);
        GameObject.Find("Dugme Restore").SetActive(false);
    }

    // Update is called once per frame
    void Update () {
        // Escape acts in priority order: a camera moved past local x 0.1 returns to the menu;
        // otherwise a hidden Load button reverses the Settings izlazi clip; otherwise the exit ad
        // is requested.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (GameObject.Find("Main Camera").transform.localPosition.x > 0.1f)
            {
                BackToMain();
            }
            else if (GameObject.Find("MENI prvi").transform.Find("Dugme Load").GetComponent<Renderer>().enabled == false)
            {
                GameObject.Find("MENI prvi").GetComponent<Animation>().PlayFromEnd("Settings izlazi");
            }
            else
            {
                Parser.ShowAd("Exit");
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            clickedItem = RaycastFunction(Input.mousePosition);
            // Presses are ignored while the Loading_0 sprite is shown, so no button reacts during
            // the loading overlay.
            if (clickedItem != null && GameObject.Find("Loading_0").GetComponent<SpriteRenderer>().enabled == false)
            {
                // Only these names get press feedback; the IndexOf test also covers the numbered
                // flags, e.g. Izabrana zastava7.
                if (
                    clickedItem.name == "Dugme New" ||
                    clickedItem.name == "Dugme inventori" ||
                    clickedItem.name == "Dugme Load" ||
                    clickedItem.name == "Dugme Sound" ||
                    clickedItem.name == "Dugme Back" ||
                    clickedItem.name == "Dugme Rate" ||
                    clickedItem.name == "Dugme RemoveAds" ||
                    clickedItem.name == "Dugme Restore" ||
                    clickedItem.name == "BackToMain" ||
                    clickedItem.name == "Delete" ||
                    clickedItem.name == "Textura Dugmici_12" ||
                    clickedItem.name == "Textura Dugmici_11" ||
                    clickedItem.name == "Izabrana zastava" ||
                    clickedItem.name == "AlertClose" ||
                    clickedItem.name.IndexOf("Izabrana zastava") != -1 ||
                    clickedItem.name == "day1"
                    )
                {
                    // Scales by 1.2 on press; the release handler divides by the same factor, e.g.
                    // 1.0 to 1.2 and back to 1.0.
                    clickedItem.transform.localScale = new Vector3(clickedItem.transform.localScale.x * 1.2f, clickedItem.transform.localScale.y * 1.2f, clickedItem.transform.localScale.z * 1.2f);
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            releasedItem = RaycastFunction(Input.mousePosition);

            //Povratak skaliranja na originalnu velicinu
            //ukoliko neko liceka i povuce se dugmic nece se aktivirati
            if (clickedItem != null && GameObject.Find("Loading_0").GetComponent<SpriteRenderer>().enabled == false)
            {
                if (
                    clickedItem.name == "Dugme New" ||
                    clickedItem.name == "Dugme inventori" ||
                    clickedItem.name == "Dugme Load" ||
                    clickedItem.name == "Dugme Sound" ||
                    clickedItem.name == "Dugme Back" ||
                    clickedItem.name == "Dugme Rate" ||
                    clickedItem.name == "Dugme RemoveAds" ||
                    clickedItem.name == "Dugme Restore" ||
                    clickedItem.name == "BackToMain" ||
                    clickedItem.name == "Delete" ||
                    clickedItem.name == "Textura Dugmici_12" ||
                    clickedItem.name == "Textura Dugmici_11" ||
                    clickedItem.name == "Izabrana zastava" ||
                    clickedItem.name == "AlertClose" ||
                    clickedItem.name.IndexOf("Izabrana zastava") != -1 ||
                    clickedItem.name == "day1"
                    )
                {
                    // Shrinks clickedItem, not releasedItem, so a button that is pressed and then
                    // dragged off still returns to its size.
                    clickedItem.transform.localScale = new Vector3(clickedItem.transform.localScale.x / 1.2f, clickedItem.transform.localScale.y / 1.2f, clickedItem.transform.localScale.z / 1.2f);
                }
            }

            // An action fires only when press and release hit objects with the same name; because
            // names are compared, two distinct objects sharing a name would also count.
            if (releasedItem != null && clickedItem != null)
            {
                Debug.Log("Klikno sam na: " + releasedItem.name);
                //ukoliko smo pogodili isti item
                if (clickedItem.name == releasedItem.name)
                {
                    //osiguranje za zvuk klika
                    bool isClicked = true;
                    if (releasedItem.name == "Dugme New")
                    {
                        if (!isNewPressed)
                        {
                            // The flag is set before the coroutine starts, so a second release
                            // during the load delay is ignored; the saved-item selection is
                            // cleared before the scene change begins.
                            isNewPressed = true;

                            Parser.saveItemPressed = null;
                            StartCoroutine("LoadFarbanjeScena");
                        }
                    }
                    else if (releasedItem.name == "Dugme inventori")
                    {
                        // The Load button's visibility decides which menu clip is reversed:
                        // visible plays Meni izlazi backwards, hidden plays Settings izlazi
                        // backwards.
                        if (releasedItem.transform.parent.Find("Dugme Load").GetComponent<SpriteRenderer>().enabled == true)
                        {
                            releasedItem.transform.parent.GetComponent<Animation>().PlayFromEnd("Meni izlazi");
                        }
                        else
                        {
                            releasedItem.transform.parent.GetComponent<Animation>().PlayFromEnd("Settings izlazi");
                        }
                    }
                    else if (releasedItem.name == "Dugme Load")
                    {
                        GameObject.Find("Load Album").GetComponent<LoadKarticeManager>().OpenCategory();
                        // PlayFromStartWithWait returns an enumerator, so it runs only through
                        // StartCoroutine; 1.2f is passed as its wait while the album opens at
                        // once.
                        StartCoroutine(backToMain.GetComponent<Animation>().PlayFromStartWithWait("Back to menu", 1.2f));
                        
                    }
                    else if (releasedItem.name == "Dugme Sound")
                    {
                        // Sound is toggled first, then the button's New Text label is refreshed
                        // from the new state.
                        SoundManager.SoundSwitch();
                        GameObject.Find("LanguageManager").GetComponent<LanguageManager>().SetSoundOn(releasedItem.transform.Find("New Text").gameObject);
                    }
                    else if (releasedItem.name == "Dugme Back")
                    {
                        // Logs in when logInStatus equals LanguageManager.logIn and logs out
                        // otherwise; both calls go through the FacebookManager on the Server
                        // object.
                        if (LanguageManager.logInStatus == LanguageManager.logIn)
                        {
                            GameObject.Find("Server").GetComponent<FacebookManager>().UserLogin();
                        }
                        else
                        {
                            GameObject.Find("Server").GetComponent<FacebookManager>().UserLogOut();
                        }
                    }

                    //backToMain
                    else if (releasedItem.name == "BackToMain")
                    {
                        BackToMain();
                    }
                    else if (releasedItem.name == "Delete")
                    {
                        // Delete plays the card's delete clip forward; the Textura Dugmici_12
                        // branch below reverses it.
                        releasedItem.transform.parent.GetComponent<Animation>().PlayFromStart("slika load delete");
                    }
                    else if (releasedItem.name == "LogInYES")
                    {
                        // The popup is hidden before the login starts.
                        GameObject.Find("Server").GetComponent<FacebookManager>().HideLogInPopUp();
                        GameObject.Find("Server").GetComponent<FacebookManager>().UserLogin();
                    }
                    else if (releasedItem.name == "LogInNO")
                    {
                        GameObject.Find("Server").GetComponent<FacebookManager>().HideLogInPopUp();
                    }
                    else if (releasedItem.name == "Textura Dugmici_12")
                    {
                        // Inside a load card, the Load? label's renderer tells which prompt is up:
                        // visible means load, hidden means delete; _12 backs out of either and
                        // clears pressedLoadItem on the load path.
                        if (releasedItem.transform.parent.Find("Load?").GetComponent<MeshRenderer>().enabled == true)
                        {
                            releasedItem.transform.parent.parent.GetComponent<Animation>().PlayFromEnd("Selektovana slika load");
                            pressedLoadItem = null;
                        }
                        else
                        {
                            releasedItem.transform.parent.parent.GetComponent<Animation>().PlayFromEnd("slika load delete");
                        }
                    }
                    else if (releasedItem.name == "Textura Dugmici_11")
                    {
                        if (releasedItem.transform.parent.Find("Load?").GetComponent<MeshRenderer>().enabled == true)
                        {
                            // _11 confirms the prompt: the card's LoadItem loads or deletes its
                            // data, chosen by the same Load? check.
                            releasedItem.transform.parent.parent.GetComponent<LoadItem>().LoadItemData();
                        }
                        else
                        {
                            releasedItem.transform.parent.parent.GetComponent<LoadItem>().DeleteItemData();
                        }
                    }

                    else if (releasedItem.name == "Izabrana zastava")
                    {
                        // The exact name is tested before the IndexOf branch because that branch
                        // would match it too; an enabled Izabrana zastava1 sprite is taken as the
                        // open list, so this toggles the list.
                        if (GameObject.Find("Izabrana zastava1").GetComponent<SpriteRenderer>().enabled == true)
                        {
                            StartCoroutine("LanguageInterface", false);
                        }
                        else
                        {
                            StartCoroutine("LanguageInterface", true);
                        }
                    }
                    else if (releasedItem.name.IndexOf("Izabrana zastava") != -1)
                    {
                        // Numbered flags act only while the list is open: the chosen sprite is
                        // copied to the main flag, the language is set from the object's name and
                        // the list closes.
                        if (GameObject.Find("Izabrana zastava1").GetComponent<SpriteRenderer>().enabled == true)
                        {
                            //update zastave sa pravom zastavom:
                            GameObject.Find("Izabrana zastava").GetComponent<SpriteRenderer>().sprite = releasedItem.GetComponent<SpriteRenderer>().sprite;
                            GameObject.Find("LanguageManager").GetComponent<LanguageManager>().SetLanguageFromMainInterfejs(releasedItem.name);

                            StartCoroutine("LanguageInterface", false);
                        }
                    }
                    else if (releasedItem.name == "Dugme Rate")
                    {
                        GameObject.Find("Aplikacija").GetComponent<Aplikacija>().RateApp();
                    }
                    else if (releasedItem.name == "AlertClose")
                    {
                        GameObject.Find("PopupAlert").GetComponent<AlertMessage>().HideAlert();
                    }
                    else if (releasedItem.name == "day1")
                    {
                        GameObject.Find("IN App Holder desni").GetComponent<DailyRewards>().GetDailyRewards();
                    }

                    else
                        isClicked = false;

                    // The click sound plays only for handled names; any other matching pair
                    // reaches the else above and stays silent.
                    if (isClicked)
                        SoundManager.PlayClick();
                    //end zvuk klika
                }
            }
        }
    }

    /// <summary>
    /// Public and static, so other scripts share it; cleared here when a load prompt is cancelled.
    /// </summary>
    public static LoadItem pressedLoadItem = null;

    /// <summary>
    /// Plays Zastava izlazi on flags 1 through 20 in turn, forward when opening and backward when
    /// closing, with two frames between flags, so a full sweep takes about 40 frames; every
    /// numbered flag must exist or Find returns null and the coroutine throws.
    /// </summary>
    private IEnumerator LanguageInterface(bool isStart)
    {
        Debug.Log("StartCoroutine(LanguageInterface);");
        for (int i = 1; i <= 20; i++)
        {
            if (isStart == true)
            {
                GameObject.Find("Izabrana zastava" + i).GetComponent<Animation>().PlayFromStart("Zastava izlazi");
            }
            else
            {
                GameObject.Find("Izabrana zastava" + i).GetComponent<Animation>().PlayFromEnd("Zastava izlazi");
            }

            yield return null;
            yield return null;
        }
    }

    /// <summary>
    /// Reverses the three clips that moved the view toward the load screen: the back button, the
    /// camera and this interface.
    /// </summary>
    private void BackToMain()
    {
        backToMain.GetComponent<Animation>().PlayFromEnd("Back to menu");
        GameObject.Find("Main Camera").GetComponent<Animation>().PlayFromEnd("Meni ide ka load");
        gameObject.GetComponent<Animation>().PlayFromEnd("Meni ide ka load interfejs");
    }

    /// <summary>
    /// Sets the LOADING animator flag to 1, starts the spinner after 0.2 s, then waits 1 s plus one
    /// frame before LoadLevelAsync(1) begins loading build index 1 in the background.
    /// </summary>
    IEnumerator LoadFarbanjeScena()
    {
        loadingPaket.transform.Find("LOADING").GetComponent<Animator>().SetInteger("flag", 1);
        yield return new WaitForSeconds(0.2f);
        loadingPaket.transform.Find("Loading odvojen").GetComponent<Animation>().PlayFromStart("Loading vrti dolazi");
        yield return new WaitForSeconds(1f);
        yield return null;
        Application.LoadLevelAsync(1);
    }

    private GameObject RaycastFunction(Vector3 vector)
    {
        // Bit 0 selects only the Default layer, so colliders on other layers, such as the jewels
        // on layer 16, are ignored here.
        int layerMask = 1 << 0;

        Ray ray = GetComponent<Camera>().ScreenPointToRay(vector);
        RaycastHit hit;

        // Returns the nearest hit within 500 units, or null when nothing is hit; callers treat
        // null as no button.
        if (Physics.Raycast(ray, out hit, 500f, layerMask))
        {
            return hit.collider.gameObject;
        }

        return null;

    }
}
