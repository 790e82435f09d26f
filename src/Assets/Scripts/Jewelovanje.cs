/*
 * Lets the player pick a jewel in edit mode by clicking: a layer-16 raycast through kamera finds
 * the jewel, and the Interfejs edit controls move to its screen position. The last picked jewel is
 * kept for RemoveJewel.
 */
using UnityEngine;


public class Jewelovanje : MonoBehaviour {
	
    public Camera kamera;
    RaycastHit pogodak;
    GameObject jewel;
    Vector3 prethodnaPozicija = new Vector3(0,0,0);
    public static bool isInJewelMode = false;

    public GameObject maskaScroll;
    
	void Start () {
		
	}
	
	void Update () {
        // Clicks are ignored during removal, outside edit mode and while maskaScroll is active.
        if (Interfejs.isJewelRemovePresed || !InterfejsAnimacije.isInEditMode || maskaScroll.activeSelf == true)
        {
            return;
        }
		
        if (Input.GetMouseButtonDown(0))
        {
            prethodnaPozicija = Input.mousePosition;
            
            jewel = PronadjiJewel(Input.mousePosition);
            if (jewel != null)
            {
            ShowJewelEditCommandHolder(jewel);
                
            }
            else
            {
                // When no jewel is hit, the controls are sent to the fixed point (500, 500, 0)
                // instead of a jewel's position.
                GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().SetJewelEditComandHolder(new Vector3(500, 500, 0));
            }
        }
    }
        
        
        
    GameObject PronadjiJewel(Vector3 rayVector) {
        int layerMask = 1 << 16;
       
        if (Physics.Raycast(kamera.ScreenPointToRay(rayVector), out pogodak, 500, layerMask))
        {
            return pogodak.collider.gameObject;
        }
        return null;
    }

    //inicijalizacija kontrola za jewel
    public void ShowJewelEditCommandHolder(GameObject tempJewel)
    {
        jewel = tempJewel;
        GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().SetJewelEditComandHolder(kamera.WorldToScreenPoint(jewel.transform.position));
    }


    public void RemoveJewel()
    {
        // Acts on the jewel last picked here or passed in through ShowJewelEditCommandHolder by
        // Jewel.SetJewel.
        jewel.GetComponent<Jewel>().RemoveJewel();
    }
}
