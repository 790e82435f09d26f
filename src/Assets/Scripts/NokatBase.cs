/*
 * Gives each nail its own 64x64 white RGB texture at Awake, so that painting and saved-design
 * loading can write into tekstura. ClearJewel removes the ring only when the nail has one.
 */
using UnityEngine;

public class NokatBase : MonoBehaviour {

	public Jewel jewel;				// prsten na ovom prstu (palac nema: null)
	public Texture2D tekstura;		// farba nokta

	void Awake()
	{
		tekstura = new Texture2D(64, 64, TextureFormat.RGB24, false);
		Color[] pikseli = new Color[64 * 64];
		for (int i = 0; i < pikseli.Length; i++)
		{
			pikseli[i] = Color.white;
		}
		tekstura.SetPixels(pikseli);
		tekstura.Apply();
		GetComponent<Renderer>().material.mainTexture = tekstura;
	}

	public void ClearJewel()
	{
		if (jewel != null)
		{
			jewel.RemoveJewel();
		}
	}
}
