/*
 * Holds one jewel slot's data and shows or hides its ring and rhinestone child meshes; the
 * RingWithStone renderer's visibility doubles as the occupied flag that GetJewel reads. SetJewel
 * fills the slot from a JewelItem and then asks Jewelovanje to place the edit controls over it.
 */
using UnityEngine;

public class Jewel : MonoBehaviour {

    public JewelItem dataItem;
    private Transform ringsMesh;
	// Use this for initialization

    void Awake()
    {
        // Starts empty, with both renderers and the collider off, so Jewelovanje's raycast cannot
        // hit the slot until SetJewel runs.
        RemoveJewel();
        ringsMesh = GameObject.Find("RingsMesh").transform;
    }

    public JewelItem GetJewel()
    {
        // Returns data only while the ring is visible, so a removed slot yields null even though
        // dataItem keeps its old value.
        if (this.transform.Find("RingWithStone").GetComponent<Renderer>().enabled == true)
        {
            return dataItem;
        }
        else
            return null;
    }

    public void SetJewel(JewelItem data)
    {
        dataItem = data;
        //updateovanje dragulja
        Material mat1 = (Material)Resources.Load ("Material/"+ dataItem.materialDragulj0);
        Material mat2 = (Material)Resources.Load ("Material/"+ dataItem.materialDragulj1);
        Material mat3 = (Material)Resources.Load ("Material/"+ dataItem.materialDragulj2);
        Material[] materijali ={mat1, mat2, mat3};

        // Looked up again if still null, e.g. when SetJewel runs before this object's Awake.
        if (ringsMesh == null)
        {
            ringsMesh = GameObject.Find("RingsMesh").transform;
        }
        this.transform.Find("RingWithStone").GetComponent<MeshFilter>().mesh = ringsMesh.Find(dataItem.mesh).GetComponent<MeshFilter>().mesh;
        this.transform.Find("RingWithStone").GetComponent<MeshRenderer>().materials = materijali;
        this.transform.Find("RingWithStone").GetComponent<Renderer>().enabled = true;

        gameObject.GetComponent<Collider>().enabled = true;
        //updateovanje raspona cirkonja
        if (dataItem.listCirkon.Count > 0)
        {
            // Only the first rhinestone entry is used; an empty list hides the rhinestone.
            CirkonItem cirkonItem = dataItem.listCirkon[0];
            this.transform.Find("Rhinestone").GetComponent<MeshFilter>().mesh = GameObject.Find("RhinestonesMesh").transform.Find(cirkonItem.mesh).GetComponent<MeshFilter>().mesh;
            this.transform.Find("Rhinestone").GetComponent<Renderer>().material.SetColor("_BaseColor", cirkonItem.baseColor);
            this.transform.Find("Rhinestone").GetComponent<Renderer>().enabled = true;
        }
        else
        {
            this.transform.Find("Rhinestone").GetComponent<Renderer>().enabled = false;
        }

        GameObject.Find("Farbanje").GetComponent<Jewelovanje>().ShowJewelEditCommandHolder(this.gameObject);
        
        
    }


    public void RemoveJewel()
    {
        Debug.Log("RemoveJewel "+this.transform.name);
        this.transform.Find("RingWithStone").GetComponent<Renderer>().enabled = false;
        this.transform.Find("Rhinestone").GetComponent<Renderer>().enabled = false;
        gameObject.GetComponent<Collider>().enabled = false;
    }

    public void StartEvent()
    {
        // Switches to the idle clip only when the appear clip's speed is -1, that is, when it was
        // set to play backwards.
        if (gameObject.GetComponent<Animation>()["Gem se pojavljuje"].speed == -1f)
        {
            gameObject.GetComponent<Animation>().PlayFromStart("Idle Gems");
        }
    }
}
