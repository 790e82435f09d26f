/*
 * Scrolls a shop made of five row holders, each a ShopKartica sharing one scroll animation clip.
 * OpenCategory counts how many rows the current item list needs, spaces the five holders evenly
 * along the clip and tells each one which category to show. Update turns mouse drags into a
 * decaying force that drives every holder's PlayFrame each frame. A press and release on the same
 * item becomes that item's clikOnMe for the category chosen last. The other public methods forward
 * the same call to all five holders.
 */
using System.Collections;
using UnityEngine;

public class ShopKarticeManager : MonoBehaviour
{
	private void Start()
	{
		// Pixels per world unit: with a screen height of 1080 and orthographicSize 5, this gives
		// 1080 / 10 = 108.
		this.aspectRatio = (float)Screen.height / (this.kamera.GetComponent<Camera>().orthographicSize * 2f);
	}

	/// <summary>
	/// Reopening the same category only replays SHOP izlazi. A new category is stored in
	/// lastCategory even when ModeManager has no items; only a non-empty list recounts, resets and
	/// retypes the rows.
	/// </summary>
	private IEnumerator OpenCategory(string category)
	{
		if (this.lastCategory == category)
		{
			if (ModeManager.listCurrentModeItems != null && ModeManager.listCurrentModeItems.Count != 0)
			{
				base.transform.parent.GetComponent<Animation>().PlayFromStart("SHOP izlazi");
			}
			yield break;
		}
		this.lastCategory = category;
		if (ModeManager.listCurrentModeItems != null && ModeManager.listCurrentModeItems.Count != 0)
		{
			base.transform.parent.GetComponent<Animation>().PlayFromStart("SHOP izlazi");
			// Ceiling division. With thumbCount 3, seven items give 7 / 3 = 2 plus 1 for the
			// remainder, so 3 rows; six items give exactly 2.
			this.countKartice = ModeManager.listCurrentModeItems.Count / thumbCount + ((ModeManager.listCurrentModeItems.Count % thumbCount != 0) ? 1 : 0);
			base.transform.Find("Holder kupovina red_0").GetComponent<ShopKartica>().StartCoroutine("SetStartNum", 0.1f);
			base.transform.Find("Holder kupovina red_1").GetComponent<ShopKartica>().StartCoroutine("SetStartNum", 0.1f);
			base.transform.Find("Holder kupovina red_2").GetComponent<ShopKartica>().StartCoroutine("SetStartNum", 0.1f);
			base.transform.Find("Holder kupovina red_3").GetComponent<ShopKartica>().StartCoroutine("SetStartNum", 0.1f);
			base.transform.Find("Holder kupovina red_4").GetComponent<ShopKartica>().StartCoroutine("SetStartNum", 0.1f);
			this.setStartPosition();
			this.SetTypeKartice(category);
			yield break;
		}
		yield break;
	}

	public void ClearKartice()
	{
		base.transform.Find("Holder kupovina red_0").GetComponent<ShopKartica>().ClearThumb();
		base.transform.Find("Holder kupovina red_1").GetComponent<ShopKartica>().ClearThumb();
		base.transform.Find("Holder kupovina red_2").GetComponent<ShopKartica>().ClearThumb();
		base.transform.Find("Holder kupovina red_3").GetComponent<ShopKartica>().ClearThumb();
		base.transform.Find("Holder kupovina red_4").GetComponent<ShopKartica>().ClearThumb();
	}

	public void RefreshKartice()
	{
		base.transform.Find("Holder kupovina red_0").GetComponent<ShopKartica>().RefreshThumb();
		base.transform.Find("Holder kupovina red_1").GetComponent<ShopKartica>().RefreshThumb();
		base.transform.Find("Holder kupovina red_2").GetComponent<ShopKartica>().RefreshThumb();
		base.transform.Find("Holder kupovina red_3").GetComponent<ShopKartica>().RefreshThumb();
		base.transform.Find("Holder kupovina red_4").GetComponent<ShopKartica>().RefreshThumb();
	}

	private void SetTypeKartice(string category)
	{
		base.transform.Find("Holder kupovina red_0").GetComponent<ShopKartica>().SetTypeThumb(category);
		base.transform.Find("Holder kupovina red_1").GetComponent<ShopKartica>().SetTypeThumb(category);
		base.transform.Find("Holder kupovina red_2").GetComponent<ShopKartica>().SetTypeThumb(category);
		base.transform.Find("Holder kupovina red_3").GetComponent<ShopKartica>().SetTypeThumb(category);
		base.transform.Find("Holder kupovina red_4").GetComponent<ShopKartica>().SetTypeThumb(category);
	}

