/*
 * Drives a vertically scrolling load screen built from four card rows, LOAD_red_0 to LOAD_red_3,
 * each posed by sampling one shared "Load scroll" clip of 220 frames. OpenCategory fills the rows
 * from Parser.listSaveItem and sets their staggered start poses. After that, Update turns mouse
 * drags into a scalar force, steps every row's clip by -force each frame and damps it. Once the
 * button is up and the force is small, Snap aligns the nearest row to frame 90. A press that
 * starts on a card button and does not drag counts as a tap: the tapped row is snapped into place
 * and its LoadItem is clicked.
 */
using UnityEngine;
using System.Collections;

using System;

public class LoadKarticeManager : MonoBehaviour {
	
	/// <summary>
	/// Number of card rows needed for the save list, recomputed in OpenCategory as the item count
	/// divided by thumbCount, rounded up.
	/// </summary>
	public int countKartice = 200;
	public int thumbCount = 2;
	/// <summary>
	/// Multiplier applied to each frame's drag distance before it is added to force.
	/// </summary>
	public float speed = 10f;
	/// <summary>
	/// Updated each frame that force is non-zero: true while force is positive, which a downward
	/// drag produces.
	/// </summary>
	public bool isBackward;
	public GameObject kamera;

	/// <summary>
	/// Length of the scroll clip in frames; a normalized clip time is a frame number divided by
	/// this.
	/// </summary>
	private float frameCount = 220f;
	/// <summary>
	/// Frame the rows snap to, 90 / 220 ≈ 0.409 in normalized time.
	/// </summary>
	private float snapToFrame = 90f;
	
	private string karticaScrol = "Load scroll";
	private float aspectRatio;

	
	//Scroll
	private float StartY;
	private float EndY;
	/// <summary>
	/// Scroll velocity in clip frames per Update. Its sign gives the direction, and it decays every
	/// frame.
	/// </summary>
	private float force;
	/// <summary>
	/// Collider hit at mouse-down; a release counts as a tap only if it hits this same object.
	/// </summary>
	private GameObject clickedOn;
	/// <summary>
	/// False while a press may still become a tap, true once it is treated as a drag.
	/// </summary>
	private bool isScrollMode;
	private Vector3 myOldPosition;
	
	
	/// <summary>
	/// Does nothing when the save list is null or empty. Otherwise it loads thumbnails into the
	/// rows, plays the menu and interface camera clips, computes the row count, starts each row's
	/// SetStartNum coroutine with 0.1 and freezes the rows at their start poses.
	/// </summary>
	public void OpenCategory()
	{
		
		Debug.Log("Parser.listSaveItem = "+Parser.listSaveItem?.Count);
		
		if (Parser.listSaveItem != null && Parser.listSaveItem.Count != 0)
		{
			this.SetKartice();
			GameObject.Find ("Main Camera").GetComponent<Animation>().PlayFromStart("Meni ide ka load");
			kamera.GetComponent<Animation>().PlayFromStart("Meni ide ka load interfejs");
			// Ceiling division, e.g. 5 saves with thumbCount 2 give 5 / 2 = 2 plus 1 for the
			// remainder, so 3 rows.
			countKartice = Parser.listSaveItem.Count / thumbCount + (Parser.listSaveItem.Count % thumbCount == 0 ? 0 : 1);

			transform.Find("LOAD_red_0").GetComponent<LoadKartica>().StartCoroutine("SetStartNum",0.1f);
			transform.Find("LOAD_red_1").GetComponent<LoadKartica>().StartCoroutine("SetStartNum",0.1f);
			transform.Find("LOAD_red_2").GetComponent<LoadKartica>().StartCoroutine("SetStartNum",0.1f);
			transform.Find("LOAD_red_3").GetComponent<LoadKartica>().StartCoroutine("SetStartNum",0.1f);
			setStartPosition ();
		}
		else 
		{
		}
		
	}
    public void ClearKartice()
    {
        transform.Find("LOAD_red_0").GetComponent<LoadKartica>().ClearThumb();
        transform.Find("LOAD_red_1").GetComponent<LoadKartica>().ClearThumb();
        transform.Find("LOAD_red_2").GetComponent<LoadKartica>().ClearThumb();
        transform.Find("LOAD_red_3").GetComponent<LoadKartica>().ClearThumb();
    }
	/// <summary>
	/// Each of the four rows, found by name under this transform, loads its thumbnails.
	/// </summary>
	private void SetKartice()
	{
		transform.Find("LOAD_red_0").GetComponent<LoadKartica>().SetThumb();
		transform.Find("LOAD_red_1").GetComponent<LoadKartica>().SetThumb();
		transform.Find("LOAD_red_2").GetComponent<LoadKartica>().SetThumb();
		transform.Find("LOAD_red_3").GetComponent<LoadKartica>().SetThumb();
	}
	/// <summary>
	/// Clears any drag and momentum before resetting the rows, so the next Update does not keep
	/// scrolling them.
	/// </summary>
	public void Restart()
	{
		isScrollMode = false;
		clickedOn = null;
		force = 0f;
		transform.Find("LOAD_red_0").GetComponent<LoadKartica>().Restart();
		transform.Find("LOAD_red_1").GetComponent<LoadKartica>().Restart();
		transform.Find("LOAD_red_2").GetComponent<LoadKartica>().Restart();
		transform.Find("LOAD_red_3").GetComponent<LoadKartica>().Restart();
	}
	
