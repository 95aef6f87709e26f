/*
 * Counts a Text label down from 3.9 at ten units per scaled second and, on reaching zero, ends the
 * run through continueLost; re-enabling restarts it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LazyCountdown : MonoBehaviour {

	private float countdownNumber = 3.9f;
	private float initialCountDownNumber;
	private Text myText;
	bool countdownEnded;

	// Use this for initialization
	void Start () {
		myText = GetComponent<Text>();
	}

	void OnEnable()
	{
		countdownNumber = 3.9f;
		if (countdownEnded)
		{
			countdownNumber = 3.9f;
			countdownEnded = false;
		}
		
	}

	// Update is called once per frame
	void Update () {

		if (!countdownEnded && isActiveAndEnabled) {
			// From 3.9 this reaches zero after 0.39 scaled seconds; RoundToInt shows 4 on the
			// first frames.
			countdownNumber -= Time.deltaTime * 10;

			myText.text = Mathf.RoundToInt (countdownNumber).ToString ();

			if (countdownNumber <= 0) {
				// The flag stops the countdown from calling continueLost again on later frames.
				countdownEnded = true;
				GameManager.instance.continueLost ();
			}
		}

	}
}
