/*
 * Fades a UI Image's alpha toward a target with a coroutine: fade snaps to opaque white, then
 * clears in one second, and unFade returns to opaque in half a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadeUI : MonoBehaviour{
	protected Image myImage;

	// Use this for initialization
	void Start () {
		myImage = GetComponent<Image> ();

	}

	protected IEnumerator FadeTo(float aValue, float aTime)
	{
			float alpha = myImage.color.a;

			// t advances by frame time divided by the duration, so a 0.5 s fade takes about half
			// as many frames as a 1 s fade.
			for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
			{
					Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
			myImage.color = newColor;

					yield return null;
			}
	}

	public void fade()
	{
		// FadeTo reads its start alpha from the current color, so resetting to white first makes
		// the fade always start at alpha 1.
		myImage.color = Color.white;
		StartCoroutine(FadeTo(0.0f, 1.0f));
	}

	public void unFade()
	{
		StartCoroutine(FadeTo(1.0f, 0.5f));
	}
}
