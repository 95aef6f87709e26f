/*
 * Menu buttons that start a game mode. A press disables every button, plays a sound and haptic,
 * fades, punches the pressed button and loads the tap or run scene half a second later, and the
 * static wasFirstTime keeps the banner hidden on the first visit only.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TapToPlay : MonoBehaviour {

	bool used;

	public GameObject[] disableOBJS;

	public static bool wasFirstTime;

    public AudioSource playSound;

	void Start () {
		Time.timeScale = 1;
		if (!wasFirstTime) {
			wasFirstTime = true;
		} else {
            AdinCube.Banner.SetVisible(true);

        }
	}
	
	void Update () {
	
	}

	public void pressedTapMode()
	{
		disableAllOBJS ();
        playSound.Play();
        Fader.Instance.FadeIn (.4f);
		Invoke("playTapGame", .5f);
		// Index 0 must be the tap-mode button and index 1 the run-mode button, each with a
		// DOTweenAnimation.
		disableOBJS[0].GetComponent<DOTweenAnimation>().DOPause();
		disableOBJS[0].transform.DOPunchScale (transform.localScale * 2 , .4f, 10, 1);

	}

	public void pressedRunMode()
	{
		disableAllOBJS ();
        playSound.Play();
        Fader.Instance.FadeIn (.4f);
		Invoke("playRunGame", .5f);
		disableOBJS[1].GetComponent<DOTweenAnimation>().DOPause();
		disableOBJS[1].transform.DOPunchScale (transform.localScale *2, .4f, 10, 1);
	}

	void disableAllOBJS() {
		for (int i =0; i<disableOBJS.Length;i++) {
			disableOBJS[i].GetComponent<Button>().enabled = false;
		}

		iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.Success);

	}

	void playRunGame() {
		Application.LoadLevel ("main_run");
	}

	void playTapGame() {
		Application.LoadLevel ("main_tap");
	}
}
