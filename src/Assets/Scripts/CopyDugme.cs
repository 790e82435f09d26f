/*
 * Redraws a LineRenderer every frame from the object to endPosition, and plays the "Copy idle"
 * clip after a delay.
 */
using UnityEngine;
using System.Collections;

public class CopyDugme : MonoBehaviour {

	public Vector3 endPosition;
	private LineRenderer linija;

	void Awake()
	{
		linija = GetComponent<LineRenderer>();
		// endPosition starts at the object's own position, so the line has zero length until it is
		// moved.
		endPosition = transform.position;
	}

	void Update()
	{
		linija.SetPosition(0, transform.position);
		linija.SetPosition(1, endPosition);
	}

	public void PlayIdle(float delay)
	{
		// Stopping first restarts the delay, so repeated calls never stack waits.
		StopCoroutine("IdleSaCekanjem");
		StartCoroutine("IdleSaCekanjem", delay);
	}

	public void StopIdle()
	{
		StopCoroutine("IdleSaCekanjem");
		GetComponent<Animation>().Stop("Copy idle");
	}

	private IEnumerator IdleSaCekanjem(float delay)
	{
		yield return new WaitForSeconds(delay);
		GetComponent<Animation>().PlayFromStart("Copy idle");
	}
}
