/*
 * Plays "Edit izlazi" backwards from its end, then Update waits for it to finish and, if next was
 * set and VracaKomande agrees, asks InterfejsAnimacije to bring in the commands for the current
 * Parser.isZoomOut.
 */
using UnityEngine;

// Komanda "Copy" odlazi; kad ode (i next) dolaze komande za novi zoom.
public class AnimCopy : MonoBehaviour {

	bool odlazi;
	bool next;

	public void PlayAnimDugmiciOdlaze(bool next)
	{
		this.next = next;
		odlazi = true;
		GetComponent<Animation>().PlayFromEnd("Edit izlazi");
	}

	void Update()
	{
		if (!odlazi)
		{
			return;
		}
		Animation anim = GetComponent<Animation>();
		// Reverse play ends at normalizedTime 0; odlazi is cleared first so the commands are
		// requested only once per exit.
		if (!anim.IsPlaying("Edit izlazi") || anim["Edit izlazi"].normalizedTime <= 0)
		{
			odlazi = false;
			if (next && VracaKomande())
			{
				GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>().ModZoomOutComand(Parser.isZoomOut);
			}
		}
	}

	protected virtual bool VracaKomande()
	{
		return true;
	}
}