	public void SetLanguage()
	{
		base.transform.Find("Holder kupovina red_0").GetComponent<ShopKartica>().SetLanguage();
		base.transform.Find("Holder kupovina red_1").GetComponent<ShopKartica>().SetLanguage();
		base.transform.Find("Holder kupovina red_2").GetComponent<ShopKartica>().SetLanguage();
		base.transform.Find("Holder kupovina red_3").GetComponent<ShopKartica>().SetLanguage();
		base.transform.Find("Holder kupovina red_4").GetComponent<ShopKartica>().SetLanguage();
	}

	/// <summary>
	/// Stops only an OpenCategory started by name. The "null" string makes the next OpenCategory
	/// call take the full path, even for the same category.
	/// </summary>
	public void StopOpenCategory()
	{
		base.StopCoroutine("OpenCategory");
		this.lastCategory = "null";
	}

	/// <summary>
	/// After one frame, lowers force by 0.6.
	/// </summary>
	private IEnumerator ForceScroll()
	{
		yield return null;
		this.force -= 0.6f;
		yield break;
	}

	private void Awake()
	{
		this.myOldPosition = base.transform.localPosition;
	}

	/// <summary>
	/// Freezes each holder on the scroll clip at speed 0, spaced 0.2 apart in normalized time (0,
	/// 0.2, 0.4, 0.6, 0.8), so the five rows split the clip evenly.
	/// </summary>
	public void setStartPosition()
	{
		base.transform.Find("Holder kupovina red_0").GetComponent<Animation>()[this.karticaScrol].normalizedTime = 0f;
		base.transform.Find("Holder kupovina red_0").GetComponent<Animation>()[this.karticaScrol].speed = 0f;
		base.transform.Find("Holder kupovina red_0").GetComponent<Animation>().Play(this.karticaScrol);

		base.transform.Find("Holder kupovina red_1").GetComponent<Animation>()[this.karticaScrol].normalizedTime = 0.2f;
		base.transform.Find("Holder kupovina red_1").GetComponent<Animation>()[this.karticaScrol].speed = 0f;
		base.transform.Find("Holder kupovina red_1").GetComponent<Animation>().Play(this.karticaScrol);

		base.transform.Find("Holder kupovina red_2").GetComponent<Animation>()[this.karticaScrol].normalizedTime = 0.4f;
		base.transform.Find("Holder kupovina red_2").GetComponent<Animation>()[this.karticaScrol].speed = 0f;
		base.transform.Find("Holder kupovina red_2").GetComponent<Animation>().Play(this.karticaScrol);

		base.transform.Find("Holder kupovina red_3").GetComponent<Animation>()[this.karticaScrol].normalizedTime = 0.6f;
		base.transform.Find("Holder kupovina red_3").GetComponent<Animation>()[this.karticaScrol].speed = 0f;
		base.transform.Find("Holder kupovina red_3").GetComponent<Animation>().Play(this.karticaScrol);

		base.transform.Find("Holder kupovina red_4").GetComponent<Animation>()[this.karticaScrol].normalizedTime = 0.8f;
		base.transform.Find("Holder kupovina red_4").GetComponent<Animation>()[this.karticaScrol].speed = 0f;
		base.transform.Find("Holder kupovina red_4").GetComponent<Animation>().Play(this.karticaScrol);
	}

