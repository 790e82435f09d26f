/*
 * Does nothing unless the parent has a Collider. Otherwise it compares the text renderer's bounds
 * with the collider's bounds on the chosen axes and cuts characterSize by 10% per step. It stops
 * after at most 100 steps.
 */
using UnityEngine;

// Smanjuje velicinu slova dok tekst ne stane u svoje dugme (collider roditelja).

public static class TextMeshExtensions
{
	public static void AdjustFontSize(this TextMesh textMesh, bool width, bool height)
	{
		if (textMesh.transform.parent == null || textMesh.transform.parent.GetComponent<Collider>() == null)
		{
			return;
		}
		Bounds dugme = textMesh.transform.parent.GetComponent<Collider>().bounds;
		Renderer renderer = textMesh.GetComponent<Renderer>();
		for (int i = 0; i < 100; i++)
		{
			bool presiroko = width && renderer.bounds.size.x > dugme.size.x;
			bool previsoko = height && renderer.bounds.size.y > dugme.size.y;
			if (!presiroko && !previsoko)
			{
				break;
			}
			textMesh.characterSize *= 0.9f;
		}
	}
}
