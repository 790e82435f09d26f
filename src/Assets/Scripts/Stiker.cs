/*
 * Shows one sticker by cropping the material texture to a quarter-by-quarter cell. For example,
 * offsets (2,1) give the texture offset (0.5, 0.25).
 */
using UnityEngine;

public class Stiker : MonoBehaviour {

	public StikerItem dataItem;

	// atlas stikera je 4x4 polja
	private float velicinaPolja = 0.25f;

	public void SetStiker(StikerItem data)
	{
		dataItem = data;
		Debug.Log("SetStiker " + this.transform.name + " " + dataItem.idStiker);

		Material mat = GetComponent<Renderer>().material;
		mat.mainTextureScale = new Vector2(velicinaPolja, velicinaPolja);
		mat.mainTextureOffset = new Vector2(velicinaPolja * dataItem.texOffsetX, velicinaPolja * dataItem.texOffsetY);
	}
}