	private void Update()
	{
		// Input is ignored while the parent's local y is below 10.
		if (base.transform.parent.localPosition.y < 10f)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			// A press on one of the three Predmet za kupovinu items may become a tap; a press
			// anywhere else goes straight to scrolling.
			this.clickedOn = this.RaycastFunction(Input.mousePosition);
			if (this.clickedOn != null && (this.clickedOn.name == "Predmet za kupovinu3" || this.clickedOn.name == "Predmet za kupovinu2" || this.clickedOn.name == "Predmet za kupovinu1"))
			{
				this.isScrollMode = false;
			}
			else
			{
				this.isScrollMode = true;
			}
			this.StartY = (this.EndY = Input.mousePosition.y);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			GameObject releasedOn = this.RaycastFunction(Input.mousePosition);
			// It counts as a tap only if the press never turned into a scroll and the release hits
			// the same object. lastCategory then picks which ShopItem component receives the tap,
			// and unknown categories do nothing.
			if (!this.isScrollMode && releasedOn == this.clickedOn)
			{
				if (this.clickedOn.name == "Predmet za kupovinu3" || this.clickedOn.name == "Predmet za kupovinu2" || this.clickedOn.name == "Predmet za kupovinu1")
				{
					switch (this.lastCategory)
					{
					case "CIRKONI":
						this.clickedOn.GetComponent<ShopItemCirkon>().clikOnMe();
						break;
					case "JEWELS":
						this.clickedOn.GetComponent<ShopItemJewel>().clikOnMe();
						break;
					case "LAKOVI":
						this.clickedOn.GetComponent<ShopItemLak>().clikOnMe();
						break;
					case "STICKERS":
						this.clickedOn.GetComponent<ShopItemStiker>().clikOnMe();
						break;
					case "PATERNS":
						this.clickedOn.GetComponent<ShopItemPatern>().clikOnMe();
						break;
					}
				}
				else
				{
					Debug.Log(" clickOther = " + this.clickedOn.name);
				}
			}
		}
		// y is the world y of screen row 0, so subtracting it turns a pixel difference into world
		// units. A tap becomes a scroll once the pointer moves more than 10 percent of the pressed
		// collider's height.
		if (Input.GetMouseButton(0) && this.clickedOn != null && this.clickedOn.name != "DugmeBack0")
		{
			float y = this.kamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0f, 0f, 0f)).y;
			if (!this.isScrollMode)
			{
				if (Mathf.Abs(this.kamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0f, Input.mousePosition.y - this.StartY, 0f)).y - y) > 0.1 * this.clickedOn.GetComponent<Collider>().bounds.size.y)
				{
					this.isScrollMode = true;
				}
			}
			else
			{
				this.EndY = Input.mousePosition.y;
				// Adds the drag distance in world units, times frame time and speed. StartY then
				// moves to the current point, so only new movement counts. Dragging up makes
				// StartY minus EndY negative, which lowers force.
				this.force += (this.kamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0f, this.StartY - this.EndY, 0f)).y - y) * Time.deltaTime * this.speed;
				this.StartY = this.EndY;
			}
		}
		// A force larger than 1e-5 in size is applied to all five holders, then damped by 0.92
		// while the button is held and by 0.95 after release. For example, 1.0 after release falls
		// to about 0.6 in ten frames (0.95^10 is about 0.599). Smaller values snap to zero.
		if (Mathf.Abs(this.force) > 1E-05f)
		{
			if (this.force > 0f)
			{
				this.isBackward = true;
			}
			else
			{
				this.isBackward = false;
			}
			base.StartCoroutine(base.transform.Find("Holder kupovina red_0").GetComponent<Animation>().PlayFrame(this.karticaScrol, this.force, 200f, base.transform.Find("Holder kupovina red_0").GetComponent<ShopKartica>()));
			base.StartCoroutine(base.transform.Find("Holder kupovina red_1").GetComponent<Animation>().PlayFrame(this.karticaScrol, this.force, 200f, base.transform.Find("Holder kupovina red_1").GetComponent<ShopKartica>()));
			base.StartCoroutine(base.transform.Find("Holder kupovina red_2").GetComponent<Animation>().PlayFrame(this.karticaScrol, this.force, 200f, base.transform.Find("Holder kupovina red_2").GetComponent<ShopKartica>()));
			base.StartCoroutine(base.transform.Find("Holder kupovina red_3").GetComponent<Animation>().PlayFrame(this.karticaScrol, this.force, 200f, base.transform.Find("Holder kupovina red_3").GetComponent<ShopKartica>()));
			base.StartCoroutine(base.transform.Find("Holder kupovina red_4").GetComponent<Animation>().PlayFrame(this.karticaScrol, this.force, 200f, base.transform.Find("Holder kupovina red_4").GetComponent<ShopKartica>()));
			if (Input.GetMouseButton(0))
			{
				this.force *= 0.92f;
			}
			else
			{
				this.force *= 0.95f;
			}
		}
		else
		{
			this.force = 0f;
		}
	}

	/// <summary>
	/// Layer mask 1 hits only layer 0, the Default layer, within 500 units along the kamera ray.
	/// Returns the first hit object, or null.
	/// </summary>
	private GameObject RaycastFunction(Vector3 vector)
	{
		int layerMask = 1;
		Ray ray = this.kamera.GetComponent<Camera>().ScreenPointToRay(vector);
		RaycastHit raycastHit;
		if (Physics.Raycast(ray, out raycastHit, 500f, layerMask))
		{
			return raycastHit.collider.gameObject;
		}
		return null;
	}

	public GameObject kamera;

	public static ShopItem pressedShopItem = null;

	/// <summary>
	/// Rows needed for the current items; OpenCategory sets it, and it is 200 before that.
	/// </summary>
	public int countKartice = 200;

	/// <summary>
	/// Items per row, used as the divisor for countKartice.
	/// </summary>
	public int thumbCount = 3;

	public float speed = 10f;

	/// <summary>
	/// True while force is positive.
	/// </summary>
	public bool isBackward = false;

	private float aspectRatio;

	private float StartY;

	private float EndY;

	/// <summary>
	/// Scroll velocity, built up by drags and decayed each frame in Update.
	/// </summary>
	private float force;

	private GameObject clickedOn;

	/// <summary>
	/// False while a press on a shop item may still become a tap.
	/// </summary>
	private bool isScrollMode;

	private Vector3 myOldPosition;

	/// <summary>
	/// Name of the clip in every holder's Animation that is used for scrolling.
	/// </summary>
	private string karticaScrol = "SCROLL shopa";

	/// <summary>
	/// Category shown now; the string "null" means none, so the next OpenCategory always rebuilds.
	/// </summary>
	private string lastCategory = "null";
}
