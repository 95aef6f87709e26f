/*
 * Judges the player's tap against 2D trigger contacts, where being inside a zone marks the hit
 * window. A touch that begins while no Indicator is inside loses, and when the zone is left, a tap
 * made inside it scores through swingComplete while no tap loses. Before the first scored pass a
 * miss only plays a hint. The first scored pass starts the music, the animation and normal speed,
 * and restartGame undoes all of this for a new round.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class Indicator : MonoBehaviour {
	int dir = 1;
	bool clicked;
	bool inside;
	public Sprite s1;
	public Sprite s2;
	SpriteRenderer SR;
	public Color bgColor;
	Color initialBGColor;
	public string tagToLook;
	/// <summary>
	/// Static, so every Indicator shares it, and a tap is forgiven while any of them is inside a
	/// zone.
	/// </summary>
	public static bool oneInside;

	GameManagerPendulum GM;

	public AudioClip tappedMiddle;
	public AudioSource myAudio;
	public AudioClip releasedFinger;
	public AudioClip lostSound;
	public SpriteRenderer mySprite;
	public Sprite normal;
	public Sprite touched;

	public GameObject distortPos;
	public AudioSource heartPump;
	public AudioSource wrongSound;

	public MeshRenderer sphereIndicatorMesh;
	public Material sphereIndicatorOriginalMaterial;
	public Material sphereIndicatorOriginalTapped;
	public GameObject jacket;
	public Animator playerAnim;

	public GameObject[] playerMesh;


	void Start() {

		initialBGColor = Camera.main.backgroundColor;
		oneInside = false;
		dir = 1;
		SR = GetComponent<SpriteRenderer>();
		GM = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManagerPendulum>();
		// Half speed until the first scored pass sets the scale back to 1.
		Time.timeScale = .5f;

		updateCurrentPlayer();

		playerAnim.enabled = false;
	}

	public void disableAllImageItems()
	{
		for (int i=0; i<playerMesh.Length;i++) {
			playerMesh[i].SetActive(false);
		}
	}

	public void updateCurrentPlayer()
	{
		disableAllImageItems();

		// The stored index goes straight into playerMesh, so it must be below playerMesh.Length; a
		// missing key reads as 0.
		int currentPlayer = PlayerPrefs.GetInt("selectedCharacter");

		playerMesh[currentPlayer].SetActive(true);
		playerAnim = playerMesh[currentPlayer].GetComponent<Animator>();

		// Needs a direct child named jacket1, or else Find returns null and the gameObject access
		// throws.
		jacket = playerAnim.transform.Find("jacket1").gameObject;
	}

    public float Remap(float value, float from1, float to1, float from2, float to2)
    {
        // Linear map without clamping; for example, Remap(1.2, 0, 2.4, 0, 2.22) gives 0.5 × 2.22 =
        // 1.11.
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }

  
   
    public GameObject Theremometer_Scale;
    float thermoUpdateTimer;

    void Update() {
        thermoUpdateTimer += Time.deltaTime;
        // Runs five times per second of scaled time, so the thermometer slows down along with
        // timeScale.
        if (thermoUpdateTimer > .2f)
        {
            thermoUpdateTimer = 0;
            float distT = Vector3.Distance(mySprite.transform.position, transform.position);

            Theremometer_Scale.transform.localScale = new Vector3(Theremometer_Scale.transform.localScale.x, Remap(distT,0,2.4f,0,2.22f), Theremometer_Scale.transform.localScale.z);
        }


        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {

			// Set even while input is blocked, so Lost can tell a real attempt from a zone exit
			// that had no tap.
			firstAttemptClick = true;
			if (GameManagerPendulum.acceptInput)
			{					
				mySprite.sprite = touched;
				sphereIndicatorMesh.material = sphereIndicatorOriginalTapped;
				clicked = true;
				// Tapping while no zone is occupied resets the tapped visuals and loses at once.
				if (!inside) {
					if (!oneInside)
					{
						clicked = false;
						mySprite.sprite = normal;
						sphereIndicatorMesh.material = sphereIndicatorOriginalMaterial;



						Lost ();
					}
				} else {

				}
			}
		}
	}







	void OnTriggerEnter2D(Collider2D other) {
		Debug.Log ("TrigEnter");

		inside = true;

		oneInside = true;
	}

	void OnTriggerExit2D(Collider2D other) {
		inside = false;
		Debug.Log ("TrigExit");
		if (clicked) {
			// The first scored pass starts the real round by hiding the instructions, starting
			// music and animation, setting firstTimeTap and restoring time scale 1.
			if (!firstPoint) {
				
				firstPoint = true;
				playerAnim.enabled = true;
				PendulumSoundManager.instance.playMusic();
				veryFirstTimeInstructions.SetActive(false);
				GameManagerPendulum.instance.firstTimeTap = true;
				Time.timeScale = 1;
			}
			else
			{
				PendulumSoundManager.instance.playWinningSound();
			}

			heartPump.Play();
			iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.Success);
			clicked = false;
			GM.swingComplete();
			mySprite.sprite = normal;
			sphereIndicatorMesh.material = sphereIndicatorOriginalMaterial;




        } else {
                     
           Lost ();

        }


		// The direction flips on every exit, so the spin in OnTriggerStay2D reverses on the next
		// pass.
		dir *= -1;
        
        oneInside = false;
	}


	bool firstPoint;
	public GameObject veryFirstTimeInstructions;

	/// <summary>
	/// Before the first point, a tapped miss only plays the hint sound and text animation; after it
	/// the round is lost once, guarded by alreadyLost, and the lost screen appears 2 seconds later.
	/// </summary>
	void Lost() {

		if (!firstPoint && firstAttemptClick)
		{
            

            PendulumSoundManager.instance.playNonoSound();

            textAnim.DORestart(false);
            textAnim.DOPlayForward();

        }

		firstAttemptClick = false;
		if (!alreadyLost && firstPoint) {

			PendulumSoundManager.instance.playLostSound();

			playerAnim.SetBool("lost", true);
			jacket.SetActive(false);

			PendulumSoundManager.instance.stopMusic();

			Camera.main.backgroundColor = bgColor;
			GameObject.FindGameObjectWithTag("GM").GetComponent<GameManagerPendulum>().lostGame();
			Invoke("makeGMShowLost", 2f);
			myAudio.PlayOneShot (lostSound);
			alreadyLost = true;
		}
	}
		void makeGMShowLost() {
			GameObject.FindGameObjectWithTag("GM").GetComponent<GameManagerPendulum>().showLostUI();
		}
	bool firstAttemptClick;
	public DOTweenAnimation textAnim;

	bool alreadyLost;

	public void restartGame() {
		firstPoint = false;
		// The animator is switched off a moment later, after the lost flag below has been cleared.
		Invoke("finallyStopAnimator", .01f);
		playerAnim.SetBool("lost", false);
		jacket.SetActive(true);
		veryFirstTimeInstructions.SetActive(true);
		Camera.main.backgroundColor = initialBGColor;
		GameObject.FindGameObjectWithTag("GM").GetComponent<GameManagerPendulum>().continueGame();
		clicked =false;
		alreadyLost = false;
		mySprite.sprite = normal;
		sphereIndicatorMesh.material = sphereIndicatorOriginalMaterial;
		Time.timeScale = .5f;

		updateCurrentPlayer();
	}

	void finallyStopAnimator() {
		playerAnim.enabled = false;
	}

	/// <summary>
	/// While overlapping, spins the indicator 500 degrees per second of scaled time in dir's
	/// direction and keeps oneInside set.
	/// </summary>
	void OnTriggerStay2D(Collider2D other) {
		
		Vector3 v = transform.rotation.eulerAngles;
		transform.localRotation = Quaternion.Euler(v.x, v.y, v.z + (dir * Time.deltaTime * 500));

		oneInside = true;

	}



}
