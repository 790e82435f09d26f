using UnityEngine;
using System.Collections;

// Pomocne f-je za Animation.
// Scroll klip reda (ShopKartica, LoadKartica) stoji zadrzan (speed 0, play) na normalizedTime u 0..1;
// redovi su poredjani po normalizedTime (red n na n/brojRedova pokazuje karticu n). Kad red predje
// preko kraja (1 -> 0) ide na pocetak petlje i pokazuje karticu za brojRedova manju, a kad predje
// preko pocetka (0 -> 1) ide na kraj i pokazuje karticu za brojRedova vecu: lista se vrti bez kraja.

public static class AnimationExtensions
{
	private const int brojRedovaShop = 5;	// "Holder kupovina red_0..4"
	private const int brojRedovaLoad = 4;	// "LOAD_red_0..3"

	public static void PlayFromStart(this Animation animation, string clip)
	{
		animation[clip].normalizedTime = 0f;
		animation[clip].speed = 1f;
		animation.Play(clip);
	}

	public static void PlayFromEnd(this Animation animation, string clip)
	{
		animation[clip].normalizedTime = 1f;
		animation[clip].speed = -1f;
		animation.Play(clip);
	}

	public static void SetOnStart(this Animation animation, string clip)
	{
		animation[clip].normalizedTime = 0f;
		animation[clip].speed = 0f;
		animation.Play(clip);
	}

	public static void SetOnEnd(this Animation animation, string clip)
	{
		animation[clip].normalizedTime = 1f;
		animation[clip].speed = 0f;
		animation.Play(clip);
	}

	public static IEnumerator PlayFromStartWithWait(this Animation animation, string clip, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		animation.PlayFromStart(clip);
	}

	public static IEnumerator PlayFrame(this Animation animation, string clip, float frames, float frameCount, ShopKartica kartica)
	{
		int prelaz = Pomeri(animation, clip, frames / frameCount);
		if (prelaz != 0)
		{
			kartica.MyCurrentCardNum -= prelaz * brojRedovaShop;
		}
		yield break;
	}

	public static IEnumerator PlayFrame(this Animation animation, string clip, float frames, float frameCount, LoadKartica kartica)
	{
		int prelaz = Pomeri(animation, clip, frames / frameCount);
		if (prelaz != 0)
		{
			kartica.MyCurrentCardNum -= prelaz * brojRedovaLoad;
		}
		yield break;
	}

	// Pomera zadrzan klip za frames (od frameCount) kroz nekoliko frejmova (snap albuma; stopAtEnd je uvek false).
	public static IEnumerator Play(this Animation animation, string clip, float frames, float frameCount, bool stopAtEnd)
	{
		int brojKoraka = 5;
		for (int i = 0; i < brojKoraka; i++)
		{
			int prelaz = Pomeri(animation, clip, frames / frameCount / brojKoraka);
			if (prelaz != 0)
			{
				animation.GetComponent<LoadKartica>().MyCurrentCardNum -= prelaz * brojRedovaLoad;
			}
			yield return null;
		}
	}

	// Pomera normalizedTime za pomeraj, u petlji 0..1, i drzi klip (speed 0, play).
	// Vraca koliko puta je presao preko kraja (+) ili preko pocetka (-).
	private static int Pomeri(Animation animation, string clip, float pomeraj)
	{
		float vreme = animation[clip].normalizedTime + pomeraj;
		int prelaz = 0;
		while (vreme >= 1f)
		{
			vreme -= 1f;
			prelaz++;
		}
		while (vreme < 0f)
		{
			vreme += 1f;
			prelaz--;
		}
		animation[clip].normalizedTime = vreme;
		animation[clip].speed = 0f;
		animation.Play(clip);
		return prelaz;
	}
}
