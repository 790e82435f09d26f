/*
 * Shows a shop pattern on the child Quad, setting its colour and a 0.1-scaled texture cell. For
 * example, offsets (1,2) give the texture offset (0.325, 0.575).
 */
using UnityEngine;

public class Patern : MonoBehaviour {

	public PaternItem dataItem;

	public void SetPatern(PaternItem item)
	{
		dataItem = item;
		Renderer quad = transform.Find("Quad").GetComponent<Renderer>();
		quad.material.SetColor("_node_7", dataItem.mainColor);
		quad.material.SetTextureScale("_node_2", new Vector2(0.1f, 0.1f));
		quad.material.SetTextureOffset("_node_2", new Vector2(0.25f * dataItem.texOffsetX + 0.075f, 0.25f * dataItem.texOffsetY + 0.075f));
	}
}