	public void SetLanguage()
	{
		transform.Find("LOAD_red_0").GetComponent<LoadKartica>().SetLanguage();
		transform.Find("LOAD_red_1").GetComponent<LoadKartica>().SetLanguage();
		transform.Find("LOAD_red_2").GetComponent<LoadKartica>().SetLanguage();
		transform.Find("LOAD_red_3").GetComponent<LoadKartica>().SetLanguage();
	}
	
	public void StopOpenCategory()
	{
		StopCoroutine("OpenCategory");
	}
	private IEnumerator ForceScroll()
	{
		yield return null;
		force -= 0.6f;
	}
	
	void Awake()
	{
		myOldPosition = transform.localPosition;
	}

	void Start () {
		// Screen pixels per world unit of the orthographic interface camera, whose vertical extent
		// is twice orthographicSize.
		aspectRatio = (float)Screen.height / (kamera.GetComponent<Camera>().orthographicSize * 2f);
	}

    /// <summary>
    /// Poses the rows a quarter of the clip apart, at frames 0, 55, 110 and 165 of 220 (normalized
    /// 0, 0.25, 0.5, 0.75). Speed 0 freezes each clip, so a row moves only when Update or Snap
    /// steps it.
    /// </summary>
    public void setStartPosition()
    {

        transform.Find("LOAD_red_0").GetComponent<Animation>()[karticaScrol].normalizedTime = 0f / frameCount;
        transform.Find("LOAD_red_0").GetComponent<Animation>()[karticaScrol].speed = 0;
        transform.Find("LOAD_red_0").GetComponent<Animation>().Play(karticaScrol);

        transform.Find("LOAD_red_1").GetComponent<Animation>()[karticaScrol].normalizedTime = 55f / frameCount;
        transform.Find("LOAD_red_1").GetComponent<Animation>()[karticaScrol].speed = 0;
        transform.Find("LOAD_red_1").GetComponent<Animation>().Play(karticaScrol);

        transform.Find("LOAD_red_2").GetComponent<Animation>()[karticaScrol].normalizedTime = 110f / frameCount;
        transform.Find("LOAD_red_2").GetComponent<Animation>()[karticaScrol].speed = 0;
        transform.Find("LOAD_red_2").GetComponent<Animation>().Play(karticaScrol);

        transform.Find("LOAD_red_3").GetComponent<Animation>()[karticaScrol].normalizedTime = 165f / frameCount;
        transform.Find("LOAD_red_3").GetComponent<Animation>()[karticaScrol].speed = 0;
        transform.Find("LOAD_red_3").GetComponent<Animation>().Play(karticaScrol);
    }
	void Update () {

        // On press, a hit on a card, Delete or one of the two Textura Dugmici buttons starts as a
        // possible tap; any other hit, or a miss, starts in scroll mode.
        if (Input.GetMouseButtonDown(0))
        {
            clickedOn = RaycastFunction(Input.mousePosition);
            if (clickedOn != null)
            {
                if (clickedOn.name == "KARTICA LOAD 0" || clickedOn.name == "KARTICA LOAD 1" || clickedOn.name == "Delete" || clickedOn.name == "Textura Dugmici_11" || clickedOn.name == "Textura Dugmici_12")
                {
                    isScrollMode = false;
                }
                else
                {
                    isScrollMode = true;
                }
            }
            else
            {
                isScrollMode = true;
            }
            // Resets the drag origin so the first drag delta is measured from the press point.
            StartY = EndY = Input.mousePosition.y;

        }
        else if (Input.GetMouseButtonUp(0))
        {
            GameObject other = RaycastFunction(Input.mousePosition);
            // A tap needs the press to have stayed out of scroll mode and the release to hit the
            // same collider. clickedOn is non-null here, because a missed press sets scroll mode.
            if(!isScrollMode && other == clickedOn)
            {
                if (clickedOn.name == "KARTICA LOAD 0" || clickedOn.name == "KARTICA LOAD 1")
                {
					// Aligns the tapped card's row to the snap frame before the item itself is
					// clicked.
					SnapToMode (clickedOn.transform.parent.name);
					clickedOn.GetComponent<LoadItem>().clikOnMe();
                }
                else
                {
                    Debug.Log(" clickOther = "+clickedOn.name);
                }
            }
        }
        // Drag handling runs only while the button is held on a press that hit some collider other
        // than DugmeBack0.
        if (Input.GetMouseButton(0) && clickedOn != null && clickedOn.name != "DugmeBack0")
        {
            // World y of the screen bottom; subtracting it turns a screen-space y offset into a
            // world-space distance.
            float startY = kamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, 0, 0)).y;
            if (isScrollMode)
            {
                EndY = Input.mousePosition.y;
                // Adds the drag since the last frame, in world units, scaled by frame time and
                // speed. A downward drag makes StartY - EndY positive and so pushes force up.
                // StartY then moves to the current point, so each frame adds only new movement.
                force += (kamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, StartY - EndY, 0)).y - startY) * Time.deltaTime * speed;
                StartY = EndY;
            }
            else
            {
                // A press on a button becomes a drag once the pointer has moved more than a fifth
                // of that button's collider height, e.g. 0.2 world units for a collider 1 unit
                // tall.
                if (Mathf.Abs(kamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, Input.mousePosition.y - StartY, 0)).y - startY) > (0.2 * clickedOn.GetComponent<Collider>().bounds.size.y))
                {
                    isScrollMode = true;
                }
            }
        }

        // A force of 0.00001 or less in size is zeroed instead of animated.
        if (Mathf.Abs(force) > 0.00001f)
        {
            if (force > 0)
                isBackward = true;
            else
                isBackward = false;
            // Snapping waits until the button is released and the momentum has decayed below 0.1.
            // A release at -0.5, damped by 0.98 per frame, crosses that after about 80 frames.
            if (!Input.GetMouseButton(0) && Mathf.Abs(force) < 0.1f)
            {
                Snap();
            }
            else
            {
                // Each row's clip is stepped with the same -force, so the spacing between rows is
                // kept.
                StartCoroutine(this.transform.Find("LOAD_red_0").GetComponent<Animation>().PlayFrame(karticaScrol, -force, frameCount, transform.Find("LOAD_red_0").GetComponent<LoadKartica>()));
                StartCoroutine(this.transform.Find("LOAD_red_1").GetComponent<Animation>().PlayFrame(karticaScrol, -force, frameCount, transform.Find("LOAD_red_1").GetComponent<LoadKartica>()));
                StartCoroutine(this.transform.Find("LOAD_red_2").GetComponent<Animation>().PlayFrame(karticaScrol, -force, frameCount, transform.Find("LOAD_red_2").GetComponent<LoadKartica>()));
                StartCoroutine(this.transform.Find("LOAD_red_3").GetComponent<Animation>().PlayFrame(karticaScrol, -force, frameCount, transform.Find("LOAD_red_3").GetComponent<LoadKartica>()));

                // Damping is stronger while the button is held (0.92) than while coasting after
                // release (0.98).
                if (Input.GetMouseButton(0))
                {
                    force *= 0.92f;
                }
                else
                {
                    force *= 0.98f;
                }
            }
        }
        else
        {
            force = 0;
        }
	}
	/// <summary>
	/// Casts up to 500 units along the camera ray against layer 0 only and returns the first hit
	/// collider's object, or null.
	/// </summary>
	private GameObject RaycastFunction(Vector3 vector)
	{
		int layerMask = 1 << 0; // - za kartice load
		Ray ray = kamera.GetComponent<Camera>().ScreenPointToRay(vector);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 500.0f,layerMask)) {
			return hit.collider.gameObject;		
		}
		return null;
	}
	/// <summary>
	/// Picks the row whose normalized time is closest to the snap point 90 / 220 and shifts all
	/// rows by that distance in whole frames. Example: if the nearest row is at 0.52, it is 0.111
	/// past the snap point, so every row's Play gets Floor(-0.111 * 220) = Floor(-24.4) = -25.
	/// </summary>
	private void Snap()
	{
		float offset = snapToFrame / frameCount;
		// Zeroing force stops Update from stepping the rows again while the snap plays.
		force = 0;
		float minDistance = this.transform.Find("LOAD_red_0").GetComponent<Animation>()[karticaScrol].normalizedTime - (offset);
		if (Mathf.Abs(minDistance) > Mathf.Abs(transform.Find("LOAD_red_1").GetComponent<Animation>()[karticaScrol].normalizedTime - (offset)))
			minDistance = transform.Find("LOAD_red_1").GetComponent<Animation>()[karticaScrol].normalizedTime - (offset);
		if (Mathf.Abs(minDistance) > Mathf.Abs(transform.Find("LOAD_red_2").GetComponent<Animation>()[karticaScrol].normalizedTime - (offset)))
			minDistance = transform.Find("LOAD_red_2").GetComponent<Animation>()[karticaScrol].normalizedTime - (offset);
		if (Mathf.Abs(minDistance) > Mathf.Abs(transform.Find("LOAD_red_3").GetComponent<Animation>()[karticaScrol].normalizedTime - (offset)))
			minDistance = transform.Find("LOAD_red_3").GetComponent<Animation>()[karticaScrol].normalizedTime - (offset);
		// Negating turns the distance past the snap point into the movement needed to reach it.
		minDistance *= -1f;
		StartCoroutine(this.transform.Find("LOAD_red_0").GetComponent<Animation>().Play(karticaScrol, Mathf.Floor(minDistance * frameCount), frameCount, false));
		StartCoroutine(this.transform.Find("LOAD_red_1").GetComponent<Animation>().Play(karticaScrol, Mathf.Floor(minDistance * frameCount), frameCount, false));
		StartCoroutine(this.transform.Find("LOAD_red_2").GetComponent<Animation>().Play(karticaScrol, Mathf.Floor(minDistance * frameCount), frameCount, false));
		StartCoroutine(this.transform.Find("LOAD_red_3").GetComponent<Animation>().Play(karticaScrol, Mathf.Floor(minDistance * frameCount), frameCount, false));
		
	}


	
	/// <summary>
	/// Same shift as Snap, but measured from the row named by mode, the tapped card's parent,
	/// instead of the nearest row.
	/// </summary>
	private void SnapToMode(string mode)
	{
		float offset = snapToFrame / frameCount;
		force = 0;
		float minDistance = transform.Find(mode).GetComponent<Animation>()[karticaScrol].normalizedTime - (offset);

		minDistance *= -1f;
		StartCoroutine(this.transform.Find("LOAD_red_0").GetComponent<Animation>().Play(karticaScrol, Mathf.Floor(minDistance * frameCount), frameCount, false));
		StartCoroutine(this.transform.Find("LOAD_red_1").GetComponent<Animation>().Play(karticaScrol, Mathf.Floor(minDistance * frameCount), frameCount, false));
		StartCoroutine(this.transform.Find("LOAD_red_2").GetComponent<Animation>().Play(karticaScrol, Mathf.Floor(minDistance * frameCount), frameCount, false));
		StartCoroutine(this.transform.Find("LOAD_red_3").GetComponent<Animation>().Play(karticaScrol, Mathf.Floor(minDistance * frameCount), frameCount, false));

		
	}
}
