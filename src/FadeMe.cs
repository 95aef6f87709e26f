/*
 * Fades its mesh from the current alpha to zero over one second while drifting upward, then
 * destroys the object.
 */
using UnityEngine;
using System.Collections;

public class FadeMe : MonoBehaviour{
	MeshRenderer myMesh;

	// Use this for initialization
	void Start () {
			myMesh = GetComponent<MeshRenderer> ();
	
		StartCoroutine(FadeTo(0.0f, 1.0f));
		}

	IEnumerator FadeTo(float aValue, float aTime)
	{
			float alpha = myMesh.material.color.a;

			for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
			{
					// The RGB channels are forced to white, so only the alpha follows the lerp.
					Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));

				// Each frame adds t/2 to the height, so the climb speeds up as the fade nears its
				// end.
				transform.position = new Vector3 (transform.position.x, transform.position.y +(t/2), transform.position.z);

				myMesh.material.color = newColor;

					yield return null;
			}

		Destroy (gameObject);
	}

}
