/*
 * Drives the pendulum round by swinging mainPendulum between 345 and 374 degrees along a sine
 * curve each frame until gameOver is set, and once the first tap has scored, it may raise
 * Time.timeScale at the ends of the swing. Indicator calls swingComplete for each good pass,
 * lostGame and then showLostUI to end a round, and continueGame to start the next. The high score,
 * coins, games played and accumulated score persist in PlayerPrefs. The static instance and
 * acceptInput are read by other scripts, and the menu clears acceptInput until hideMenuUI sets it
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameManagerPendulum : MonoBehaviour {
	public bool gameOver;
	public Transform mainPendulum;
	public Transform backPendulum;
	public Text score;
	float speed;
	int currentScore;

	float startAngle = 345;
	float endAngle =374;
	float swingProgress;
	float f2;
	float swingTimer;
	Vector3 pendulumAngles;
	bool otherSwing;
	float swingSpeed;
	public AudioClip ReachedEnd;
	public AudioClip ReachedEnd2;
	public AudioSource myAudio;

	/// <summary>
	/// Static, so Indicator reads it without a reference; Start resets it because static values
	/// outlive a scene reload.
	/// </summary>
	public static bool acceptInput = true;

	float initialTimeScale;

	public AudioHighPassFilter pauseLPF;

	public Text highScoreLBL;
	public static GameManagerPendulum instance;


	float totalTimeSpentPlaying;


	void Start() {
		instance = this;
		acceptInput = true;
		Fader.Instance.FadeOut(1);
		swingSpeed = 2;
		Application.targetFrameRate = 60;
		gameOver = false;
		score.text = "0";
		initialTimeScale = 1;
		highScoreLBL.text = PlayerPrefs.GetInt("ppHS").ToString();
		updateCoinsUI();

		AdinCube.Banner.SetVisible (false);

	}


	/// <summary>
	/// False while the pendulum heads for the 345-degree end and true while it heads for the
	/// 14-degree end; flipping at each end makes each end act once per swing.
	/// </summary>
	bool sided;
	/// <summary>
	/// Set by Indicator on the first scored pass; until then neither end of the swing changes the
	/// speed.
	/// </summary>
	public bool firstTimeTap;

	DOTweenAnimation textAnim;

	void Update() {
		if (!gameOver) {


			totalTimeSpentPlaying += Time.deltaTime;


			// Maps time to 0..1, starting at 0 because of the -π/2 shift. With swingSpeed 2,
			// swingProgress goes from 0 at swingTimer 0 to 1 at swingTimer π/2 (about 1.57 s of
			// scaled time).
			swingProgress = ((Mathf.Sin(swingTimer * swingSpeed-(Mathf.PI/2f))+1)/2f);


			// Lerp runs from 345 to 374 degrees. eulerAngles reads 374 back as 14, so the end
			// checks below compare against startAngle (345) and 14.
			pendulumAngles.Set (0, 0, Mathf.Lerp(startAngle,endAngle,swingProgress));
			mainPendulum.rotation = Quaternion.Euler(pendulumAngles);
			swingTimer += Time.deltaTime;
			if (!sided) {
				if (Mathf.RoundToInt (mainPendulum.eulerAngles.z) == startAngle) {
					Debug.Log ("Was Zero");
					sided = true;
					if (firstTimeTap) {
						// From score 10 the left end picks a scale up to 0.9 above base, and below
						// 10 up to 0.3; with base 1 and score 12 that is between 1 and 1.9.
						if (currentScore >= 10) {
                            Time.timeScale = Random.Range(initialTimeScale, initialTimeScale + .9f);
                        }
						else
						{
							Time.timeScale = Random.Range(initialTimeScale, initialTimeScale + .3f);
						}
					}
				}
			}
			if (sided) {
				if (Mathf.RoundToInt (mainPendulum.eulerAngles.z) == 14) {
					sided = false;
					Debug.Log ("Was Zero");
					// The right end changes speed only from score 20, so below that the scale
					// picked at the left end lasts the whole swing.
					if (firstTimeTap && currentScore >= 20) {
                        Time.timeScale = Random.Range(initialTimeScale, initialTimeScale+.9f);
                    }

				}
			}

		}
	}

	int numLost;

	/// <summary>
	/// Ends the round by counting toward an interstitial unless meNoAds is 1, storing a higher
	/// score, adding to the lifetime totals, reporting the best score and hiding the in-game
	/// objects.
	/// </summary>
	public void lostGame() {
		AdinCube.Banner.SetVisible (true);
		if (PlayerPrefs.GetInt ("meNoAds") != 1) {
			// adsCounter is shared with GameManager; starting from 0 it exceeds 3 on the fourth
			// counted loss, and after the ad it goes back to 0.
			GameManager.adsCounter++;
			if (GameManager.adsCounter > 3) {

                AdinCube.Interstitial.Show();
                AdinCube.Banner.Load(AdinCube.Banner.Size.Banner, AdinCube.Banner.Position.Top);
                GameManager.adsCounter = 0;
			}
		}

		gameOver = true;
		// Only a strictly higher score replaces ppHS, so a tie keeps the stored value.
		if (PlayerPrefs.GetInt ("ppHS") < currentScore)
		{
			PlayerPrefs.SetInt ("ppHS", currentScore);
			highScoreLBL.text = PlayerPrefs.GetInt("ppHS").ToString();
		}


		PlayerPrefs.SetInt("numGamesPlayed", PlayerPrefs.GetInt("numGamesPlayed") +1);
		PlayerPrefs.SetInt("scoreAccumulated", PlayerPrefs.GetInt("scoreAccumulated") +currentScore);


		// Reports the stored best rather than this round's score, and the callback does nothing
		// with the result.
		Social.ReportScore(PlayerPrefs.GetInt("ppHS"), "tapGameLeader", scorecheckFn);

		numLost++;
		for (int i=0; i<objsToHide.Length; i++)
		{
			objsToHide[i].SetActive(false);
		}

PlayerPrefs.Save();

	}

	void scorecheckFn(bool value){

    }


    /// <summary>
    /// Called from Indicator.restartGame; it puts the score back to 0 and the speed back to base,
    /// and it shows the hidden objects again.
    /// </summary>
    public void continueGame() {
		highScoreLBL.text = PlayerPrefs.GetInt("ppHS").ToString();
		gameOver = false;
		score.text = "0";
		currentScore = 0;
		firstTimeTap = false;
		Time.timeScale = initialTimeScale;
		for (int i = 0; i < objsToHide.Length; i++) {
			objsToHide[i].SetActive(true);
		}
		lostUI.SetActive(false);
		updateCoinsUI();

		AdinCube.Banner.SetVisible (false);
    }



	public GameObject[] objsToHide;
	public GameObject lostUI;
	public Text lost_topScore;
	public Text lost_currentScore;

	public void showLostUI()
	{
		lost_topScore.text = PlayerPrefs.GetInt ("ppHS").ToString ();
		lost_currentScore.text = currentScore.ToString ();

		lostUI.SetActive (true);
	}

	public GameObject MenuUI;


	/// <summary>
	/// Only input is blocked here, because gameOver and timeScale stay unchanged and the pendulum
	/// keeps swinging behind the menu.
	/// </summary>
	public void showMenuUI()
	{
		pauseLPF.enabled = true;
		acceptInput = false;
		updateStatsUI();
		MenuUI.SetActive (true);
	}

	public Text statstext;

	void updateStatsUI() {
		string HS = PlayerPrefs.GetInt("ppHS").ToString();
		string numGames = PlayerPrefs.GetInt("numGamesPlayed").ToString();
		string accScore = PlayerPrefs.GetInt("scoreAccumulated").ToString();

		statstext.text = "HighScore: " + HS + " \n Number of Games: " + numGames + " \n Score Accumulated: " + accScore;
	}

	public Text coinsText;
	public ParticleSystem coinCollectPS;

	public void addOneCoinToScore()
	{
		PlayerPrefs.SetInt("coinCount", PlayerPrefs.GetInt("coinCount") + 2);
		updateCoinsUI();
		coinCollectPS.Play();
	}

	public void updateCoinsUI() {
		coinsText.text = PlayerPrefs.GetInt("coinCount").ToString();
	}




	public void hideMenuUI()
	{

		pauseLPF.enabled = false;

		MenuUI.SetActive (false);
		// Input stays off for half a second after the menu closes, so Indicator ignores touches in
		// that window.
		Invoke("makeAccept", .5f);
	}

	void makeAccept() {
		acceptInput = true;
	}

	public void openZalvatoPage()
	{
	}



    void OnEnable() {
        AdinCubeInterstitialEventManager.OnAdHidden += AdinCubeInterstitialEventManager_OnAdHidden;
    }

    void OnDisable() {
        AdinCubeInterstitialEventManager.OnAdHidden -= AdinCubeInterstitialEventManager_OnAdHidden;
    }

    void AdinCubeInterstitialEventManager_OnAdHidden() {
        AdinCube.Banner.Show(AdinCube.Banner.Size.Banner, AdinCube.Banner.Position.Top);
    }


    public void showLeaderboard() {
        Social.ShowLeaderboardUI();
    }



    public void swingComplete() {

		currentScore++;

		score.text = currentScore.ToString();

		addOneCoinToScore();


		if (currentScore == 1) {
		}

		if (currentScore > 3 && currentScore < 10) {
		}

		if (currentScore == 5) {
			otherSwing = true;
		}

		if (currentScore > 10 && currentScore < 20) {
		}
		if (currentScore > 20 && currentScore < 40) {
		}

		if (currentScore > 40 && currentScore < 60) {
		}


	}


}
