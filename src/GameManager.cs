/*
 * Runs a round: Start resets the static state and the time scale, and the first tap after one
 * second starts play. A loss goes through continueLost, which saves the best score, shows the lost
 * screen and shows an interstitial on every third loss. Play again reloads the scene. Continue
 * plays a rewarded ad while the game is paused, then restores the player in stages and respawns it
 * at the last stair.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameManager : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, so other scripts calling through it find null until this Start has run.
	/// </summary>
	public static GameManager instance;
	GameObject player;
	/// <summary>
	/// Static fields survive a scene reload, which is why Start zeroes score and clears gameStarted
	/// and pressedContinue.
	/// </summary>
	public static int score;
	public Text textScore;
    public Text bestLBL;
    public static bool gameStarted;
    public GameObject tapToPlay;
    public GameObject mainTTP;
    public GameObject lostUI;
    public AudioSource gameplayMusic;
    public GameObject coinsUI;
    public Text coinsUIText;
    public Text lostCurScore;
    public Text lostBestScore;

    public GameObject continueUI;

    public static bool pressedContinue;
	bool pendingGameOver;

	/// <summary>
	/// Not reset in Start, so it keeps counting losses across scene reloads.
	/// </summary>
	public static int adsCounter;

	// Use this for initialization
	void Start () {
        // 2.5 is the base speed; addOnePointToScore raises it at score thresholds, and losing or
        // continuing sets it back to 2.5.
        Time.timeScale = 2.5f;
		score = 0;
		instance = this;
		player = GameObject.FindGameObjectWithTag("Player");
        gameStarted = false;

        bestLBL.text = "BEST: " + PlayerPrefs.GetInt("highscore");
		
        Fader.Instance.FadeOut(1f);
		pressedContinue = false;
		AudioListener.pause = false;


		AdinCube.Banner.SetVisible(false);
	}
	
	// Update is called once per frame
	void Update () {
        // The timeSinceLevelLoad check ignores taps during the first second after a load.
        if (gameStarted == false && Input.GetMouseButtonDown(0) && Time.timeSinceLevelLoad > 1)
        {
			gameStarted = true;
            tapToPlay.transform.parent.gameObject.SetActive(false);
            
            bestLBL.gameObject.SetActive(false);
            if (gameplayMusic.isPlaying == false)
                gameplayMusic.Play();

            // startRunning only enables the character's animator; its movement is driven by
            // gameStarted becoming true.
            player.GetComponent<ballCharacter>().startRunning();

            coinsUIText.text = PlayerPrefs.GetInt("coinCount").ToString();
            coinsUI.SetActive(true);
		}

	}

    /// <summary>
    /// Sets the same flags as the tap in Update but does not start the music, the player animation
    /// or the coins UI.
    /// </summary>
    public void StartTheGame()
    {
        if (gameStarted == false && Time.timeSinceLevelLoad > 1)
        {
            gameStarted = true;
            tapToPlay.transform.parent.gameObject.SetActive(false);
            textScore.enabled = true;
            bestLBL.gameObject.SetActive(false);
        }
    }


	public void pressPlayAgain()
	{

        lostUI.SetActive(false);
        coinsUI.SetActive(false);
		// Invoke runs on scaled time, so at time scale 2.5 the reload after 2 s comes about 0.8
		// real seconds later; restartGame at 1.4 s has an empty body.
		Invoke("lostGameContinue", 2f);
		Invoke("restartGame", 1.4f);
	}

    void OnEnable()
    {
        AdinCubeInterstitialEventManager.OnAdHidden += AdinCubeInterstitialEventManager_OnAdHidden;
        AdinCubeRewardedEventManager.OnAdCompleted += rewardVideoAd;
    }

    /// <summary>
    /// This unsubscribes the handlers added in OnEnable, so a disabled or reloaded manager no longer
    /// receives ad events.
    /// </summary>
    void OnDisable()
    {
        AdinCubeInterstitialEventManager.OnAdHidden -= AdinCubeInterstitialEventManager_OnAdHidden;
        AdinCubeRewardedEventManager.OnAdCompleted -= rewardVideoAd;
    }

    /// <summary>
    /// Shows a bottom banner each time an interstitial closes.
    /// </summary>
    void AdinCubeInterstitialEventManager_OnAdHidden()
    {
        AdinCube.Banner.Show(AdinCube.Banner.Size.Banner3, AdinCube.Banner.Position.Bot);
    }

	public void pressedYesContinue()
	{
		pressedContinue = true;

        // When no ad is ready, only a fetch is requested and the game stays as it is.
        if (AdinCube.Rewarded.IsReady())
        {
            // A time scale of 0 freezes Update movement and pending Invoke timers while the ad
            // plays; rewardVideoAd sets the scale back to 2.5.
            Time.timeScale = 0;
            AudioListener.pause = true;
            AdinCube.Rewarded.Show();
        }
        else
        {
            AdinCube.Rewarded.Fetch();
        }


    }

    /// <summary>
    /// Handler for a completed rewarded ad; the player is reset now, again at 0.1 s, and moved to
    /// the respawn point at 1 s, all in scaled time, so 1 s is about 0.4 real seconds at scale 2.5.
    /// </summary>
    public void rewardVideoAd()
    {
        player.GetComponent<ballCharacter>().continueLive();
        Camera.main.transform.position = player.transform.position;
        continueUI.SetActive(false);
        lostUI.SetActive(false);
        Time.timeScale = 2.5f;
        AudioListener.pause = false;
        gameStarted = false;

        Invoke("continueTheRewardedVideo", 1f);
        Invoke("notGameStarted", .1f);
        // Adds one more stair ahead before the player is moved back.
        Stair.instance.addStairCase();
    }

    void notGameStarted()
    {
        gameStarted = false;
        player.GetComponent<ballCharacter>().continueLive();
    }

    void continueTheRewardedVideo()
    {
        player.GetComponent<ballCharacter>().continueLive();
        Camera.main.transform.position = player.transform.position;
        continueUI.SetActive(false);

        // Respawns on the container of the most recently spawned stair.
        player.transform.position = Stair.instance.lastStairContainer.RespawnPoint.position;

        Time.timeScale = 2.5f;
        gameStarted = false;

        // 2.5 scaled seconds is about one real second at time scale 2.5.
        Invoke("tellPlayerToTap", 2.5f);
    }

    void tellPlayerToTap()
    {
        // The prompt appears only if the player has not already tapped to resume.
        if (gameStarted == false)
        {
            mainTTP.SetActive(true);
        }
    }

	/// <summary>
	/// Speed changes only when score exactly equals a threshold, e.g. score 15 sets 3.0 and scores
	/// 16 to 29 keep it; the stair trigger increments score before calling this.
	/// </summary>
	public void addOnePointToScore()
	{
        if (score == 5)
        {
            Time.timeScale = 2.8f;
        }

        if (score == 15)
        {
            Time.timeScale = 3f;
        }

        if (score == 30)
        {
            Time.timeScale = 3.2f;
        }
        if (score == 45)
        {
            Time.timeScale = 3.4f;
        }
        if (score == 60)
        {
            Time.timeScale = 3.5f;
        }

        if (score == 100)
        {
            Time.timeScale = 3.6f;
        }
	}

    public void updateUI()
    {
        coinsUIText.text = PlayerPrefs.GetInt("coinCount").ToString();

        textScore.text = score.ToString();
    }

	public void lostGame()
	{
        continueLost();
		AdinCube.Banner.SetVisible(true);
	}

    public void continueLost()
    {
        player.GetComponent<ballCharacter>().continueDie();

        Time.timeScale = 2.5f;
        continueUI.SetActive(false);
        // The stored best is overwritten only when beaten, and the stored value is what gets
        // reported.
        if (PlayerPrefs.GetInt("highscore") < score)
        {
            PlayerPrefs.SetInt("highscore", score);
        }

        //leaderboard
        Social.ReportScore(PlayerPrefs.GetInt("highscore"), "stairsGameLeader", scorecheckFn);

        lostBestScore.text = PlayerPrefs.GetInt("highscore").ToString();
        lostCurScore.text = score.ToString();
        lostUI.SetActive(true);
        // 0.5 scaled seconds is about 0.2 real seconds at time scale 2.5.
        Invoke("showAnAdvertisement", .5f);
        gameplayMusic.Stop();
    }

	void scorecheckFn(bool val){
	}

	public void showLeaderboard()
	{
		Social.ShowLeaderboardUI();
	}

	void showAnAdvertisement()
	{
		adsCounter++;
        // The counter goes 1, 2, 3 over losses and the ad shows on the third, then restarts from
        // 0, unless meNoAds is 1.
        if (PlayerPrefs.GetInt("meNoAds") != 1 && adsCounter > 2)
        {
            AdinCube.Interstitial.Show();
            adsCounter = 0;

        }
	}

	void restartGame()
	{
	}

	void lostGameContinue()
	{
		// Reloading re-runs Start, which resets score, the time scale and the start flag.
		Application.LoadLevel(Application.loadedLevelName);
	}
}
