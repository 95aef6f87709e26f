/*
 * Splash startup that signs in to the social platform and counts launches, queuing a rating prompt
 * on the 5th, 30th and 100th launch. It then sets up ads, fades one second early and loads
 * levelToLoad after timeToLoad seconds.
 */
using UnityEngine;

public class introAndLoadALevel : MonoBehaviour {

	public float timeToLoad;
	public string levelToLoad;
    
    void Start() {

        Social.localUser.Authenticate(ProcessAuthentication);

        Application.targetFrameRate = 60;
		PlayerPrefs.SetInt ("numTimesUsed", PlayerPrefs.GetInt("numTimesUsed") + 1);

		if (PlayerPrefs.GetInt("numTimesUsed") == 5 || PlayerPrefs.GetInt("numTimesUsed") == 30 || PlayerPrefs.GetInt("numTimesUsed") == 100) {

			PlayerPrefs.SetInt("pendingRatePopup",1);
		}


		// With timeToLoad 3, the fade starts at 2 seconds and the load follows at 3 seconds.
		Invoke ("startFading", timeToLoad -1);
		Invoke ("loadALevel", timeToLoad);

		if (PlayerPrefs.GetInt("pendingRatePopup") == 1) {
			PlayerPrefs.SetInt("pendingRatePopup",0);
			iOSHapticFeedback.Instance.showRateDialogue();
			
		}

        AdinCube.SetAndroidAppKey("YOUR_ADINCUBE_APP_KEY");
        AdinCube.Interstitial.Init();
        AdinCube.Banner.Show(AdinCube.Banner.Size.Banner, AdinCube.Banner.Position.Top);


        AdinCube.Rewarded.Fetch();

    }

    void ProcessAuthentication(bool success) {
	}

	void startFading(){
		Fader.Instance.FadeIn(1);
	}

	void loadALevel() {

		Application.LoadLevel (levelToLoad);
	}


	void Update() {

	}

}
