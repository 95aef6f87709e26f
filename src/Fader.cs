using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen overlay of a scene, faded with FadeUI's loop. Other scripts reach it through Instance
/// in their Start, so it is set in Awake.
/// </summary>
public class Fader : FadeUI {
	public static Fader Instance;

	void Awake () {
		Instance = this;
		myImage = GetComponent<Image> ();
	}

	/// <summary>
	/// From the overlay's alpha now to clear.
	/// </summary>
	public void FadeOut (float seconds) {
		StartCoroutine (FadeTo (0.0f, seconds));
	}

	/// <summary>
	/// From the overlay's alpha now to opaque.
	/// </summary>
	public void FadeIn (float seconds) {
		StartCoroutine (FadeTo (1.0f, seconds));
	}
}
