/*
 * Switches the editor between the LAKOVI, JEWELS, CIRKONI and STICKERS categories when their tab
 * labels are tapped. The current category lives in the static mode, and its shop items in the
 * static listCurrentModeItems, which is reloaded from Parser on every change. A switch clears the
 * painting and sticker flags and sets the flag for the new category. It then plays the old
 * category's clip in reverse and updates mode at once, so EndEvent, seeing the reversed clip,
 * starts the new category's clip. Taps are ignored while the shop scroll mask is shown or while
 * InterfejsAnimacije.state is not 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModeManager : MonoBehaviour {

	private Camera kamera;
	
	
	private GameObject clickedOn;
	private string lastCategory = "null";

	private InterfejsAnimacije interfaceAnimacije;
	
	/// <summary>
	/// Shared item list for the current mode, replaced whenever mode changes.
	/// </summary>
	public static List<object> listCurrentModeItems = null;
	
	/// <summary>
	/// Shared current category. It is also the category Restart returns to.
	/// </summary>
	public static string mode = "LAKOVI";
	

	void Awake()
	{
		// Caches the interface camera used for tab raycasts, and its animation controller.
		kamera = GameObject.Find("Interfejs kamera").GetComponent<Camera>();
		interfaceAnimacije = GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>();
	}
	
	public void SetListCurrentModeItems(string cat)
	{
		listCurrentModeItems = Parser.GetCategoryShop(cat);
		Debug.Log("LakItems "+cat+".conut = "+listCurrentModeItems.Count);
	}
	
	void Start()
	{
		// Runs before the first item list is loaded; afterwards the Polisher category clip plays
		// forward whatever mode holds.
		Parser.SetFirstItemsFromDictionary();
		SetListCurrentModeItems(mode);
		GetComponent<Animation>().PlayFromStart("Polisher kategorija");

	}
	
	
	/// <summary>
	/// Acts only when another category is active: it reverses that category's clip, returns to
	/// LAKOVI, reloads the items and leaves painting as the only active edit mode. When mode is
	/// already LAKOVI, the flags are left as they are.
	/// </summary>
	public void Restart()
	{

		if(mode != "LAKOVI")
		{
			GetComponent<Animation>().PlayFromEnd(getAnimationName(mode));
			mode = "LAKOVI";
			SetListCurrentModeItems(mode);
			DisableAllFlagsForEdit();
			Farbanje.isInFarbanjeMode = true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
        // The whole tab handler is skipped while the shop's scroll mask object is active.
        if (GameObject.Find("Ceo SHOP").GetComponent<AnimCeoShop>().maskaScroll.activeSelf)
        {
            return;
        }

		if(Input.GetMouseButtonDown(0))
		{
			clickedOn = RaycastFunction(Input.mousePosition);
		}else if(Input.GetMouseButtonUp(0))
		{
			GameObject mouseUpOn = RaycastFunction(Input.mousePosition);
			// A tab fires only when press and release hit the same category collider and
			// InterfejsAnimacije.state equals 2.
			if(mouseUpOn != null && clickedOn != null && mouseUpOn == clickedOn && InterfejsAnimacije.state == 2)
			{
				switch(mouseUpOn.name)
                {
                    case "Tekst lakovi":
                        // Each case first clears both edit flags, then sets its own one. JEWELS
                        // sets neither and instead sets the main camera's AnimationSaka target to
                        // 0.
                        DisableAllFlagsForEdit();
                        {
                            SoundManager.PlayClick();
                            Parser.ShowAd("Click");
                            GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().HideUndoButton();
                            string showMode = "LAKOVI";
                            Farbanje.isInFarbanjeMode = true;

                            // Re-tapping the active tab only repeats the sound, the ad call and
                            // the flag setup; the switch below runs only for a different mode.
                            if (showMode != mode)
                            {
                                interfaceAnimacije.MoveCurrentModPaleta();
                                // Reverses the outgoing category's clip. mode changes on the next
                                // line, before that clip ends, so EndEvent later starts the
                                // incoming category's clip.
                                GetComponent<Animation>().PlayFromEnd(getAnimationName(mode));
                                mode = showMode;
                                SetListCurrentModeItems(mode);

                                GameObject paleta = GameObject.Find("Change");
                                // If the Change palette is open, judged by a y scale above 0.5,
                                // its parent's exit clip is played from the end.
                                if (paleta.transform.localScale.y > 0.5f)
                                {
                                    paleta.transform.parent.GetComponent<Animation>().PlayFromEnd("Cirkon interfejs izlazi");
                                }
                            }
                        }
                        break;
                    case "Tekst nakit":
                        DisableAllFlagsForEdit();
                        {
                            SoundManager.PlayClick();
                            Parser.ShowAd("Click");
                            GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().HideUndoButton();
                            string showMode = "JEWELS";
                            GameObject.Find("Main Camera").GetComponent<AnimationSaka>().Target = 0;

                            if (showMode != mode)
                            {
                                interfaceAnimacije.MoveCurrentModPaleta();
                                GetComponent<Animation>().PlayFromEnd(getAnimationName(mode));
                                mode = showMode;
                                SetListCurrentModeItems(mode);
                                GameObject paleta = GameObject.Find("Change");

                                if (paleta.transform.localScale.y > 0.5f)
                                {
                                    paleta.transform.parent.GetComponent<Animation>().PlayFromEnd("Cirkon interfejs izlazi");
                                }
                            }
                        }
                        break;
                    case "Tekst cirkoni":
                        DisableAllFlagsForEdit();
                        {
                            SoundManager.PlayClick();
                            Parser.ShowAd("Click");

                            GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().HideUndoButton();
                            string showMode = "CIRKONI";
                            Stikerovanje.isInStikerovanjeMode = true;
                            if (showMode != mode)
                            {
                                interfaceAnimacije.MoveCurrentModPaleta();
                                GetComponent<Animation>().PlayFromEnd(getAnimationName(mode));
                                mode = showMode;
                                SetListCurrentModeItems(mode);
                                GameObject paleta = GameObject.Find("Change");

                                if (paleta.transform.localScale.y > 0.5f)
                                {
                                    paleta.transform.parent.GetComponent<Animation>().PlayFromEnd("Cirkon interfejs izlazi");
                                }

                            }
                        }
                        break;
                    case "Tekst stikeri":
                        DisableAllFlagsForEdit();
                        {
                            SoundManager.PlayClick();
                            Parser.ShowAd("Click");

                            GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().HideUndoButton();

                            string showMode = "STICKERS";
                            Stikerovanje.isInStikerovanjeMode = true;
                            if (showMode != mode)
                            {
                                interfaceAnimacije.MoveCurrentModPaleta();
                                GetComponent<Animation>().PlayFromEnd(getAnimationName(mode));
                                mode = showMode;
                                SetListCurrentModeItems(mode);
                                GameObject paleta = GameObject.Find("Change");

                                if (paleta.transform.localScale.y > 0.5f)
                                {
                                    paleta.transform.parent.GetComponent<Animation>().PlayFromEnd("Cirkon interfejs izlazi");
                                }
                            }
                        }
                        break;

                        
                }
			}
		}
	}
	
	
	/// <summary>
	/// Maps a mode to its category clip. PATERNS shares the polisher clip with LAKOVI, and any
	/// other value gives the string "null".
	/// </summary>
	private string getAnimationName(string tMode)
	{
		string anim = "null";
		
		switch(tMode)
		{
		case "CIRKONI":
			anim = "Cirkon kategorija";
			break;
		case "JEWELS":
			anim = "jewels kategorija";
			break;
		case "LAKOVI":
		case "PATERNS":
			anim = "Polisher kategorija";
			break;
		case "STICKERS":
			anim = "Sticker kategorija";
			break;
		}
		
		return anim;
	}
	
	/// <summary>
	/// Acts only when the named clip runs at speed -1, that is in reverse, and then plays the
	/// current mode's clip from the start; a clip running forward is ignored.
	/// </summary>
	private void EndEvent(string clipName)
	{
		
		if(gameObject.GetComponent<Animation>()[clipName].speed == -1)
		{	
			GetComponent<Animation>().PlayFromStart(getAnimationName(mode));
		}

	}
	
	
	private GameObject RaycastFunction(Vector3 vector)
	{
		// Tests layer 11 only, up to 500 units, so only colliders on that layer can be tapped as
		// tabs.
		int layerMask = (1 << 11); // - za kategorije
		Ray ray = kamera.ScreenPointToRay(vector); 
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 500.0f,layerMask)) {
			return hit.collider.gameObject;		
		}
		return null;
	}
	

	/// <summary>
	/// Turns off both the painting and the sticker edit modes; callers set the one they need
	/// afterwards.
	/// </summary>
	private void DisableAllFlagsForEdit()
	{
		Farbanje.isInFarbanjeMode = false;
		Stikerovanje.isInStikerovanjeMode = false;	
	}
	
	public void StopAllAnimation()
	{
		GetComponent<Animation>().Stop("Cirkon kategorija");
		GetComponent<Animation>().Stop("jewels kategorija");
		GetComponent<Animation>().Stop("Polisher kategorija");
		GetComponent<Animation>().Stop("Sticker kategorija");
		
	}
	
	/// <summary>
	/// True while any of the four category clips is playing.
	/// </summary>
	public bool isAnyAnimationPlay()
	{
		if(GetComponent<Animation>().IsPlaying("Cirkon kategorija")) 
			return true;
		if(GetComponent<Animation>().IsPlaying("jewels kategorija")) 
			return true;
		if(GetComponent<Animation>().IsPlaying("Polisher kategorija")) 
			return true;
		if(GetComponent<Animation>().IsPlaying("Sticker kategorija")) 
			return true;
		
		return false;
	}
	
	
	
}
