using UnityEngine;

// Stoji umesto UnityEngine.Input u svim skriptama (globalni namespace ima prednost).
// Dok je reklama na ekranu (ZenvirixCMS.TurnOffUserInteraction) nijedno dugme ni taster ne odgovara.

public class Input : MonoBehaviour
{
	/// <summary>
	/// While true, every button and key query below returns false. mousePosition is not gated, so
	/// the pointer position can still be read while an ad is showing.
	/// </summary>
	private static bool isUserInteractionOff = false;

	public static Vector3 mousePosition
	{
		get { return UnityEngine.Input.mousePosition; }
	}

	public static bool GetMouseButtonDown(int button)
	{
		return !isUserInteractionOff && UnityEngine.Input.GetMouseButtonDown(button);
	}

	public static bool GetMouseButtonUp(int button)
	{
		return !isUserInteractionOff && UnityEngine.Input.GetMouseButtonUp(button);
	}

	public static bool GetMouseButton(int button)
	{
		return !isUserInteractionOff && UnityEngine.Input.GetMouseButton(button);
	}

	public static bool GetKeyDown(KeyCode key)
	{
		return !isUserInteractionOff && UnityEngine.Input.GetKeyDown(key);
	}

	public static bool GetKeyUp(KeyCode key)
	{
		return !isUserInteractionOff && UnityEngine.Input.GetKeyUp(key);
	}

	/// <summary>
	/// Calls are not counted. One TurnOnUserInteraction re-enables input however many times this
	/// was called.
	/// </summary>
	public static void TurnOffUserInteraction()
	{
		isUserInteractionOff = true;
	}

	public static void TurnOnUserInteraction()
	{
		isUserInteractionOff = false;
	}
}
