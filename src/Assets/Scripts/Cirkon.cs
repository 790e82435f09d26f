/*
 * Stores a CirkonItem and applies it to the child Rhinestone: the mesh is copied from the
 * same-named child of RhinestonesMesh, and _BaseColor is set on its material.
 */
using UnityEngine;

public class Cirkon : MonoBehaviour {

	public CirkonItem dataItem;

	public void SetCirkon(CirkonItem data)
	{
		dataItem = data;
		Debug.Log("SetCirkon " + this.transform.name + " " + dataItem.idCirkon);

		Transform rhinestone = this.transform.Find("Rhinestone");
		rhinestone.GetComponent<MeshFilter>().mesh = GameObject.Find("RhinestonesMesh").transform.Find(dataItem.mesh).GetComponent<MeshFilter>().mesh;
		rhinestone.GetComponent<Renderer>().material.SetColor("_BaseColor", dataItem.baseColor);
	}
}
